// Start-up and menus (J1-J7): the loading screen, the home screen and its menu, the notice, CDK, seven-day reward, dialogs.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks start-up and the home screen by waiting through boot and pressing buttons by typed
/// commands: the health notice and licence panel, the loading screen and its callback, the home
/// menu's slide, sound, help, about and activity entries, CDK redemption, the seven-day reward and
/// the yes/no and confirm dialogs. Timing matters: about four seconds reach the home screen and
/// seven the licence panel's start button. Toast reads the shared MessageController and Count the
/// shared item store. Two tests save a player setting or use the live UImgr before acting, and one
/// reboots with Boot.Start so the saved value is read back.
/// </summary>
public class StartTests : GameTest
{
    /// <summary>
    /// FindObjectOfType sees only active objects, so with no toast this returns null, and an
    /// Assert.Equal on a missing toast fails instead of throwing.
    /// </summary>
    static string Toast()
    {
        MessageController message = Object.FindObjectOfType<MessageController>();
        return message == null ? null : message.messageText.text;
    }

    static int Count(int itemId)
    {
        return LItemManager.Instance.GetItem(itemId).Count;
    }

    [Fact]
    public void J01_Notice_HealthNoticeThenLicenceThenStartCloses()
    {
        // At four seconds the health notice shows and the licence text doesn't; three more seconds
        // bring up the licence and its start button.
        Wait(4);
        Assert.Contains("[BanHaoPanel] 健康游戏忠告", Screen());
        Assert.DoesNotContain("版号信息", Screen());
        Wait(3);
        Assert.Contains("版号信息 | 开始", Screen());
        Do("BanHaoPanel.SetStartFunc");
        Assert.DoesNotContain("[BanHaoPanel]", Screen());
        // the guide is not done yet, so no seven-day reward opens by itself
        Assert.DoesNotContain("[SevenDaysAwardPanel]", Screen());
    }

    [Fact]
    public void J02_Loading_RealPathLoadsSceneThenCallsBackOnce()
    {
        Wait(4);
        int called = 0;
        // Set before SetOpenSelf: it must not run while loading, must run once when the panel
        // closes, and is then set back to null so a later load can't run it again.
        LoadingPanelMgr.loadingCallBack = () => called++;
        LoadingPanelMgr.SetOpenSelf("main");
        Wait(0.2f);
        Assert.Contains("[LoadingPanelMgr] 加载中", Screen());
        Assert.Equal(0, called);
        Wait(3);
        Assert.DoesNotContain("[LoadingPanelMgr]", Screen());
        Assert.Equal(1, called);
        Assert.Null(LoadingPanelMgr.loadingCallBack);
        // The Managers object's presence shows the "main" scene was loaded.
        Assert.NotNull(GameObject.Find("Managers"));
    }

    [Fact]
    public void J02_Loading_BootBufferPathOpensTheHomeScreen()
    {
        // Boot's own load: half a second in only the loading panel shows; by 2.5 s the home screen
        // shows its seven-day button and user number, and 1.2 s later its start text.
        Wait(0.5f);
        Assert.Contains("[LoadingPanelMgr] 加载中", Screen());
        Assert.DoesNotContain("[LoginPanelMgr]", Screen());
        Wait(2);
        Assert.DoesNotContain("[LoadingPanelMgr]", Screen());
        Assert.Contains("[LoginPanelMgr] 七日登录 | 用户编号:", Screen());
        Wait(1.2f);
        Assert.Contains("[LoginPanelMgr] 开始游戏", Screen());
    }

    [Fact]
    public void J03_HomeScreen_StartGoesToHeroSelect()
    {
        Wait(4);
        // The scene manager object exists on the home screen but stays inactive.
        Assert.Equal("Managers", UImgr.instance.sceneManager.name);
        Assert.False(UImgr.instance.sceneManager.activeSelf);
        // the exit button quits the game through the channel SDK (the host then ends)
        int quits = 0;
        System.Action quit = () => quits++;
        // Subscribed only around SetExitGame so the counter sees that one call; removing it keeps
        // the handler from running again when the host really ends.
        Application.quitting += quit;
        Do("LoginPanelMgr.SetExitGame");
        Application.quitting -= quit;
        Assert.Equal(1, quits);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(1);
        Assert.DoesNotContain("[LoginPanelMgr]", Screen());
        Assert.Contains("[SelectRolePanelMgr]", Screen());
    }

