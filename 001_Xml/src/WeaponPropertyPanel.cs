/*
 * Shows a weapon's name and one-key full-level price, and starts upgrades for the weapon that
 * WeaponDataMgr marks as current. The refresh hides only the one-key button when the weapon is
 * capped or not owned. A single upgrade calls UImgr.SetUpgrade directly without a balance check,
 * and a one-key upgrade sends special users through a WeaponAwake purchase first. On success,
 * PowerUpPanel opens with CurTypeOfPower.None, and the weapon in the scene is changed when a
 * SceneAndCameraManager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPropertyPanel : BasePropertyPanel
{
	public static WeaponPropertyPanel instance;

	public Image nameImg; 

	public GameObject upgradeBtn;
	public GameObject oneKeyFullLevelBtn;

	public Image upgradePriceImg;

	public Image oneKeyPriceImg;
	public Image[] oneKeyPriceNumbers;
	public Text oneKeyPriceText;

	public GameObject buyImgStrict;
	public GameObject buyImgLoose;

	void Awake()
	{
		instance = this;
	}

    void OnEnable()
    {
        LGameEventDispatcher.addListener(typeof(LItemUpgradeEvent).Name, OnItemUpgrEvent);
    }

    void OnDisable()
    {
        LGameEventDispatcher.removeListener(typeof(LItemUpgradeEvent).Name, OnItemUpgrEvent);
    }

	public override void SetRefreshProperty(int weaponid)
	{
		base.SetRefreshProperty (weaponid);

		int curLevel = WeaponDataMgr.instance.GetWeaponCurGrade(weaponid);
		WeaponProperty item = WeaponDataMgr.instance.GetCurWeaponData();
		if(curLevel >= WeaponDataMgr.maxGrade)
		{
			curLevel = WeaponDataMgr.maxGrade;
		}

		GameHelper.SetSprite(nameImg, item.weaponName);

		// upgradeBtn is not toggled here; only the one-key button depends on the cap and on
		// ownership.
		if(curLevel == WeaponDataMgr.maxGrade || !WeaponDataMgr.instance.GetIsHaveWeapon(weaponid))
		{
			GameHelper.SetActiveSafely (oneKeyFullLevelBtn, false);
		}
		else
		{
			GameHelper.SetActiveSafely (oneKeyFullLevelBtn, true);

			ShowBtUI.instance.SetJudgeIsLooseUI (ShowBtUI.instance.isLooseUI, buyImgStrict, buyImgLoose);

			// The one-key price is looked up at maxGrade.
			UImgr.instance.SetShowThingPrice (oneKeyPriceImg, oneKeyPriceText, LPaymentConfigManager.GetPayConfigItem (item.itemId, WeaponDataMgr.maxGrade, DealPayReason.一键满级), oneKeyPriceNumbers);
		}

		OtherUpgradePanel.instance.SetShowTotalPower ();
	}

	public void SetUpgradeProperty()
	{
		int weaponLevel = WeaponDataMgr.instance.GetWeaponCurGrade (PlayerDataMgr.instance.curPlayerId);

		UImgr.instance.SetUpgrade (WeaponDataMgr.instance.GetCurWeaponData ().itemId, weaponLevel + 1, OnUpgradeResult);
	}

	public void OnUpgradeResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			PowerUpPanel.SetOpenSelf (UImgr.instance.GetCurTotalPower (CurTypeOfPower.None));
			// The weapon change is skipped when no SceneAndCameraManager instance is present.
			if (SceneAndCameraManager.instance != null) {
				SceneAndCameraManager.instance.SetChangeWeapon ();
			}
		}
	}

	public void SetOneKeyFullLevel()
	{
		// SetOneKeyFullLevelAction is either passed as the WeaponAwake purchase callback or called
		// directly, so both paths end in the same full-level request.
		if (UImgr.instance.isSpecialUser) {
			UImgr.instance.SetSpecialBuyThing (WeaponDataMgr.instance.GetCurWeaponData ().itemId, WeaponDataMgr.maxGrade, SpecialBillintType.WeaponAwake, SetOneKeyFullLevelAction);
		} else {
			SetOneKeyFullLevelAction ();
		}
	}

	void SetOneKeyFullLevelAction()
	{
		UImgr.instance.SetOneKeyFullLevel (WeaponDataMgr.instance.GetCurWeaponData ().itemId, WeaponDataMgr.maxGrade, OnQuickUpgradeResult);
	}

	public void OnQuickUpgradeResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			PowerUpPanel.SetOpenSelf (UImgr.instance.GetCurTotalPower (CurTypeOfPower.None));
			if (SceneAndCameraManager.instance != null) {
				SceneAndCameraManager.instance.SetChangeWeapon ();
			}
		}
	}

	void OnItemUpgrEvent (object sender, LGameEvent evt)
	{
		LItemUpgradeEvent itemUpgrade = evt as LItemUpgradeEvent;

		// Only events for the current weapon's item trigger a refresh.
		if (itemUpgrade.itemId == WeaponDataMgr.instance.GetCurWeaponData ().itemId) {
			SetRefreshProperty (PlayerDataMgr.instance.curPlayerId);
		}
	}
}
