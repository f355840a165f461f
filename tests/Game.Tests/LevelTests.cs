using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static LevelData Node(int levelId)
    {
        return UImgr.instance.GetComponentsInChildren<LevelData>().First(n => n.levelId == levelId);
    }

    // A player who finished the guide and opened n levels.
    static void OpenLevels(int n)
    {
        UImgr.instance.guideIndex = GuideIndex.None;
        LItemManager.Instance.AddItem(4, n - LItemManager.Instance.GetItem(4).Count);
    }

    [Fact]
    public void J25_LevelSelect_PickLevelOpensPreGame()
    {
        Wait(3);
        OpenLevels(7);
        Do("SelectLevelPanelMgr.SetOpenSelf");
        Assert.Equal(-1280f, SelectLevelPanelMgr.instance.chapterView.localPosition.x);
        Node(7).SetSlecetLevel();
        Wait(0.1f);
        Assert.Equal(6, UImgr.instance.curLevelId);
        Assert.Contains("[PreGamePanelMgr]", Screen());
    }

    [Fact]
    public void J26_PreGame_ShowsTheHeroAndLoadout()
    {
        Wait(3);
        OpenLevels(1);
        Do("SelectLevelPanelMgr.SetOpenSelf");
        Node(1).SetSlecetLevel();
        Wait(0.6f);
        PreGamePanelMgr pre = PreGamePanelMgr.instance;
        int hero = PlayerDataMgr.instance.curPlayerId;
        Assert.Equal(0f, pre.selfPanel.localPosition.y, 1);
        Assert.True(pre.playerModels[hero].activeSelf);
        Assert.Equal(1, pre.playerModels.Count(m => m.activeSelf));
        Assert.True(pre.noMountPoint.activeSelf);
        Assert.True(pre.btnOneKeyFullLevel.activeSelf);
        Assert.NotEqual("", pre.oneKeyPriceText.text);
    }

    [Fact]
    public void J27_StartRun_LoadsTheFightAndOpensTheHud()
    {
        Wait(3);
        OpenLevels(3);
        Do("SelectLevelPanelMgr.SetOpenSelf");
        Node(3).SetSlecetLevel();
        Do("PreGamePanelMgr.SetStartGame");
        Assert.True(UImgr.isInFighting);
        Wait(5);
        Assert.Equal("test", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(FightUIPanelMgr.instance.gameObject.activeSelf);
        Assert.Contains("[FightUIPanelMgr]", Screen());
    }

    [Fact]
    public void J25_LevelSelect_NodesShowStarsAndLocks()
    {
        Wait(3);
        OpenLevels(2);
        LPlayerUtils.Save("levelStar_0", 2);
        Do("SelectLevelPanelMgr.SetOpenSelf");
        Wait(0.1f);
        LevelData passed = Node(1), current = Node(2), locked = Node(3), boss = Node(5);
        Assert.Equal(2, passed.stars.Count(s => s.activeSelf));
        Assert.True(passed.levelShow[0].activeSelf);
        Assert.True(current.levelShow[1].activeSelf);
        Assert.True(locked.levelShow[2].activeSelf);
        Assert.True(boss.levelShow[4].activeSelf);
        Assert.False(SelectLevelPanelMgr.instance.btnLeft.activeSelf);
        locked.SetSlecetLevel();
        Assert.Equal("请先通过前面的关卡！", UImgr.instance.GetComponentInChildren<MessageController>().messageText.text);
        Assert.DoesNotContain("[PreGamePanelMgr]", Screen());
    }

    [Fact]
    public void J25_LevelSelect_ArrowsMoveOnePageAtATime()
    {
        Wait(3);
        OpenLevels(1);
        Do("SelectLevelPanelMgr.SetOpenSelf");
        Do("SelectLevelPanelMgr.SetBtnRight");
        Do("SelectLevelPanelMgr.SetBtnRight");
        Wait(0.6f);
        Assert.Equal(-1280f, SelectLevelPanelMgr.instance.chapterView.localPosition.x, 1);
        Assert.True(SelectLevelPanelMgr.instance.btnLeft.activeSelf);
        Do("SelectLevelPanelMgr.SetSlideRight");
        Wait(0.6f);
        Assert.Equal(0f, SelectLevelPanelMgr.instance.chapterView.localPosition.x, 1);
    }

    [Fact]
    public void J25_Next_PlaysTheNewestLevelCappedAt25()
    {
        Wait(3);
        OpenLevels(30);
        Do("SelectLevelPanelMgr.SetOpenSelf");
        Do("SelectLevelPanelMgr.SetNextState");
        Assert.Equal(24, UImgr.instance.curLevelId);
        Assert.Equal(LevelType.Boss, UImgr.instance.currentLevelType);
        Assert.Equal(BossType.GayBoss, BossDataMgr.instance.currentBossType);
        Assert.Contains("[PreGamePanelMgr]", Screen());
    }

    [Fact]
    public void J25_Training_LockedDuringTheGuideThenStartsTheRun()
    {
        Wait(3);
        Do("TrainSelectLevelPanel.SetOpenSelf");
        Wait(0.1f);
        Node(27).SetEnterLevel();
        Assert.Equal("请先通过前面的关卡！", UImgr.instance.GetComponentInChildren<MessageController>().messageText.text);
        Node(26).SetEnterLevel();
        Assert.Equal(25, UImgr.instance.curLevelId);
        Assert.Equal(BossType.None, BossDataMgr.instance.currentBossType);
        Wait(4);
        Assert.Equal("test", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(FightUIPanelMgr.instance.gameObject.activeSelf);
    }

    [Fact]
    public void J27_StartGame_DifficultyByLevelAndEndless()
    {
        Wait(3);
        OpenLevels(9);
        Do("SelectLevelPanelMgr.SetOpenSelf");
        Node(9).SetSlecetLevel();
        Do("PreGamePanelMgr.SetStartGame");
        Assert.Equal(1.5f, UImgr.instance.obtacleDifficulty);
        Wait(4);
        UImgr.instance.SetBackToMainCity(null);
        Wait(4);
        UImgr.instance.currentLevelType = LevelType.Endless;
        Do("PreGamePanelMgr.SetOpenSelf");
        Do("PreGamePanelMgr.SetStartGame");
        Assert.Equal(-1, UImgr.instance.curLevelId);
        Assert.Equal(1f, UImgr.instance.obtacleDifficulty);
        Assert.True(UImgr.instance.isFirstEnterEndlessMode);
    }
}
