// The SDK layer (J64-J70): payment, price table, the native payment SDK, ads, saved data and the error log.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the payment, price config, native text, ad, callback, saved data and error log code
/// through the real managers after a start-up wait.
/// </summary>
public class SdkTests : GameTest
{
    static int Count(int itemid)
    {
        return LItemManager.Instance.GetItem(itemid).Count;
    }

    [Fact]
    public void J64_Payment_FullLevelFromTheHeroPanel_UnpaidKeepsPaidUpgradesAndIsCounted()
    {
        Wait(4);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(0.5f);
        // The first full-level request is left unpaid, so hero item 1001 stays at level 1.
        Do("PlayerPropertyPanelMgr.SetOneKeyFullLevel");
        Wait(0.5f);
        Assert.Equal(1, LItemManager.Instance.GetItem(1001).level);
        // A charge result code of 1 lets the next charge through, as the following asserts show.
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Do("PlayerPropertyPanelMgr.SetOneKeyFullLevel");
        Wait(0.5f);
        // The paid request raises the hero to level 5, hides the upgrade button, adds 20 to
        // today's total and counts one success for pay id 18.
        Assert.Equal(5, LItemManager.Instance.GetItem(1001).level);
        Assert.False(PlayerPropertyPanelMgr.instance.upgradeBtn.activeSelf);
        Assert.Equal(20f, LPayment.Instance.TodayPay);
        Assert.Equal(1, LPayment.Instance.GetPaySuccessTimes(18));
    }

    [Fact]
    public void J64_Payment_UnpaidEndsFailedAndASecondChargeMeanwhileIsRefused()
    {
        Wait(1);
        PayResult first = null, second = null;
        // The first purchase is still charging when the second starts, so the second is refused at
        // once with 计费中 through its callback.
        UImgr.instance.SetBuyThingPassSDK(1002, 1, true, (r, c, t) => first = r);
        UImgr.instance.SetBuyThingPassSDK(1003, 1, true, (r, c, t) => second = r);
        Assert.Equal(PayResultCode.计费中, second.code);
        Wait(0.2f);
        // Left unpaid, the first ends failed within 0.2 s, payment opens again and nothing is
        // granted or counted.
        Assert.Equal(PayResultCode.计费失败, first.code);
        Assert.True(LPayment.Instance.IsCanPay);
        Assert.Equal(0, Count(1002));
        Assert.Equal(0f, LPayment.Instance.TotalPay);
    }

    [Fact]
    public void J65_PriceTable_FirstEntryAtLeastTheCountAndItsFallbacks()
    {
        Wait(1);
        // The lookup takes the first entry whose count is at least the one asked: 600 gives the
        // 1100 entry at 10 RMB.
        LPayItem item = LPaymentConfigManager.GetPayConfigItem(1, 600, DealPayReason.购买);
        Assert.Equal(1100, item.count);
        Assert.Equal(10f, item.priceInRMB);
        // A count above every entry falls back to the 4000 entry.
        Assert.Equal(4000, LPaymentConfigManager.GetPayConfigItem(1, 99999, DealPayReason.购买).count);
        Assert.Null(LPaymentConfigManager.GetPayConfigItem(1, 600, DealPayReason.购买, true));
        // Item 101 has an upgrade entry for level 3 but none for 9.
        Assert.Null(LPaymentConfigManager.GetPayConfigItem(101, 9, DealPayReason.升级));
        Assert.Equal(3000, LPaymentConfigManager.GetPayConfigItem(101, 3, DealPayReason.升级).priceInCoin);
        PayResult got = null;
        // An item id with no config makes StartBuyItem report 配置未找到 through the callback.
        LPayment.Instance.StartBuyItem(999, 1, (r, c, t) => got = r, LogData.Get(LPayReason.购买, 999, 1), false);
        Assert.Equal(PayResultCode.配置未找到, got.code);
    }

    [Fact]
    public void J66_NativeSdk_HelpAndAboutTextsFromTheJavaSideReachTheirPanels()
    {
        Wait(4);
        Do("MenuFunc.SetBtnMenuFunc");
        Wait(0.5f);
        Do("MenuFunc.SetHelp");
        // The help and about texts are supplied by the native side and appear in the panels'
        // Screen lines.
        Assert.Contains("[HelpPanel] 帮助 | 点击跳跃和攻击按钮", Screen());
        Do("HelpPanel.SetBackFunc");
        Do("MenuFunc.SetAbout");
        Assert.Contains("[AboutPanel] 关于 | 跑酷游戏 1.0", Screen());
    }

    [Fact]
    public void J67_Ads_TheHomeScreenAsksForItsInterstitial()
    {
        List<string> logs = new List<string>();
        // Every log line is kept, because the home screen's interstitial request is only visible
        // as the log text 插屏广告1.
        Application.logMessageReceived += (text, stack, type) => logs.Add(text);
        Wait(4);
        Assert.Contains("[LoginPanelMgr]", Screen());
        Assert.Contains("插屏广告1", logs);
    }

    [Fact]
    public void J68_SdkCallback_NotificationsAreLoggedAsErrors()
    {
        List<string> errors = new List<string>();
        // SDKCallbackImpl reports each notification through an error log of its name and argument.
        Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
        SDKCallbackImpl callback = new SDKCallbackImpl();
        callback.OnMailCountChanged(3);
        callback.ShowTips("提示");
        Assert.Equal(new[] { "onMailCountChanged:3", "ShowTips:提示" }, errors);
    }

    [Fact]
    public void J69_SavedData_SurvivesARestart()
    {
        Wait(1);
        LPlayerUtils.Save("shop_int", 42);
        LPlayerUtils.Save("shop_float", 1.5f);
        LPlayerUtils.Save("shop_string", "钻石");
        // Boot.Start restarts the game; values saved before must read back afterwards, and an
        // unsaved key stays absent.
        Boot.Start();
        Wait(1);
        Assert.Equal(42, LPlayerUtils.GetInt("shop_int", 0));
        Assert.Equal(1.5f, LPlayerUtils.GetFloat("shop_float", 0));
        Assert.Equal("钻石", LPlayerUtils.GetString("shop_string", ""));
        Assert.False(LPlayerUtils.HasKey("shop_none"));
    }

    [Fact]
    public void J69_SavedData_TextThatIsNoNumberReadsAsTheDefault()
    {
        Wait(1);
        LPlayerUtils.Save("shop_text", "abc");
        // A stored string that is no number reads back as the given default for both int and
        // float.
        Assert.Equal(7, LPlayerUtils.GetInt("shop_text", 7));
        Assert.Equal(2.5f, LPlayerUtils.GetFloat("shop_text", 2.5f));
    }

    [Fact]
    public void J70_ErrorLog_CrashLogsGoOnceToTheService()
    {
        Wait(1);
        // A fresh GUID singles out this test's lines among any others logged.
        string mark = Guid.NewGuid().ToString();
        Debug.LogError("StackOverflowException " + mark);
        Debug.LogError("plain error " + mark);
        // Of the two marked errors, exactly one lands in errorLogs.
        Assert.Single(LAldenia.Instance.errorLogs.FindAll(l => l.Contains(mark)));
    }
}
