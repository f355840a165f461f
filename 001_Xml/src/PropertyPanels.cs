/*
 * Property panels for items. The base class offers a refresh hook that takes an id and does
 * nothing. The mount panel fills in level, HP, score and coin rates for the current and next
 * grade, shows or hides its upgrade buttons, and runs upgrade and one-key purchases through UImgr.
 * Some purchase paths store the item id and count on UImgr before a special-buy step, and the
 * later callback reads them back. While enabled, it listens for item-upgrade events and refreshes
 * when the event names the current mount's item. The package panel only shows the child panel
 * whose index matches the id.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BasePropertyPanel : MonoBehaviour
{
    /// <summary>
    /// Empty hook. Both overrides call it before doing their own work.
    /// </summary>
    public virtual void SetRefreshProperty(int thingid)
    {

    }
}
/*坐骑属性*/
/*
 * 1.当前坐骑等级价格 坐骑血量1，坐骑血量2, 获得金币增加系数1，获得金币增加系数2， 分数增加系数1，分数增加系数2， 升级价格，一键满级价格
 */
public class MountPropertyPanel : BasePropertyPanel
{
    public static MountPropertyPanel instance;

    public Image nameImg;//标题
    public Text levelText;//等级
    public Text curMaxHpText;//最大血量
    public Text nextMaxHpText;
    public Text curScoreAddi;//得分率
    public Text nextScoreAddi;
    public Text curCoinAddi;//金币率
    public Text nextCoinAddi;
    public Text needMoney;//升级所需钻石
    public GameObject upgradeBtn;//升级按钮
    public GameObject oneKeyFullLevelBtn;//一键满级按钮
    public GameObject[] arrowImgs;//箭头数量

