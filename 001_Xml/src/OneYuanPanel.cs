/*
 * Shows a gift purchase panel whose buy button layout depends on user flags, and buys through
 * UImgr's SDK purchase call. SetOpenSelf opens or reshows the panel, registers it with UImgr's
 * current panel and Esc handling, and stores a callback to run once after a successful buy. On
 * success the panel backs out, two GainThingPanel rewards open and the callback runs and is
 * cleared. Closing may chain into the next gift panel while automatic gift entry is on.
 */
using UnityEngine;
using DG.Tweening;

public class OneYuanPanel : UIPanelBase {
	
	public static OneYuanPanel instance;

	private Callback_Void_Void actionAfterBuyGift;

	public GameObject buyObjStrict;

	public GameObject buyObjLoose;

	public GameObject priceText;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		// Special users always get the strict layout with the price hidden. The loose layout with
		// the price is used only when ShowBtUI.isLooseUI is set.
		if (UImgr.instance.isSpecialUser) {
			GameHelper.SetActiveSafely (buyObjLoose, false);
			GameHelper.SetActiveSafely (buyObjStrict, true);
			GameHelper.SetActiveSafely (priceText, false);
		} else if (ShowBtUI.instance.isLooseUI) {
			GameHelper.SetActiveSafely (buyObjLoose, true);
			GameHelper.SetActiveSafely (buyObjStrict, false);
			GameHelper.SetActiveSafely (priceText, true);
		} else {
			GameHelper.SetActiveSafely (buyObjLoose, false);
			GameHelper.SetActiveSafely (buyObjStrict, true);
			GameHelper.SetActiveSafely (priceText, false);
		}
	}
	
	public static void SetOpenSelf(Callback_Void_Void cb)
	{
		if (instance == null)
		{
			GameObject panelObj = UImgr.SetOpenSelf(UImgr.instance.uipanels.oneYuanPanel);
			panelObj.transform.localPosition = new Vector3(panelObj.transform.localPosition.x,panelObj.transform.localPosition.y,-500);

		}
		else
		{
			UImgr.SetShowPanel(instance.gameObject);
		}
		UImgr.instance.SetAddCurPanel(instance.gameObject);
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);
		instance.actionAfterBuyGift = cb;
	}
	
	public void SetExitSelf()
	{	
		GameHelper.SetActiveSafely(gameObject, false);
		// If no further gift panel is entered, automatic entry is switched off and the shown-gift
		// list is cleared, so the chain starts fresh next time. This applies on the active role
		// selection screen and after a won fight.
		if (SelectRolePanelMgr.instance != null && SelectRolePanelMgr.instance.gameObject.activeSelf && UImgr.instance.autoEnterPackagePanel) {
			if ( SelectRolePanelMgr.instance.SetJudgeAutoEnterGiftPanel( UImgr.instance.tempGiftPanelPath ) ) {

			} else {
				UImgr.instance.autoEnterPackagePanel = false;
				ShowGiftBox.instance.hadShowGiftIndexs.Clear ();
			}
		} else if ( UImgr.isInFighting && GameManager.instance.Player.m_flags.isWin  && SuccessPanel.instance != null) {
			if ( SuccessPanel.instance.SetJudgeAutoEnterGiftPanel( UImgr.instance.tempGiftPanelPath ) ) {
				
			} else {
				UImgr.instance.autoEnterPackagePanel = false;
				ShowGiftBox.instance.hadShowGiftIndexs.Clear ();
			}
		}
	}
	
	public void SetBackFunc()
	{
		// During a fight the panel closes directly; otherwise UImgr runs its registered Esc
		// action.
		if (UImgr.isInFighting) {
			SetExitSelf ();
		} else {
			UImgr.instance.SetExecuteEscAction();
		}
	}
	
	public void SetBuyGift()
	{
		UImgr.instance.SetBuyThingPassSDK(506,1,true,OnBuyGiftRusult);
	}
	
	private void OnBuyGiftRusult(PayResult result, int param1, int payType)
	{
		// Only the 计费成功 result grants the rewards; every other code leaves the panel open.
		if (result.code == PayResultCode.计费成功 ) {
			SetDoSomethingAfterBuyGift();
		}
	}
	
	public void SetDoSomethingAfterBuyGift() {
		SetBackFunc ();
		GainThingPanel.SetOpenSelf(1,80);
		GainThingPanel.SetOpenSelf(705,20);
		// Cleared after running so a later purchase without a new SetOpenSelf does not repeat it.
		if (actionAfterBuyGift != null) {
			actionAfterBuyGift();
			actionAfterBuyGift = null;
		}
	}
}
