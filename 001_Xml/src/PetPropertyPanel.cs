/*
 * Shows a pet's name, level and stats in an upgrade panel, and runs paid single-level and one-key
 * full-level upgrades for the pet that PetDataMgr marks as current. SetRefreshProperty reads the
 * grade and the PetProperty data, fills in current and next-level values and prices, and hides the
 * upgrade controls for a capped or unowned pet. Special users who lack currency go through a shop
 * purchase first, and its callbacks end in the same UImgr upgrade calls. A listener that exists
 * only while the panel is enabled re-runs the refresh when an upgrade event names this pet's item.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetPropertyPanel : BasePropertyPanel
{
	public static PetPropertyPanel instance;

	public Image nameImg;

	public Text levelText;
	public Text curMaxHpText;
	public Text nextMaxHpText;
	public Text curScoreAddi;
	public Text nextScoreAddi;
	public Text curCoinAddi;
	public Text nextCoinAddi;

	public GameObject upgradeBtn;
	public GameObject oneKeyFullLevelBtn;
	public GameObject[] arrowImgs;

	public Image upgradePriceImg;
	public Text needMoney;

	public Image oneKeyPriceImg;
	public Image[] oneKeyPriceNumbers;
	public Text oneKeyPriceText;

	public Transform propertyParent;
	/// <summary>
	/// Index 0 places the stats when the upgrade controls are shown; index 1 places them when the
	/// controls are hidden.
	/// </summary>
	public Transform[] propertyPos;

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

	public override void SetRefreshProperty(int petid)
	{
		base.SetRefreshProperty (petid);

		int curLevel = PetDataMgr.instance.GetPetCurGrade(petid);
		PetProperty item = PetDataMgr.instance.GetCurPetData();
		// Grades above the cap are shown as the cap, so the stat arrays are read at most up to
		// index maxGrade - 1.
		if(curLevel >= PetDataMgr.maxGrade)
		{
			curLevel = PetDataMgr.maxGrade;
		}

		GameHelper.SetSprite(nameImg, item.petName);

		levelText.text = curLevel.ToString();
		// Each shown stat is the per-level array entry times the level, so the grade must be at
		// least 1. For example, grade 3 with maxHp[2] = 100 shows 300, and the additions are also
		// multiplied by 100 and given a percent sign.
		curMaxHpText.text = (item.maxHp[curLevel - 1] * curLevel).ToString();
		curScoreAddi.text = (item.scoreAddition[curLevel - 1] * 100 * curLevel).ToString() + "%";
		curCoinAddi.text = (item.coinAddition[curLevel - 1] * 100 * curLevel).ToString()+ "%";

		// The else branch runs only for an owned pet below the cap, which keeps index curLevel in
		// range there.
		if(curLevel == PetDataMgr.maxGrade || !PetDataMgr.instance.GetIsHavePet(petid))
		{
            propertyParent.position = propertyPos[1].position;
            GameHelper.SetActiveSafely (upgradeBtn, false);
			GameHelper.SetActiveSafely (oneKeyFullLevelBtn, false);

			for(int i = 0; i < arrowImgs.Length; i++)
			{
                GameHelper.SetActiveSafely (arrowImgs [i], false);
			}

			nextMaxHpText.text = string.Empty;
			nextScoreAddi.text = string.Empty;
			nextCoinAddi.text = string.Empty;
		}
		else
		{
			propertyParent.position = propertyPos[0].position;
            GameHelper.SetActiveSafely (upgradeBtn, true);
            GameHelper.SetActiveSafely (oneKeyFullLevelBtn, true);

			for(int i = 0; i < arrowImgs.Length; i++)
			{
                GameHelper.SetActiveSafely (arrowImgs [i], true);
			}

			// Next-level values read entry curLevel and multiply by curLevel + 1. For example,
			// grade 3 reads maxHp[3] and multiplies it by 4.
			nextMaxHpText.text = (item.maxHp[curLevel] * (curLevel + 1)).ToString();
			nextScoreAddi.text = (item.scoreAddition[curLevel] * 100 * (curLevel + 1)).ToString() + "%";
			nextCoinAddi.text = (item.coinAddition[curLevel] * 100 * (curLevel + 1)).ToString() + "%";

			UImgr.instance.SetShowThingPrice (upgradePriceImg, needMoney, LPaymentConfigManager.GetPayConfigItem (item.itemId, curLevel + 1, DealPayReason.升级), null);
			// The one-key price lookup passes the literal 5 where the single-upgrade lookup passes
			// the next level.
			UImgr.instance.SetShowThingPrice (oneKeyPriceImg, oneKeyPriceText, LPaymentConfigManager.GetPayConfigItem (item.itemId, 5, DealPayReason.一键满级), oneKeyPriceNumbers);
		}

		OtherUpgradePanel.instance.SetShowTotalPower ();
	}

	public void SetUpgradeProperty()
	{
		// The target is always one above the grade of curTempPetId.
		int petLevel = PetDataMgr.instance.GetPetCurGrade (PetDataMgr.instance.curTempPetId);

		LPayItem config = LPaymentConfigManager.GetPayConfigItem (PetDataMgr.instance.GetCurPetData ().itemId, petLevel + 1, DealPayReason.升级);

		int priceType = 1;
		int price = 0;

		// A coin price takes priority and is checked against item 2's count, while a diamond price
		// is checked against item 1's. If neither price is positive, price stays 0 and the upgrade
		// is requested directly.
		if (config.priceInCoin > 0) {
			price = config.priceInCoin;
			priceType = 2;
		} else if (config.priceInDiamond > 0) {
			price = config.priceInDiamond;
			priceType = 1;
		}

		if (price > LItemManager.Instance.GetItem (priceType).Count) {
			// Only a special user who is short of currency goes through the shop. The item id and
			// config.priceInLess are stored on UImgr so that SetUpgradeAction can read them after
			// the shop step.
			if (UImgr.instance.isSpecialUser) {
				UImgr.instance.tempBuyItemId = priceType;
				UImgr.instance.tempBuyItemCount = config.priceInLess;

				UImgr.instance.SetTempConsumeInfo (ConsumeType.Upgrade, PetDataMgr.instance.GetCurPetData ().itemId);

				UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetUpgradeAction);
			} else {
				UImgr.instance.SetUpgrade (PetDataMgr.instance.GetCurPetData ().itemId, petLevel + 1, OnUpgradeResult);
			}
		} else {
			UImgr.instance.SetUpgrade (PetDataMgr.instance.GetCurPetData ().itemId, petLevel + 1, OnUpgradeResult);
		}
	}

	void SetUpgradeAction()
	{
		UImgr.instance.SetBuyThingPassSDK (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, false, OnBuyActionResult);
	}

	void OnBuyActionResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			// The grade is read again at callback time, so the requested level is one above the
			// grade after the purchase.
			int petLevel = PetDataMgr.instance.GetPetCurGrade (PetDataMgr.instance.curTempPetId);

			UImgr.instance.SetUpgrade (PetDataMgr.instance.GetCurPetData ().itemId, petLevel + 1, OnUpgradeResult);
		}
	}

	public void OnUpgradeResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			PowerUpPanel.SetOpenSelf (UImgr.instance.GetCurTotalPower (CurTypeOfPower.Pet));
		}
	}

	public void SetOneKeyFullLevel()
	{
		LPayItem config = LPaymentConfigManager.GetPayConfigItem (PetDataMgr.instance.GetCurPetData ().itemId, 5, DealPayReason.一键满级);

		// Only the diamond balance (item 1) is compared here, and the requested target is
		// maxGrade.
		if (config.priceInDiamond > LItemManager.Instance.GetItem(1).Count) {
			if (UImgr.instance.isSpecialUser) {
				UImgr.instance.tempBuyItemId = 1;
				UImgr.instance.tempBuyItemCount = config.priceInLess;

				UImgr.instance.SetTempConsumeInfo (ConsumeType.OnKeyFullLevel, PetDataMgr.instance.GetCurPetData ().itemId);

				UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetOneKeyFullLevelAction);
			} else {
				UImgr.instance.SetOneKeyFullLevel (PetDataMgr.instance.GetCurPetData ().itemId, PetDataMgr.maxGrade, OnQuickUpgradeResult);
			}
		} else {
			UImgr.instance.SetOneKeyFullLevel (PetDataMgr.instance.GetCurPetData ().itemId, PetDataMgr.maxGrade, OnQuickUpgradeResult);
		}
	}

	void SetOneKeyFullLevelAction()
	{
		UImgr.instance.SetBuyThingPassSDK (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, false, OnOneKeyFullLevelResult);
	}

	void OnOneKeyFullLevelResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			UImgr.instance.SetOneKeyFullLevel (PetDataMgr.instance.GetCurPetData ().itemId, PetDataMgr.maxGrade, OnQuickUpgradeResult);
		}
	}

	public void OnQuickUpgradeResult(PayResult result, int param1, int payType)
	{
		if (result.code == PayResultCode.计费成功) {
			PowerUpPanel.SetOpenSelf (UImgr.instance.GetCurTotalPower (CurTypeOfPower.Pet));
		}
	}

	void OnItemUpgrEvent (object sender, LGameEvent evt)
	{
		LItemUpgradeEvent itemUpgrade = evt as LItemUpgradeEvent;

		// The refresh uses curTempPetId, which is the same id the upgrade flow works on.
		if (itemUpgrade.itemId == PetDataMgr.instance.GetCurPetData ().itemId) {
			SetRefreshProperty (PetDataMgr.instance.curTempPetId);
		}
	}
}
