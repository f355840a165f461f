// Into a run the way a player gets there: from the home screen through hero select (and, for story and endless, the
// equipment screen) to the level select, the training levels or the pre-game screen, then the start; and waiting for
// what the run brings.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public static class Play
{
    /// <summary>A player who finished the guide and opened that many levels.</summary>
    public static void OpenLevels(int count)
    {
        UImgr.instance.guideIndex = GuideIndex.None;
        LItemManager.Instance.AddItem(4, count - LItemManager.Instance.GetItem(4).Count);
    }

    /// <summary>Story level N (1-based) from the home screen, until the run begins; with a hero given, the player owns
    /// it and picks it in hero select.</summary>
    public static void StoryLevel(int level, int hero = -1)
    {
        HeroSelect(level, hero);
        Program.Run("SelectRolePanelMgr.SetToStateMode");
        EngineLoop.Step(1);
        Program.Run("OtherUpgradePanel.SetNextState");
        EngineLoop.Step(1);
        SelectLevelPanelMgr.instance.GetComponentsInChildren<LevelData>().First(n => n.levelId == level).SetSlecetLevel();
        Start();
    }

    /// <summary>A training (tutorial) level, 26 or 27, from the home screen, until the run begins.</summary>
    public static void Training(int level, int hero = -1)
    {
        HeroSelect(level, hero);
        Program.Run("SelectRolePanelMgr.SetToTrainMode");
        EngineLoop.Step(1);
        TrainSelectLevelPanel.instance.GetComponentsInChildren<LevelData>().First(n => n.levelId == level).SetEnterLevel();
        Begun();
    }

    /// <summary>An endless run from the home screen, until it begins.</summary>
    public static void Endless(int hero = -1)
    {
        HeroSelect(0, hero);
        Program.Run("SelectRolePanelMgr.SetToEndlessState");
        EngineLoop.Step(1);
        Program.Run("OtherUpgradePanel.SetNextState");
        Start();
    }

    static void HeroSelect(int level, int hero)
    {
        EngineLoop.Step(7);
        OpenLevels(Math.Max(level, LItemManager.Instance.GetItem(4).Count));
        Program.Run("BanHaoPanel.SetStartFunc");
        Program.Run("LoginPanelMgr.SetToSelectRolePanel");
        EngineLoop.Step(1);
        if (hero >= 0)
        {
            LItemManager.Instance.AddItem(1001 + hero, 1);
            while (PlayerDataMgr.instance.curPlayerId != hero)
            {
                Program.Run("SelectRolePanelMgr.SetRightBtn");
            }
            EngineLoop.Step(1);
        }
    }

    static void Start()
    {
        Program.Run("PreGamePanelMgr.SetStartGame");
        Begun();
    }

    static void Begun()
    {
        Until(() => FightUIPanelMgr.instance != null && FightUIPanelMgr.instance.gameObject.activeInHierarchy
            && !GameManager.instance.stateBeforeBeginGame, 10);
    }

    /// <summary>Runs frames until the condition holds (fails the test after that many seconds); a tutorial dialog that
    /// shows meanwhile is tapped on.</summary>
    public static void Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += EngineLoop.FrameTime)
        {
            EngineLoop.Frame();
            if (!done())
            {
                PastGuide();
            }
        }
        Assert.True(done(), "not reached in " + seconds + " s\n" + Program.Screen());
    }

    /// <summary>Runs that many seconds of frames (at least one), tapping on through a tutorial dialog as it shows.</summary>
    public static void Frames(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds / EngineLoop.FrameTime)); i > 0; i--)
        {
            EngineLoop.Frame();
            PastGuide();
        }
    }

    /// <summary>A tutorial dialog (GuideMgr) pauses the run until the player taps through its lines.</summary>
    public static void PastGuide()
    {
        GuideMgr guide = UnityEngine.Object.FindObjectOfType<GuideMgr>();
        while (guide != null && guide._disControl)
        {
            Program.Run("GuideMgr.SetNextTalk");
        }
    }
}
