// Shop, gifts and purchases (J18-J24), played through the panels' own buttons.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the shop, pack, VIP, one-yuan and penny gift panels, the item-gain panel, the
/// special-user confirmation and the video reward through typed button commands, then checks item
/// counts, payment totals and screen text. Most tests wait out boot, go to hero select and open a
/// panel with Do. A short wait after each purchase lets the result land before counts are read.
/// Tests that expect goods set the payment SDK's ChargeResultCode to 1 first; the unpaid tests
/// never set it and expect nothing given. Count and Message read the item store and the message
/// toast that the game itself uses.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Reads the live count from LItemManager's singleton, so a value taken before an action and
    /// one taken after measure just that action; these tests treat item 1 as diamonds and item 2 as
    /// coins.
    /// </summary>
    static int Count(int itemid)
    {
        return LItemManager.Instance.GetItem(itemid).Count;
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so with no toast shown this returns an empty
    /// string rather than null, and a string comparison needs no null check.
    /// </summary>
    static string Message()
    {
        GameObject toast = GameObject.Find("MessageController");
        return toast == null ? "" : toast.GetComponent<Text>().text;
    }

    // Hero select, then the shop from its coins and diamonds bar.
    static void OpenShop()
    {
        // Four seconds lets boot and the loading screen pass so the home screen's button exists;
        // the same wait opens most tests that start from the home screen.
        Wait(4);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Do("AssetsPanelMgr.SetToShopPanel");
    }

    [Fact]
    public void J18_Shop_PaidDiamondsAreGivenAndCounted()
    {
        // With this set to 1 the charge comes back paid and the goods are delivered;
        // J18_Shop_UnpaidPurchaseGivesNothing leaves it unset.
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        OpenShop();
        // Taken after OpenShop so only the purchase counts: shop index 1 adds 1100 diamonds,
        // records 10 in TotalPay and one success for GetPaySuccessTimes(2).
        int diamonds = Count(1);
        Do("ShopPanel.SetBuyThing 1");
        Wait(0.2f);
        Assert.Equal(diamonds + 1100, Count(1));
        Assert.Contains("钻石x1100", Screen());
        Assert.Equal(10f, LPayment.Instance.TotalPay);
        Assert.Equal(1, LPayment.Instance.GetPaySuccessTimes(2));
    }

    [Fact]
    public void J18_Shop_UnpaidPurchaseGivesNothing()
    {
        OpenShop();
        int diamonds = Count(1);
        // Unpaid, index 0 adds no diamonds, opens no gain panel and leaves TotalPay at 0.
        Do("ShopPanel.SetBuyThing 0");
        Wait(0.2f);
        Assert.Equal(diamonds, Count(1));
        Assert.DoesNotContain("[GainThingPanel]", Screen());
        Assert.Equal(0f, LPayment.Instance.TotalPay);
        // a typed line is a tap: it can't deliver the Java side's payment message or write the saved settings
        Assert.Throws<System.ArgumentException>(() => Do("LJavaInterface.handleResult 1"));
        Assert.Throws<System.ArgumentException>(() => Do("LPlayerUtils.Save isVip 1"));
        // Rechecked after the refused commands: neither reached the diamond count, the pay total
        // or the VIP flag.
        Assert.Equal(diamonds, Count(1));
        Assert.Equal(0f, LPayment.Instance.TotalPay);
        Assert.False(UImgr.instance.isVip);
    }

    [Fact]
    public void J19_PackagePanel_PageRightAndBuyThePack()
    {
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Wait(4);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        // The pack panel opens on pack 4; each right press moves one page, wrapping to pack 1 and
        // then pack 2, and the one-second waits let each page settle before its text is read.
        Do("SelectRolePanelMgr.SetEnterPackagePanle");
        Assert.Contains("礼包4", Screen());
        Do("PackagePanel.SetBtnRight");
        Wait(1);
        Assert.Contains("礼包1", Screen());
        Do("PackagePanel.SetBtnRight");
        Wait(1);
        Assert.Contains("礼包2", Screen());
        Do("PackageController.SetBuyPackage");
        Wait(0.2f);
        // Buying the page shown makes SetJudgePackageIsHave(1) true, makes mount item 202 the
        // current mount, marks the page bought and lists its goods on the gain panel.
        Assert.True(PackageDataMgr.instance.SetJudgePackageIsHave(1));
        Assert.Equal(202, MountDataMgr.instance.GetMountData(MountDataMgr.instance.curMountId).itemId);
        Assert.Contains("已购买", Screen());
        Assert.Contains("超级摩托x1 | 宠物2x1 | 翅膀2x1", Screen());
    }

    [Fact]
    public void J19_PackagePanel_VipMakesTheHeroesOwnedAndClosesThePanel()
    {
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Wait(4);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Do("SelectRolePanelMgr.SetEnterVipPanel");
        Do("PackageController.SetBuyPackage");
        Wait(0.2f);
        // The VIP purchase sets both isVip and isBuyVip, gives one of item 1003 and closes the
        // pack panel instead of leaving it open.
        Assert.True(UImgr.instance.isVip && UImgr.instance.isBuyVip);
        Assert.Equal(1, Count(1003));
        Assert.DoesNotContain("[PackagePanel]", Screen());
        Assert.Contains("英雄2x1 | 英雄3x1 | 英雄4x1", Screen());
    }

    [Fact]
    public void J20_OneYuanGift_PaidGivesTheGoodsAndRunsTheCallbackOnce()
    {
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Wait(1);
        int coins = Count(2), calls = 0;
        // SetOpenSelf takes the callback run after a paid purchase; counting its calls shows it
        // ran exactly once, and the penny test shows it doesn't run unpaid.
        OneYuanPanel.SetOpenSelf(() => calls++);
        Do("OneYuanPanel.SetBuyGift");
        Wait(0.2f);
        Assert.Equal(1, calls);
        // The gift adds 8000 of item 2 and exactly 20 of item 705, then closes its panel and shows
        // both goods on the gain panel.
        Assert.Equal(coins + 8000, Count(2));
        Assert.Equal(20, Count(705));
        Assert.DoesNotContain("[OneYuanPanel]", Screen());
        Assert.Contains("钻石x80 | 坐骑5碎片x20", Screen());
    }

    [Fact]
    public void J20_PennyGift_UnpaidKeepsThePanelAndSkipsTheCallback()
    {
        Wait(1);
        int calls = 0;
        // Without ChargeResultCode set, the callback count stays 0, item 508 stays 0 and the panel
        // remains open.
        PennyPanel.SetOpenSelf(() => calls++);
        Do("PennyPanel.SetBuyGift");
        Wait(0.2f);
        Assert.Equal(0, calls);
        Assert.Equal(0, Count(508));
        Assert.Contains("[PennyPanel]", Screen());
    }

    [Fact]
    public void J21_HeroSelect_OffersVipThenPackThenOneYuanThenEnds()
    {
        Wait(4);
        // Clearing the guide index lets hero select offer its chain: the VIP panel, then after a
        // back the pack panel, then after another back the one-yuan panel.
        UImgr.instance.guideIndex = GuideIndex.None;
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(1);
        Assert.Contains("至尊VIP", Screen());
        Do("PackagePanel.SetBackFunc");
        Assert.Contains("礼包4", Screen());
        Wait(0.5f);
        Do("PackagePanel.SetBackFunc");
        Assert.Contains("[OneYuanPanel]", Screen());
        Do("OneYuanPanel.SetBackFunc");
        // The last back ends the chain: autoEnterPackagePanel is cleared and no gift index is left
        // recorded as shown.
        Assert.False(UImgr.instance.autoEnterPackagePanel);
        Assert.Empty(ShowGiftBox.instance.hadShowGiftIndexs);
    }

    [Fact]
    public void J22_GainThing_StacksItemsAndOneBackClosesThenRunsTheNextPanel()
    {
        // Seven seconds brings up the notice's start button, which PastNotice gets past before
        // hero select is opened.
        Wait(7);
        Play.PastNotice();
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(1);
        int next = 0;
        // autoToNextPanel is the hook run when the gain panel closes; counting it shows one back
        // runs it once, even with two rewards stacked on the panel.
        UImgr.instance.autoToNextPanel = () => next++;
        Do("SelectRolePanelMgr.GetVideoAward");
        Do("SelectRolePanelMgr.GetVideoAward");
        // Two video claims stack as two entries on one gain panel rather than opening two panels.
        Assert.Contains("恭喜获得 | 钻石x10 | 钻石x10", Screen());
        Do("GainThingPanel.SetBackFunc");
        Wait(0.5f);
        Assert.DoesNotContain("[GainThingPanel]", Screen());
        Assert.Equal(1, next);
        Do("SelectRolePanelMgr.SetBackFunc");    // the next back is hero select's own
        Assert.Contains("[LoginPanelMgr]", Screen());
    }

    [Fact]
    public void J22_GainThing_CallsBeyondTheSlotsAreDropped()
    {
        Wait(1);
        // Amounts 1 to 6 of item 2 are sent to one panel; the count of 4 shows but 5 doesn't, so
        // calls after the slots are full add nothing.
        for (int i = 1; i <= 6; i++)
        {
            GainThingPanel.SetOpenSelf(2, i);
        }
        Assert.Contains("金币x4", Screen());
        Assert.DoesNotContain("金币x5", Screen());
    }

    [Fact]
    public void J23_SpecialUser_ConfirmsBeforePaying()
    {
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        OpenShop();
        // isSpecialUser routes SetBuyThing through SpecialSecondConfirmPanel, which shows the
        // price and goods before any charge.
        UImgr.instance.isSpecialUser = true;
        int diamonds = Count(1);
        Do("ShopPanel.SetBuyThing 0");
        Assert.Contains("购买 | 5元 | 钻石x500", Screen());
        // Exit charges nothing; the second try's Done pays and adds shop index 0's 500 diamonds,
        // closing the confirm panel.
        Do("SpecialSecondConfirmPanel.SetBtnExit");
        Wait(0.2f);
        Assert.Equal(diamonds, Count(1));
        Do("ShopPanel.SetBuyThing 0");
        Do("SpecialSecondConfirmPanel.SetBtnDone");
        Wait(0.2f);
        Assert.Equal(diamonds + 500, Count(1));
        Assert.DoesNotContain("[SpecialSecondConfirmPanel]", Screen());
    }

    [Fact]
    public void J24_Video_GivesTenDiamondsUntilTheDailyLimitThenTheButtonIsGone()
    {
        Wait(4);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(1);
        int diamonds = Count(1);
        Do("SelectRolePanelMgr.GetVideoAward");
        Assert.Equal(diamonds + 10, Count(1));
        Assert.Contains("钻石x10", Screen());
        // The first claim plus VideoLimitPerDay - 1 more reach the limit, and the next one is
        // refused with the limit toast; with a limit of 5, five claims give 50 diamonds and the
        // sixth gives none.
        for (int i = 1; i < GMGSDK.VideoLimitPerDay; i++)
        {
            Do("SelectRolePanelMgr.GetVideoAward");
        }
        Do("SelectRolePanelMgr.GetVideoAward");
        Assert.Equal(diamonds + 10 * GMGSDK.VideoLimitPerDay, Count(1));
        Assert.Equal("视频已达上限，明日再来！", Message());
        // the video's result is the ad SDK's callback, not a button
        Assert.Throws<System.ArgumentException>(() => Do("SelectRolePanelMgr.VideoCallBack"));
        Assert.Equal(diamonds + 10 * GMGSDK.VideoLimitPerDay, Count(1));
        // After a reboot the reached limit still holds: hero select hides the video button and its
        // command is refused.
        Boot.Start();
        Wait(4);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(1);
        Assert.False(SelectRolePanelMgr.instance.btnVideo.activeSelf);
        Assert.Throws<System.ArgumentException>(() => Do("SelectRolePanelMgr.GetVideoAward"));
    }
}