    [Fact]
    public void J04_SettingsMenu_OpensSlidesSwitchesSoundAndShowsHelpAndAbout()
    {
        Wait(4);
        // Child 0 is the part SetBtnMenuFunc slides: half a second after opening it sits at x 65
        // at full scale, and the second press returns it to x 0 and scale zero.
        Transform menu = Object.FindObjectOfType<MenuFunc>().transform;
        Do("MenuFunc.SetBtnMenuFunc");
        Wait(0.5f);
        Assert.Equal(65f, menu.GetChild(0).localPosition.x, 1);
        Assert.Equal(Vector3.one, menu.GetChild(0).localScale);
        // SetAudioFunc switches the background music, leaving isBGMOpen false here.
        Do("MenuFunc.SetAudioFunc");
        Assert.False(MusicMgr.instance.isBGMOpen);
        Do("MenuFunc.SetHelp");
        Assert.Contains("[HelpPanel] 帮助 | ", Screen());
        Do("HelpPanel.SetBackFunc");
        Assert.DoesNotContain("[HelpPanel]", Screen());
        Do("MenuFunc.SetAbout");
        Assert.Contains("[AboutPanel] 关于 | ", Screen());
        Do("MenuFunc.SetActivity");
        // The activity entry opens no panel, only a toast.
        Assert.Equal("活动暂未开放", Toast());
        Do("MenuFunc.SetBtnMenuFunc");
        Wait(0.5f);
        Assert.Equal(0f, menu.GetChild(0).localPosition.x, 1);
        Assert.Equal(Vector3.zero, menu.GetChild(0).localScale);
    }

    [Fact]
    public void J05_CDK_KnownCodeGivesDiamondsAndCloses()
    {
        Wait(7);
        // Pressing the notice's start closes the licence panel before the menu is used.
        Do("BanHaoPanel.SetStartFunc");
        int diamonds = Count(1);
        Do("MenuFunc.SetBtnMenuFunc");
        Wait(0.5f);
        Do("MenuFunc.SetCDK");
        // "type" fills the CDK input; DIAMOND500 adds 500 of item 1, shows a gain toast and closes
        // the panel.
        Do("type DIAMOND500");
        Do("CDKPanel.SetDoneFunc");
        Assert.Equal(diamonds + 500, Count(1));
        Assert.StartsWith("恭喜获得 ", Toast());
        Assert.DoesNotContain("[CDKPanel]", Screen());
    }

    [Fact]
    public void J05_CDK_EmptyOrUnknownCodeIsRefused()
    {
        Wait(4);
        int diamonds = Count(1);
        Do("MenuFunc.SetBtnMenuFunc");
        Wait(0.5f);
        Do("MenuFunc.SetCDK");
        // An empty input gives the enter-code toast; an unknown code gives the failure toast; in
        // both cases the panel stays open and diamonds are unchanged.
        Do("CDKPanel.SetDoneFunc");
        Assert.Equal("请输入兑换码！", Toast());
        Do("type NOSUCHCODE");
        Do("CDKPanel.SetDoneFunc");
        Assert.Equal("兑换失败！", Toast());
        // the redeem service's answer is a callback, not a button
        Assert.Throws<System.ArgumentException>(() => Do("CDKPanel.SetCDKFunc true {\"status\":1,\"data\":[\"1_901_1\"]}"));
        Assert.Equal(diamonds, Count(1));
        Assert.Contains("[CDKPanel]", Screen());
    }

    [Fact]
    public void J05_CDK_LevelCodeUnlocksLevelsAndEndsGuide()
    {
        Wait(4);
        Do("MenuFunc.SetBtnMenuFunc");
        Wait(0.5f);
        Do("MenuFunc.SetCDK");
        Do("type LEVEL10");
        Do("CDKPanel.SetDoneFunc");
        // LEVEL10 sets item 4's count to 10 and resets the guide index to None.
        Assert.Equal(10, Count(4));
        Assert.Equal(GuideIndex.None, UImgr.instance.guideIndex);
    }

