// The end of a run (J60-J63): the result screen, the revive offer, the treasure chest and the rank, reached from a fight.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
    // From the hero screen into the newest level (or Endless) through the equipment, level select and pre-game screens.
    static GameManager StartRun(LevelType type = LevelType.Normal)
    {
        if (SelectRolePanelMgr.instance == null)
        {
            Play.HeroSelect(type == LevelType.Endless ? 4 : 1);
        }
        Home();
        Play.ClosePopups();
        Play.FromHeroSelect(type);
        return GameManager.instance;
    }

    // The hero screen: from the start screen at boot, or after a fight's loading screen (with no fault on the way).
    static void Home()
    {
        Assert.True(WaitFor(() => Screen().Contains("[LoginPanelMgr] 开始游戏") || (SelectRolePanelMgr.instance != null && SelectRolePanelMgr.instance.gameObject.activeInHierarchy && LoadingPanelMgr.instance == null)));
        Assert.Empty(Exceptions);
        if (Screen().Contains("[LoginPanelMgr]"))
        {
            Do("LoginPanelMgr.SetToSelectRolePanel");
        }
    }

    static bool WaitFor(System.Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++)
        {
            Wait(0.1f);
        }
        return done();
    }

    // Plays on to the finish line of the story level, then waits for the score roll and the rank bar, backing out of
    // the gift offer that comes up on the way; returns the result screen's score.
    static int Win()
    {
        Play.Fight(() => SuccessPanel.instance != null && SuccessPanel.instance.gameObject.activeInHierarchy, 60);
        for (int i = 0; i < 11; i++)
        {
            Wait(1);
            Play.ClosePopups();
        }
        return int.Parse(string.Concat(SuccessPanel.instance.scorePanel.GetComponent<NumberController>().eachBitNums));
    }

    // The chest, and back to hero select.
    static void BackHome()
    {
        Play.OpenChest();
        Home();
    }

    // No rewarded video left today, so the revive offer shows its paid button.
    static void NoVideoToday()
    {
        PlayerPrefs.SetInt("GMGSDK_video_" + System.DateTime.Now.ToString("yyyyMMdd"), 10);
    }

    // Runs on without a tap until the hero's life is gone (in the first level the enemies and the hole on its third
    // road take it; an endless run lasts to the boss); the revive offer comes a second later.
    static void Die(float seconds = 40)
    {
        Play.Until(() => { Play.CloseTrialOffer(); return GameManager.instance.Player.m_flags.m_hp <= 0; }, seconds);
        Wait(1.5f);
    }

    static int Items(int id)
    {
        return LItemManager.Instance.GetItem(id).Count;
    }

    [Fact]
    public void J60_WinLevel_ByReachingTheFinish_ScoreStarsCoinsAndProgress()
    {
        int coins = Items(2);
        StartRun();
        int score = Win();
        Assert.True(GameManager.instance.Player.m_flags.isWin);
        Assert.True(score >= GameManager.instance.GetScore());
        LevelStar standard = LevelStarDataMgr.instance.GetLevelStarStandar(0);
        int stars = score < standard.secondStarStandar ? 1 : score < standard.thirdStarStandar ? 2 : 3;
        Assert.Equal(stars, LevelStarDataMgr.thisLevelStarNum);
        Assert.True(SuccessPanel.instance.stars[stars - 1].activeSelf);
        // the score's pulse swells and comes back to its size
        Assert.Equal(Vector3.one, SuccessPanel.instance.scorePanel.GetComponent<NumberController>().numberPanel.transform.localScale);
        Assert.Equal(stars, LevelStarDataMgr.instance.curLevelStarNum);
        Assert.True(SuccessPanel.instance.btnContinue.activeSelf);
        // the cup on the second road gave ten coins, raised by the mount's coin bonus
        int got = Items(2) - coins;
        Assert.True(got >= 10);
        Assert.Contains("[SuccessPanel] " + got + " |", Screen());
        Assert.Equal(2, Items(4));
        Assert.Equal(1, LPlayerUtils.GetInt("passLevelNum", 0));

        // the level select is built afresh after the run: the first level shows the stars just won
        BackHome();
        Play.ClosePopups();
        Do("SelectRolePanelMgr.SetToStateMode");
        Wait(1);
        Do("OtherUpgradePanel.SetNextState");
        Wait(1);
        Assert.True(System.Array.Find(SelectLevelPanelMgr.instance.GetComponentsInChildren<LevelData>(), n => n.levelId == 1).stars[stars - 1].activeSelf);
        Do("SelectLevelPanelMgr.SetBackFunc");
        Do("OtherUpgradePanel.SetBackFunc");

        // the next run (the newest level, now the second) is settled on its own result screen too; the trial mount
        // met on its way dashes over the finish line, and the dash ends without a fault though the HUD has gone
        coins = Items(2);
        StartRun();
        Assert.Equal(1, UImgr.instance.curLevelId);
        List<string> errors = new List<string>();
        Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
        Win();
        Assert.True(GameManager.instance.Player.m_flags.m_isTrialMount);
        Assert.Empty(errors);
        got = Items(2) - coins;
        Assert.True(got >= 10);
        Assert.Contains("[SuccessPanel] " + got + " |", Screen());
        Assert.True(SuccessPanel.instance.btnContinue.activeSelf);
    }

    [Fact]
    public void J60_Stars_FewerThanTheBestKeepTheBest()
    {
        LevelStarDataMgr.instance.curLevelStarNum = 3;
        StartRun();
        Win();
        Assert.True(LevelStarDataMgr.thisLevelStarNum < 3);
        Assert.False(SuccessPanel.instance.stars[2].activeSelf);
        Assert.Equal(3, LevelStarDataMgr.instance.curLevelStarNum);
    }

    [Fact]
    public void J61_Revive_WithEnoughDiamondsRevives()
    {
        GameManager gm = StartRun();
        LItemManager.Instance.AddItem(1, 50 - Items(1));
        NoVideoToday();
        Die();
        Assert.Contains("[RevivePanel]", Screen());
        Assert.Equal(0f, Time.timeScale);
        Do("RevivePanel.SetBuyRevive");
        Play.Until(() => gm.reviveTimes == 1, 5);
        Assert.True(gm.Player.m_flags.m_isEquipShield);    // a short shield after coming back
        Assert.Equal(gm.Player.m_flags.m_maxHp, gm.Player.m_flags.m_hp);
        Assert.DoesNotContain("[RevivePanel]", Screen());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Items(1));
        Assert.Equal(1, gm.reviveTimes);
        // back from the hole on the road, the hero jumps again
        Play.Until(() => { Play.CloseTrialOffer(); return gm.Player.m_stateMachine.GetCurrentState() == ActionType.Run; }, 3);
        float y = gm.Player.transform.position.y;
        Do("FightUIPanelMgr.SetJump");
        Play.Until(() => { Play.CloseTrialOffer(); return gm.Player.transform.position.y > y + 0.5f; }, 0.5f);
    }

    [Fact]
    public void J61_Revive_NotEnoughDiamondsIsRefused()
    {
        GameManager gm = StartRun();
        LItemManager.Instance.AddItem(1, 49 - Items(1));
        NoVideoToday();
        Die();
        Do("RevivePanel.SetBuyRevive");
        Wait(0.5f);
        Assert.Equal("钻石不足", MessageText());
        Assert.Contains("[RevivePanel]", Screen());
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(49, Items(1));
        Assert.Equal(0, gm.reviveTimes);
    }

    static string MessageText()
    {
        GameObject message = GameObject.Find("MessageController");
        return message == null ? "" : message.GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void J61_Revive_SpecialUserBuysTheShortfall_UnpaidStaysDeadPaidRevives()
    {
        GameManager gm = StartRun();
        UImgr.instance.isSpecialUser = true;
        NoVideoToday();
        Die();
        Do("RevivePanel.SetBuyRevive");
        Do("SpecialSecondConfirmPanel.SetBtnDone");
        Wait(1);
        Assert.Contains("[RevivePanel]", Screen());
        Assert.Equal(0, gm.reviveTimes);
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Wait(0.5f);
        Do("RevivePanel.SetBuyRevive");
        Do("SpecialSecondConfirmPanel.SetBtnDone");
        Wait(3);
        Assert.DoesNotContain("[RevivePanel]", Screen());
        Assert.Equal(1, gm.reviveTimes);
    }

    [Fact]
    public void J61_Revive_VideoRevives()
    {
        GameManager gm = StartRun();
        Die();
        Do("RevivePanel.GetVideoAward");
        Wait(3);
        Assert.DoesNotContain("[RevivePanel]", Screen());
        Assert.Equal(1, gm.reviveTimes);
    }

    [Fact]
    public void J61_GiveUp_LevelGoesHome()
    {
        StartRun();
        Die();
        Do("RevivePanel.SetCancelRevive");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("[RevivePanel]", Screen());
        Home();
        Assert.True(UImgr.isBackFromFight);
        Assert.Equal(0, LPlayerUtils.GetInt("passLevelNum", 0));
    }

    [Fact]
    public void J62_TreasureChest_ItsQualityFollowsTheStars()
    {
        StartRun();
        Win();
        Do("SuccessPanel.SetBtnContinue");
        Wait(1.5f);
        Assert.Contains("[TreasureOpenPanel]", Screen());
        Assert.True(TreasureOpenPanel.instance.treasureModels[LevelStarDataMgr.thisLevelStarNum - 1].activeSelf);
        Assert.True(TreasureOpenPanel.instance.btnOpenTreasure.activeSelf);
        Do("TreasureOpenPanel.SetOpenTreasure");
        Wait(3);
        Assert.True(UImgr.instance.autoBackToMainCity);
        Assert.Equal(LevelStarDataMgr.thisLevelStarNum, GainThingPanel.instance.gainThingItems.Length - System.Array.FindAll(GainThingPanel.instance.gainThingItems, i => !i.gameObject.activeSelf).Length);
        Do("GainThingPanel.SetBackFunc");
        Home();
        Assert.True(UImgr.isBackFromFight);

        // the next run's chest drops anew
        StartRun();
        Win();
        Do("SuccessPanel.SetBtnContinue");
        Assert.True(WaitFor(() => TreasureOpenPanel.instance.btnOpenTreasure.activeSelf));
        Assert.True(TreasureOpenPanel.instance.treasureModels[LevelStarDataMgr.thisLevelStarNum - 1].activeSelf);
    }

    [Fact]
    public void J62_Endless_CompletedChallengesListedBeforeTheChest()
    {
        StartRun(LevelType.Endless);
        // with the tests' fixed seed the first challenge is ten double jumps
        Achievement done = AchievementDataMgr.instance.allAchievements.Find(x => (AchievementType)x.achievementId == AchievementDataMgr.curAchievementId);
        Assert.Equal((int)AchievementType.DoubleJumpNum, done.achievementId);
        for (int i = 0; i < done.count; i++)
        {
            Play.DoubleJump();
        }
        Die(100);
        Do("RevivePanel.SetCancelRevive");
        Wait(11);
        Do("SuccessPanel.SetBtnContinue");
        Wait(0.2f);
        Assert.Contains("[TreasureOpenPanel] " + done.description[0] + done.count + done.description[1], Screen());
        Assert.True(WaitFor(() => TreasureOpenPanel.instance.btnOpenTreasure.activeSelf));
        Assert.True(TreasureOpenPanel.instance.treasureModels[0].activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J63_Rank_ExpAndStageAfterRun_StageUpShownAtHome_ThenTheNextRunRanksUp()
    {
        // a player two ranks before the last, whose next rank is further than one run
        RankDataMgr.instance.curRankLevel = 5;
        StartRun();
        int score = Win();
        Assert.Contains(score + "/2400", Screen());
        Assert.Equal(score, RankDataMgr.instance.curRankExp);
        Assert.Equal(3 - score / 800, RankDataMgr.instance.curRankStage);
        Assert.Equal(RankUpgradType.StageUpgrade, RankDataMgr.instance.rankUpgradeType);
        Play.OpenChest();
        Assert.True(WaitFor(() => { Play.ClosePopups(); return Screen().Contains("[RankUpgradePanel]"); }));
        Wait(1.5f);
        Assert.True(RankUpgradePanel.instance.rankStageUpgradeObj.activeSelf);
        Wait(2);
        Assert.DoesNotContain("[RankUpgradePanel]", Screen());
        Assert.Equal(RankUpgradType.None, RankDataMgr.instance.rankUpgradeType);

        // a second run reaches the next rank: the panel plays again
        StartRun();
        Win();
        Assert.Equal(6, RankDataMgr.instance.curRankLevel);
        Play.OpenChest();
        Assert.True(WaitFor(() => { Play.ClosePopups(); return Screen().Contains("[RankUpgradePanel]"); }));
        Wait(1.5f);
        Assert.True(RankUpgradePanel.instance.rankUpgradeObj.activeSelf);
    }

    [Fact]
    public void J63_Rank_ReachingTheNextRankLevelsUp()
    {
        StartRun();
        Win();
        Assert.Equal(1, RankDataMgr.instance.curRankLevel);
        Assert.Equal(0, RankDataMgr.instance.curRankExp);
        Assert.Equal(RankUpgradType.RankUpgrade, RankDataMgr.instance.rankUpgradeType);
        Play.OpenChest();
        Assert.True(WaitFor(() => { Play.ClosePopups(); return Screen().Contains("[RankUpgradePanel]"); }));
        Wait(1.5f);
        Assert.True(RankUpgradePanel.instance.rankUpgradeObj.activeSelf);
        Wait(2);
        Assert.DoesNotContain("[RankUpgradePanel]", Screen());
        Assert.Equal(1, RankDataMgr.instance.oldRankLevel);
    }

    [Fact]
    public void J63_RankLadder_MarksTheCurrentRank()
    {
        Home();
        RankDataMgr.instance.curRankLevel = 2;
        Do("SelectRolePanelMgr.SetEnterRankInfoPanel");
        Assert.False(RankInfoPanel.instance.arrowTran.gameObject.activeSelf);
        Wait(2.5f);
        Assert.True(RankInfoPanel.instance.arrowTran.gameObject.activeSelf);
        Assert.Equal(RankInfoPanel.instance.arrowPos[2].position, RankInfoPanel.instance.arrowTran.position);
        Do("RankInfoPanel.SetBackFunc");
        Assert.DoesNotContain("[RankInfoPanel]", Screen());
    }
}
