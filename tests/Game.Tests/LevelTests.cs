/*
 * Drives the story level select, the pre-game screen, the tutorial guide and the start of a run by
 * invoking UI handlers by name through Do, letting frames pass with Wait and asserting on panel
 * instances and on the text Screen returns. Most tests wait out start-up, fake progress with
 * OpenLevels, which clears the guide and sets item 4 to the wanted count, then take the three taps
 * of ToLevelSelect. Level nodes are addressed as LevelData@LevelN, and the asserts show curLevelId
 * is zero-based: tapping Level7 yields 6.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Picks the node by levelId among the UI root's children; First throws if none matches, so the
    /// level select must already be built.
    /// </summary>
    static LevelData Node(int levelId)
    {
        return UImgr.instance.GetComponentsInChildren<LevelData>().First(n => n.levelId == levelId);
    }

    // Hero select, the equipment screen, then "next" to the level select, as a player taps through.
    static void ToLevelSelect()
    {
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Do("SelectRolePanelMgr.SetToStateMode");
        // Lets half a second of frames run between the hero select and equipment screen handlers.
        Wait(0.5f);
        Do("OtherUpgradePanel.SetNextState");
    }

    // A player who finished the guide and opened n levels.
    static void OpenLevels(int n)
    {
        UImgr.instance.guideIndex = GuideIndex.None;
        // AddItem gets the difference to the current count, so the count ends at n: with 2 held
        // and n of 7, 5 are added.
        LItemManager.Instance.AddItem(4, n - LItemManager.Instance.GetItem(4).Count);
    }

    [Fact]
    public void J25_LevelSelect_PickLevelOpensPreGame()
    {
        Wait(4);
        OpenLevels(7);
        ToLevelSelect();
        // With seven levels open the chapter view already sits one page left at x -1280;
        // Play.Chapter puts five levels per chapter, so level 7 is in chapter (7-1)/5 = 1.
        Assert.Equal(-1280f, SelectLevelPanelMgr.instance.chapterView.localPosition.x);
        Do("LevelData@Level7.SetSlecetLevel");
        Wait(0.1f);
        // Level7 maps to id 6, since ids start at zero.
        Assert.Equal(6, UImgr.instance.curLevelId);
        Assert.Contains("[PreGamePanelMgr]", Screen());
    }

    [Fact]
    public void J26_PreGame_ShowsTheHeroAndLoadout()
    {
        Wait(4);
        OpenLevels(1);
        ToLevelSelect();
        Do("LevelData@Level1.SetSlecetLevel");
        Wait(0.6f);
        PreGamePanelMgr pre = PreGamePanelMgr.instance;
        int hero = PlayerDataMgr.instance.curPlayerId;
        // The third argument compares to one decimal place, so a panel still a hair off zero after
        // sliding in passes.
        Assert.Equal(0f, pre.selfPanel.localPosition.y, 1);
        // Exactly one hero model is active, and it is the one at the current hero's index.
        Assert.True(pre.playerModels[hero].activeSelf);
        Assert.Equal(1, pre.playerModels.Count(m => m.activeSelf));
        Assert.True(pre.noMountPoint.activeSelf);
        Assert.True(pre.btnOneKeyFullLevel.activeSelf);
        Assert.NotEqual("", pre.oneKeyPriceText.text);
    }

    [Fact]
    public void J27_StartRun_LoadsTheFightAndOpensTheHud()
    {
        Wait(4);
        OpenLevels(3);
        ToLevelSelect();
        Do("LevelData@Level3.SetSlecetLevel");
        Do("PreGamePanelMgr.SetStartGame");
        // isInFighting is set at once by the start handler, before the five-second wait that lets
        // the fight scene load.
        Assert.True(UImgr.isInFighting);
        Wait(5);
        Assert.Equal("test", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(FightUIPanelMgr.instance.gameObject.activeSelf);
        Assert.Contains("[FightUIPanelMgr]", Screen());
    }

    [Fact]
    public void J25_LevelSelect_NodesShowStarsAndLocks()
    {
        Wait(4);
        OpenLevels(2);
        // levelStar_0 holds the stars of the first level, zero-based like curLevelId, so Node(1)
        // should show two stars.
        LPlayerUtils.Save("levelStar_0", 2);
        ToLevelSelect();
        Wait(0.1f);
        // With two levels open, level 1 is passed, 2 is current and 3 is locked; level 5 is
        // checked as a boss node.
        LevelData passed = Node(1), current = Node(2), locked = Node(3), boss = Node(5);
        Assert.Equal(2, passed.stars.Count(s => s.activeSelf));
        // levelShow is indexed by node state as these asserts expect: 0 passed, 1 current, 2
        // locked, 4 boss.
        Assert.True(passed.levelShow[0].activeSelf);
        Assert.True(current.levelShow[1].activeSelf);
        Assert.True(locked.levelShow[2].activeSelf);
        Assert.True(boss.levelShow[4].activeSelf);
        // On the first chapter page there is no left arrow.
        Assert.False(SelectLevelPanelMgr.instance.btnLeft.activeSelf);
        Do("LevelData@Level3.SetSlecetLevel");
        // A locked node shows the lock message and the pre-game panel stays closed.
        Assert.Equal("请先通过前面的关卡！", UImgr.instance.GetComponentInChildren<MessageController>().messageText.text);
        Assert.DoesNotContain("[PreGamePanelMgr]", Screen());
        // Back from the level select lands on the equipment screen.
        Do("SelectLevelPanelMgr.SetBackFunc");
        Assert.Contains("[OtherUpgradePanel]", Screen());
    }

    [Fact]
    public void J25_LevelSelect_ArrowsMoveOnePageAtATime()
    {
        Wait(4);
        OpenLevels(1);
        ToLevelSelect();
        Do("SelectLevelPanelMgr.SetBtnRight");
        Do("SelectLevelPanelMgr.SetBtnRight");
        Wait(0.6f);
        // Two quick right taps end one page over, at -1280; the 0.6 s wait lets the slide finish
        // before the position is read.
        Assert.Equal(-1280f, SelectLevelPanelMgr.instance.chapterView.localPosition.x, 1);
        Assert.True(SelectLevelPanelMgr.instance.btnLeft.activeSelf);
        Do("SelectLevelPanelMgr.SetBtnLeft");
        Wait(0.6f);
        Assert.Equal(0f, SelectLevelPanelMgr.instance.chapterView.localPosition.x, 1);
    }

    [Fact]
    public void J25_Next_PlaysTheNewestLevelCappedAt25()
    {
        Wait(4);
        // Thirty opened levels exceed the 25 story levels, so next is clamped to the last one, id
        // 24, a boss level.
        OpenLevels(30);
        ToLevelSelect();
        Do("SelectLevelPanelMgr.SetNextState");
        Assert.Equal(24, UImgr.instance.curLevelId);
        Assert.Equal(LevelType.Boss, UImgr.instance.currentLevelType);
        Assert.Equal(BossType.GayBoss, BossDataMgr.instance.currentBossType);
        Assert.Contains("[PreGamePanelMgr]", Screen());
    }

    [Fact]
    public void J25_Guide_ANewPlayerWinsBothTutorialsInTurnThenStoryLevelOneOpens()
    {
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        // Keeps the text after the nine-character "Message: " prefix, so in-game messages and
        // guide talks can be checked later.
        Application.logMessageReceived += (text, stack, type) => { if (text.StartsWith("Message: ")) lines.Add(text.Substring(9)); };
        Wait(7);
        Play.PastNotice();
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Assert.Throws<System.ArgumentException>(() => Do("SelectRolePanelMgr.SetToStateMode"));    // training only
        Do("SelectRolePanelMgr.SetToTrainMode");
        // Backing out of training returns to hero select, checked before entering training again.
        Do("TrainSelectLevelPanel.SetBackFunc");
        Assert.Contains("[SelectRolePanelMgr]", Screen());
        Do("SelectRolePanelMgr.SetToTrainMode");
        Wait(0.1f);
        Do("LevelData@Level27.SetEnterLevel");
        // Level 27, the second tutorial, is refused with the lock message until the first is won.
        Assert.Equal("请先通过前面的关卡！", lines.Last());
        Do("LevelData@Level26.SetEnterLevel");
        // Level26 maps to id 25, and that tutorial runs without a boss.
        Assert.Equal(25, UImgr.instance.curLevelId);
        Assert.Equal(BossType.None, BossDataMgr.instance.currentBossType);
        Play.Begun();
        // Play.Fight attacks and jumps holes until the success panel is active, failing the test
        // after 60 s.
        Play.Fight(() => SuccessPanel.instance != null && SuccessPanel.instance.gameObject.activeInHierarchy, 60);
        // Each guideTalks entry is "|"-separated; the first segment of entry 0 must have appeared
        // as a message.
        Assert.Contains(GuideMgr.Instance.guideTalks[0].Split('|')[0], lines);
        Assert.Equal(GuideIndex.SecondStep, UImgr.instance.guideIndex);
        Play.OpenChest();

        // back at hero select, the second tutorial is open now and shows its own lines
        Play.Until(() => Screen().Contains("[SelectRolePanelMgr]") && LoadingPanelMgr.instance == null, 10);
        Play.ClosePopups();
        Do("SelectRolePanelMgr.SetToTrainMode");
        Wait(0.1f);
        Do("LevelData@Level27.SetEnterLevel");
        // Once the first tutorial is won, Level27 opens and maps to id 26.
        Assert.Equal(26, UImgr.instance.curLevelId);
        Play.Begun();
        // the skill button waits off the screen until the tutorial shows it
        Assert.Throws<System.ArgumentException>(() => Do("FightUIPanelMgr.SetCastSkill"));
        Play.Fight(() => SuccessPanel.instance != null && SuccessPanel.instance.gameObject.activeInHierarchy, 60);
        Assert.Contains(GuideMgr.Instance.guideTalks[1].Split('|')[0], lines);
        // After the second tutorial the guide ends and item 4 holds 1, which OpenLevels would
        // treat as one opened level.
        Assert.Equal(GuideIndex.None, UImgr.instance.guideIndex);
        Assert.Equal(1, LItemManager.Instance.GetItem(4).Count);
        Play.OpenChest();

        // story mode now, and its first level
        Play.Until(() => Screen().Contains("[SelectRolePanelMgr]") && LoadingPanelMgr.instance == null, 10);
        Play.ClosePopups();
        Do("SelectRolePanelMgr.SetToStateMode");
        Wait(0.5f);
        Do("OtherUpgradePanel.SetNextState");
        Wait(0.5f);
        Do("LevelData@Level1.SetSlecetLevel");
        Do("PreGamePanelMgr.SetStartGame");
        Play.Begun();
        // Story Level1 starts as id 0.
        Assert.Equal(0, UImgr.instance.curLevelId);
        // Exceptions must stay empty across the whole journey.
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void J27_StartGame_DifficultyByLevelAndEndless()
    {
        Wait(4);
        OpenLevels(9);
        ToLevelSelect();
        Do("LevelData@Level9.SetSlecetLevel");
        Do("PreGamePanelMgr.SetStartGame");
        // Story level 9 sets obstacle difficulty 1.5.
        Assert.Equal(1.5f, UImgr.instance.obtacleDifficulty);
        Wait(4);
        QuitFight();
        Do("SelectRolePanelMgr.SetToEndlessState");
        Wait(0.5f);
        // For endless, next on the equipment screen goes straight to the pre-game screen, skipping
        // the level select, as Play.FromHeroSelect also does.
        Do("OtherUpgradePanel.SetNextState");
        Do("PreGamePanelMgr.SetStartGame");
        // An endless run uses curLevelId -1 and difficulty 1, and is flagged as the first endless
        // entry.
        Assert.Equal(-1, UImgr.instance.curLevelId);
        Assert.Equal(1f, UImgr.instance.obtacleDifficulty);
        Assert.True(UImgr.instance.isFirstEnterEndlessMode);
        // the second run has a HUD of its own, whose start begins the run: the score moves
        Wait(4);
        // Scores sampled one second apart must rise, and the HUD text must match the current
        // score.
        int score = GameManager.instance.GetScore();
        Wait(1);
        Assert.True(GameManager.instance.GetScore() > score);
        Assert.Equal(GameManager.instance.GetScore().ToString(), FightUIPanelMgr.instance.gameScore.text);
        Assert.Empty(Exceptions);
    }
}