    [Fact]
    public void J06_SevenDayReward_ClaimGivesTheDaysAward()
    {
        Wait(4);
        int coins = Count(2);
        Do("LoginPanelMgr.SetToSevenDayAwardPanel");
        Assert.Contains("[SevenDaysAwardPanel] 七日登录奖励", Screen());
        // First claim: 1000 of item 2, dayIndex saved as 1, the gain panel shown and canGetAward
        // cleared.
        Do("SevenDaysAwardPanel.SetGetAward");
        Assert.Equal(coins + 1000, Count(2));
        Assert.Equal(1, LPlayerUtils.GetInt("dayIndex", 0));
        Assert.Contains("[GainThingPanel]", Screen());
        Assert.False(UImgr.instance.canGetAward);
    }

    [Fact]
    public void J06_SevenDayReward_LastDayHidesTheButton()
    {
        // Saving dayIndex 6 before Boot.Start makes the next claim the seventh: it gives 100 of
        // item 1, saves 7 and hides the home screen's seven-day button.
        LPlayerUtils.Save("dayIndex", 6);
        Boot.Start();
        Wait(4);
        Do("LoginPanelMgr.SetToSevenDayAwardPanel");
        Do("SevenDaysAwardPanel.SetGetAward");
        Assert.Equal(100, Count(1));
        Assert.Equal(7, LPlayerUtils.GetInt("dayIndex", 0));
        Assert.False(LoginPanelMgr.instance.sevenDayBtn.activeSelf);
    }

    [Fact]
    public void J07_Dialogs_YesNoAndConfirmRunTheirCallbackOnce()
    {
        Wait(4);
        int yes = 0, no = 0;
        // Yes runs only its own callback, once, and closes the panel.
        WhetherContinuePanel.SetOpenSelf(() => yes++, () => no++, "是否继续？");
        Assert.Contains("[WhetherContinuePanel] 是否继续？", Screen());
        Do("WhetherContinuePanel.SetBtnYes");
        Assert.DoesNotContain("[WhetherContinuePanel]", Screen());
        Assert.Equal(1, yes);
        Assert.Equal(0, no);

        bool? answer = null;
        int calls = 0;
        BundleInfo bundle = new BundleInfo();
        bundle.tipInfo = "确定购买吗？";
        // The confirm panel's answer arrives as a bool through the bundle's extra parameter;
        // cancel passes false.
        bundle.SetAddParam<System.Action<bool>>(b => { answer = b; calls++; });
        SecondConfirmPanel.SetOpenSelf(bundle);
        Assert.Contains("[SecondConfirmPanel] 确定购买吗？", Screen());
        Do("SecondConfirmPanel.SetCancel");
        Assert.DoesNotContain("[SecondConfirmPanel]", Screen());
        Assert.False(answer);
        // A second SetCancel after the panel has closed doesn't run the callback again: calls
        // stays 1.
        SecondConfirmPanel.instance.SetCancel();
        Assert.Equal(1, calls);
    }

    [Fact]
    public void J07_Dialogs_SpecialUserConfirmsThePriceFirst()
    {
        Wait(4);
        // With isSpecialUser on and a pending buy of 100 of item 1, SetConfirm gives no answer
        // yet; it opens SpecialSecondConfirmPanel, and only its Done passes true and closes both
        // panels.
        UImgr.instance.isSpecialUser = true;
        UImgr.instance.tempBuyItemId = 1;
        UImgr.instance.tempBuyItemCount = 100;
        bool? answer = null;
        BundleInfo bundle = new BundleInfo();
        bundle.tipInfo = "钻石不足，是否购买？";
        bundle.SetAddParam<System.Action<bool>>(b => answer = b);
        SecondConfirmPanel.SetOpenSelf(bundle);
        Do("SecondConfirmPanel.SetConfirm");
        Assert.Null(answer);
        Assert.Contains("[SpecialSecondConfirmPanel] 购买", Screen());
        Do("SpecialSecondConfirmPanel.SetBtnDone");
        Assert.True(answer);
        Assert.DoesNotContain("[SpecialSecondConfirmPanel]", Screen());
        Assert.DoesNotContain("[SecondConfirmPanel]", Screen());
    }
}
