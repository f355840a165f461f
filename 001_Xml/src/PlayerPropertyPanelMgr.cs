/*
 * Shows a player character's name, level and quality marker, and runs single-level and one-key
 * full-level purchases for the character that PlayerDataMgr marks as current. It listens for
 * item-upgrade events only while enabled, and it also refreshes as soon as it is enabled. Single
 * upgrades check the coin or diamond balance, and special users who are short go through a shop
 * purchase first. The one-key path sends every special user through a SuperAwake purchase whatever
 * the balance. A successful result updates SelectRolePanelMgr's total power and opens
 * PowerUpPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPropertyPanelMgr : BasePropertyPanel
{
	public static PlayerPropertyPanelMgr instance;

	public Image nameImg;
	public Text levelText;

	public Text needMoney;
	public GameObject upgradeBtn;
	public GameObject oneKeyFullLevelBtn;

	public Image upgradePriceImg;

	public Image oneKeyPriceImg;
	public Image[] oneKeyPriceNumbers;
	public Text oneKeyPriceText;

	public GameObject[] qualities;

	public GameObject buyImgStrict;
	public GameObject buyImgLoose;

	void Awake()
	{
		instance = this;
	}

    void OnEnable()
    {
        LGameEventDispatcher.addListener(typeof(LItemUpgradeEvent).Name, OnItemUpgrEvent);

		// Refreshing here fills the panel for the current character when it opens, not only after
		// an upgrade event.
		SetRefreshProperty (PlayerDataMgr.instance.curTempPlayerId);
    }

    void OnDisable()
    {
        LGameEventDispatcher.removeListener(typeof(LItemUpgradeEvent).Name, OnItemUpgrEvent);
    }

	public override void SetRefreshProperty(int playerid)
	{
		base.SetRefreshProperty (playerid);

		// Quality markers are indexed by player id: only the entry at index playerid is made
		// active, and an id outside the array leaves all of them off.
		for (int i = 0; i < qualities.Length; i++) {
			if (playerid == i) {
                GameHelper.SetActiveSafely (qualities [i], true);
			} else {
                GameHelper.SetActiveSafely (qualities [i], false);
			}
		}

		int curLevel = PlayerDataMgr.instance.GetPlayerCurGrade(playerid);
		PlayerProperty item = PlayerDataMgr.instance.GetCurPlayerData();
		if(curLevel >= PlayerDataMgr.maxGrade)
		{
			curLevel = PlayerDataMgr.maxGrade;
		}

		GameHelper.SetSprite(nameImg, item.playerName);

		levelText.text = curLevel.ToString();

		// An unowned character, or one at the cap, hides both purchase buttons.
		if(!PlayerDataMgr.instance.GetIsHavePlayer(playerid) || curLevel == PlayerDataMgr.maxGrade)
		{
            GameHelper.SetActiveSafely (upgradeBtn, false);
			GameHelper.SetActiveSafely (oneKeyFullLevelBtn, false);
		}
		else
		{
            GameHelper.SetActiveSafely (upgradeBtn, true);
			GameHelper.SetActiveSafely (oneKeyFullLevelBtn, true);

			// The choice between the strict and loose buy image is made only when the buttons are
			// shown.
			ShowBtUI.instance.SetJudgeIsLooseUI (ShowBtUI.instance.isLooseUI, buyImgStrict, buyImgLoose);

			UImgr.instance.SetShowThingPrice (upgradePriceImg, needMoney, LPaymentConfigManager.GetPayConfigItem (item.itemId, curLevel + 1, DealPayReason.升级), null);
			UImgr.instance.SetShowThingPrice (oneKeyPriceImg, oneKeyPriceText, LPaymentConfigManager.GetPayConfigItem (item.itemId, 5, DealPayReason.一键满级), oneKeyPriceNumbers);
		}
	}

	public void SetUpgradeProperty()
	{
        // The confirm sound plays before any balance check, so it also plays when the flow goes on
        // to a shop step.
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundConfirm], MusicType.Sound);

		int playerLevel = PlayerDataMgr.instance.GetPlayerCurGrade (PlayerDataMgr.instance.curTempPlayerId);

		LPayItem config = LPaymentConfigManager.GetPayConfigItem (PlayerDataMgr.instance.GetCurPlayerData ().itemId, playerLevel + 1, DealPayReason.升级);

		int priceType = 1;
		int price = 0;

		// A coin price wins over a diamond price. If neither is positive, price stays 0 and the
		// upgrade goes straight to SetUpgrade.
		if (config.priceInCoin > 0) {
			price = config.priceInCoin;
			priceType = 2;
		} else if (config.priceInDiamond > 0) {
			price = config.priceInDiamond;
			priceType = 1;
		}

		if (price > LItemManager.Instance.GetItem (priceType).Count) {
			// For a special user who is short, the item id and config.priceInLess are stored on
			// UImgr, and SetUpgradeAction later passes them to SetBuyThingPassSDK.
			if (UImgr.instance.isSpecialUser) {
				UImgr.instance.tempBuyItemId = priceType;
				UImgr.instance.tempBuyItemCount = config.priceInLess;

				UImgr.instance.SetTempConsumeInfo (ConsumeType.Upgrade, PlayerDataMgr.instance.GetCurPlayerData ().itemId);

				UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetUpgradeAction);
			} else {
				UImgr.instance.SetUpgrade (PlayerDataMgr.instance.GetCurPlayerData ().itemId, playerLevel + 1, OnUpgradeResult);
			}
		} else {
			UImgr.instance.SetUpgrade (PlayerDataMgr.instance.GetCurPlayerData ().itemId, playerLevel + 1, OnUpgradeResult);
		}
	}

	void SetUpgradeAction()
	{
		UImgr.instance.SetBuyThingPassSDK (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, false, OnBuyActionResult);
	}

	void OnBuyActionResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			// The grade is read again after the purchase, so the target is one above the grade at
			// that moment.
			int playerLevel = PlayerDataMgr.instance.GetPlayerCurGrade (PlayerDataMgr.instance.curTempPlayerId);

			UImgr.instance.SetUpgrade (PlayerDataMgr.instance.GetCurPlayerData ().itemId, playerLevel + 1, OnUpgradeResult);
		}
	}

	public void OnUpgradeResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			// The role panel's power is refreshed before the power-up panel opens with the Player
			// total.
			SelectRolePanelMgr.instance.SetShowTotalPower ();
			PowerUpPanel.SetOpenSelf (UImgr.instance.GetCurTotalPower (CurTypeOfPower.Player));
		}
	}

	public void SetOneKeyFullLevel()
	{
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundConfirm], MusicType.Sound);

		// There is no balance check here: a special user always goes through the SuperAwake
		// purchase with the item id and maxGrade, and everyone else upgrades directly.
		if (UImgr.instance.isSpecialUser) {
			UImgr.instance.SetSpecialBuyThing (PlayerDataMgr.instance.GetCurPlayerData ().itemId, PlayerDataMgr.maxGrade, SpecialBillintType.SuperAwake, SetOneKeyFullLevelAction);
		} else {
			SetOneKeyFullLevelAction ();
		}
	}

	void SetOneKeyFullLevelAction()
	{
		UImgr.instance.SetOneKeyFullLevel (PlayerDataMgr.instance.GetCurPlayerData ().itemId, PlayerDataMgr.maxGrade, OnQuickUpgradeResult);
	}

	public void OnQuickUpgradeResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			SelectRolePanelMgr.instance.SetShowTotalPower ();
			PowerUpPanel.SetOpenSelf (UImgr.instance.GetCurTotalPower (CurTypeOfPower.Player));
		}
	}

	void OnItemUpgrEvent (object sender, LGameEvent evt)
	{
		LItemUpgradeEvent itemUpgrade = evt as LItemUpgradeEvent;

		if (itemUpgrade.itemId == PlayerDataMgr.instance.GetCurPlayerData ().itemId) {
			SetRefreshProperty (PlayerDataMgr.instance.curTempPlayerId);
		}
	}
}