    public Image upgradePriceImg;//按钮中升级的图标
    public Image oneKeyPriceImg;//按钮中一键满级的图标
    public Image[] oneKeyPriceNumbers;
    public Text oneKeyPriceText;
    //调整位置
    public Transform propertyParent;
    public Transform[] propertyPos;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // The listener is added on enable and removed on disable, so the pair stays balanced
        // across show and hide cycles.
        LGameEventDispatcher.addListener("LItemUpgradeEvent", OnItemUpgrEvent);
    }

    void OnDisable()
    {
        LGameEventDispatcher.removeListener("LItemUpgradeEvent", OnItemUpgrEvent);
    }

    public override void SetRefreshProperty(int mountid)
    {
        // A negative id leaves every field unchanged.
        if (mountid < 0)
        {
            return;
        }
        base.SetRefreshProperty(mountid);
        int grade = MountDataMgr.instance.GetMountCurGrade(mountid);
        MountProperty mount = MountDataMgr.instance.GetCurMountData();
        // Grades above the maximum are clamped, so all lookups below stay in range.
        if (grade >= MountDataMgr.maxGrade)
        {
            grade = MountDataMgr.maxGrade;
        }
        GameHelper.SetSprite(nameImg, mount.mountName);//标题
        levelText.text = grade.ToString();
        // The arrays are read at grade - 1, so grade 1 reads element 0 and grade must be at least
        // 1.
        curMaxHpText.text = mount.maxHp[grade - 1].ToString();//最大血量值
        // The rate is scaled by 100 and by the grade. For example, grade 2 with scoreAddition[1] =
        // 0.05 shows "10%".
        curScoreAddi.text = (mount.scoreAddition[grade - 1] * 100 * grade).ToString() + "%";
        curCoinAddi.text = (mount.coinAddition[grade - 1] * 100 * grade).ToString() + "%";
        // At max grade, or for an unowned mount, the layout moves to slot 1, the buttons and
        // arrows are hidden, and the next-grade texts are blanked.
        if ((grade == MountDataMgr.maxGrade) || !MountDataMgr.instance.GetIsHaveMount(mountid))
        {//满级或未拥有
            //调整属性位置
            propertyParent.position = propertyPos[1].position;
            GameHelper.SetActiveSafely(upgradeBtn, false);
            GameHelper.SetActiveSafely(oneKeyFullLevelBtn, false);
            for (int i = 0; i < arrowImgs.Length; i++)
            {
                GameHelper.SetActiveSafely(arrowImgs[i], false);
            }

            nextMaxHpText.text = string.Empty;
            nextScoreAddi.text = string.Empty;
            nextCoinAddi.text = string.Empty;
        }
        else
        {
            //调整属性位置
            propertyParent.position = propertyPos[0].position;
            GameHelper.SetActiveSafely(upgradeBtn, true);
            GameHelper.SetActiveSafely(oneKeyFullLevelBtn, true);
            for (int i = 0; i < arrowImgs.Length; i++)
            {
                GameHelper.SetActiveSafely(arrowImgs[i], true);
            }

            // Next-grade values read index grade and multiply by grade + 1. For example, grade 2
            // reads element 2 and multiplies by 3. This branch guarantees grade < maxGrade.
            nextMaxHpText.text = mount.maxHp[grade].ToString();//最大血量值
            nextScoreAddi.text = (mount.scoreAddition[grade] * 100 * (grade + 1)).ToString() + "%";
            nextCoinAddi.text = (mount.coinAddition[grade] * 100 * (grade + 1)).ToString() + "%";
            // The upgrade price is for grade + 1. The one-key price is looked up at grade 5.
            UImgr.instance.SetShowThingPrice(upgradePriceImg, needMoney, LPaymentConfigManager.GetPayConfigItem(mount.itemId, grade + 1, DealPayReason.升级));
            UImgr.instance.SetShowThingPrice(oneKeyPriceImg, oneKeyPriceText, LPaymentConfigManager.GetPayConfigItem(mount.itemId, 5, DealPayReason.一键满级), oneKeyPriceNumbers);

        }
        OtherUpgradePanel.instance.SetShowTotalPower();
    }

    public void SetUpgradeProperty()
    {
        int grade = MountDataMgr.instance.GetMountCurGrade(MountDataMgr.instance.curTempMountId);

        LPayItem tempPayItem = LPaymentConfigManager.GetPayConfigItem(MountDataMgr.instance.GetCurMountData().itemId, grade + 1, DealPayReason.升级);

        // Coin takes priority. A coin price above 0 selects item 2, otherwise a diamond price
        // selects item 1. With neither price set, the cost stays 0 on item 1.
        int curBuyItemId = 1;
        int curConsumeCount = 0;
        if (tempPayItem.priceInCoin > 0)
        {
            curConsumeCount = tempPayItem.priceInCoin;
            curBuyItemId = 2;
        }
        else
        {
            if (tempPayItem.priceInDiamond > 0)
            {
                curConsumeCount = tempPayItem.priceInDiamond;
                curBuyItemId = 1;
            }
        }

        // Example: a coin cost of 300 against 200 held takes the shortfall path. Only special
        // users are routed through a purchase first.
        if (curConsumeCount > LItemManager.Instance.GetItem(curBuyItemId).Count)
        {
            if (UImgr.instance.isSpecialUser)
            {
                // These values are stored before SetSpecialBuyThing because SetUpgradeAction reads
                // them later, when its callback fires.
                UImgr.instance.tempBuyItemId = curBuyItemId;
                UImgr.instance.tempBuyItemCount = tempPayItem.priceInLess;
                UImgr.instance.SetTempConsumeInfo(ConsumeType.Upgrade, MountDataMgr.instance.GetCurMountData().itemId);
                UImgr.instance.SetSpecialBuyThing(UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetUpgradeAction);
            }
            else
            {
                UImgr.instance.SetUpgrade(MountDataMgr.instance.GetCurMountData().itemId, grade + 1, OnUpgradeResult);
            }
        }
        else
        {
            UImgr.instance.SetUpgrade(MountDataMgr.instance.GetCurMountData().itemId, grade + 1, OnUpgradeResult);
        }
    }

    private void SetUpgradeAction()
    {
        UImgr.instance.SetBuyThingPassSDK(UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, false, OnBuyActionResult);
    }

    private void OnBuyActionResult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            // The grade is read again when the callback runs, so the upgrade targets the grade
            // current at that moment.
            int grade = MountDataMgr.instance.GetMountCurGrade(MountDataMgr.instance.curTempMountId);
            UImgr.instance.SetUpgrade(MountDataMgr.instance.GetCurMountData().itemId, grade + 1, OnUpgradeResult);
        }
    }

    public void OnUpgradeResult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            PowerUpPanel.SetOpenSelf(UImgr.instance.GetCurTotalPower(CurTypeOfPower.Mount));
        }
    }

    public void SetOneKeyFullLevel()
    {
        LPayItem tempPayItem = LPaymentConfigManager.GetPayConfigItem(MountDataMgr.instance.GetCurMountData().itemId, 5, DealPayReason.一键满级);

        // The one-key upgrade is compared only against diamonds, item 1.
        if (tempPayItem.priceInDiamond > LItemManager.Instance.GetItem(1).Count)
        {
            if (UImgr.instance.isSpecialUser)
            {
                UImgr.instance.tempBuyItemId = 1;
                UImgr.instance.tempBuyItemCount = tempPayItem.priceInLess;
                UImgr.instance.SetTempConsumeInfo(ConsumeType.OnKeyFullLevel, MountDataMgr.instance.GetCurMountData().itemId);
                UImgr.instance.SetSpecialBuyThing(UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetOneKeyFullLevelAction);
            }
            else
            {
                UImgr.instance.SetOneKeyFullLevel(MountDataMgr.instance.GetCurMountData().itemId, MountDataMgr.maxGrade, OnQuickUpgradeResult);
            }
        }
        else
        {
            UImgr.instance.SetOneKeyFullLevel(MountDataMgr.instance.GetCurMountData().itemId, MountDataMgr.maxGrade, OnQuickUpgradeResult);
        }
    }

    private void SetOneKeyFullLevelAction()
    {
        UImgr.instance.SetBuyThingPassSDK(UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, false, OnOneKeyFullLevelResult);
    }

    private void OnOneKeyFullLevelResult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            UImgr.instance.SetOneKeyFullLevel(MountDataMgr.instance.GetCurMountData().itemId, MountDataMgr.maxGrade, OnQuickUpgradeResult);
        }
    }

    public void OnQuickUpgradeResult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            PowerUpPanel.SetOpenSelf(UImgr.instance.GetCurTotalPower(CurTypeOfPower.Mount));
        }
    }

    private void OnItemUpgrEvent(object sender, LGameEvent evt)
    {
        LItemUpgradeEvent e = (LItemUpgradeEvent)evt;
        // Only events for the current mount's item trigger a refresh, which uses curTempMountId.
        if (e.itemId == MountDataMgr.instance.GetCurMountData().itemId)
        {
            SetRefreshProperty(MountDataMgr.instance.curTempMountId);
        }
    }
}

/// <summary>
/// 装备属性
/// </summary>
public class PackagePropertyPanel : BasePropertyPanel
{
    public GameObject[] packagePanels;

    public override void SetRefreshProperty(int packageid)
    {
        base.SetRefreshProperty(packageid);
        // One child is active when the id is in range. An id outside the range hides all of them.
        for (int i = 0; i < packagePanels.Length; i++)
        {
            if (i == packageid)
            {
                GameHelper.SetActiveSafely(packagePanels[i], true);
            }
            else
            {
                GameHelper.SetActiveSafely(packagePanels[i], false);
            }
        }
    }
}
