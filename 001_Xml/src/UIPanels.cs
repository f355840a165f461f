/*
 * The panel prefabs that UImgr.SetOpenSelf instantiates; each panel's SetOpenSelf reads its own field.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets the inspector show these fields nested under UImgr.uipanels, so the prefab
/// references are stored with the scene.
/// </summary>
[Serializable]
public class UIPanels
{
	/// <summary>
	/// The fields hold prefabs, not live panels. UImgr.SetOpenSelf makes a new instance from one on
	/// each call.
	/// </summary>
	public GameObject aboutPanel;
	public GameObject banHaoPanel;
	public GameObject cdkPanel;
	public GameObject fightUIPanel;
	public GameObject gainThingPanel;
	public GameObject giftPanel;
	public GameObject helpPanel;
	public GameObject loadingPanel;
	public GameObject loginPanel;
	public GameObject oneYuanPanel;
	public GameObject otherUpgradePanel;
	public GameObject packagePanel;
	public GameObject pennyPanel;
	public GameObject powerUpPanel;
	/// <summary>
	/// Unity serializes by field name, so renaming this field, as spelled, would drop the prefab
	/// assigned in the inspector.
	/// </summary>
	public GameObject preGamePanle;
	public GameObject rankInfoPanel;
	public GameObject rankUpgradePanel;
	public GameObject revivePanel;
	public GameObject roleInfoPanel;
	public GameObject secondConfirmPanel;
	public GameObject secondTipPanel;
	public GameObject selectLevelPanel;
	public GameObject selectRolePanel;
	public GameObject sevenDayAwardPanel;
	public GameObject shopPanel;
	public GameObject specialSecondConfirmPanel;
	public GameObject successPanel;
	public GameObject tipPanel;
	public GameObject trailRolePanel;
	public GameObject trainSelectLevelPanel;
	public GameObject treasureOpenPanel;
	public GameObject weaponPanel;
	public GameObject whetherContinuePanel;
}
