/*
 * Gift popup opened as a single instance and closed through the ESC stack. On closing it either
 * hands over to the next auto-opened gift panel or points the camera back at the current player.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : UIPanelBase
{
	public static GiftPanel instance;

	private void Awake()
	{
		instance = this;
	}

	public static void SetOpenSelf()
	{
		if (instance == null)
		{
			UImgr.SetOpenSelf(UImgr.instance.uipanels.giftPanel);
		}
		else
		{
			UImgr.SetShowPanel(instance.gameObject);
		}
		UImgr.instance.SetAddCurPanel(instance.gameObject);
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);

		UImgr.instance.canExecuteEsc = true;
	}

	public void SetExitSelf()
	{
		SelectRolePanelMgr.instance.SetDisappearBackImg();
		GameHelper.SetActiveSafely(gameObject, false);
		UImgr.instance.tempGiftPanelPath = GiftPath.Path_PassFirstLevelBackToSelectRolePanel;
		// If SelectRolePanelMgr opens another gift panel for this path, the camera is left
		// unchanged.
		if (SelectRolePanelMgr.instance.SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath))
		{
			return;
		}
		CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
		CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[PlayerDataMgr.instance.curTempPlayerId]);
	}

	public void SetBackFunc()
	{
		UImgr.instance.SetExecuteEscAction();
	}
}
