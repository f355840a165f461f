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
        FromHeroSelect(LevelType.Normal, level);
    }

    /// <summary>From hero select into a run: through the equipment screen and the level select (level N, or the newest
    /// with "next" for 0) for a story level, or to the pre-game screen for Endless; then the start.</summary>
    public static void FromHeroSelect(LevelType type, int level = 0)
    {
        Program.Run(type == LevelType.Endless ? "SelectRolePanelMgr.SetToEndlessState" : "SelectRolePanelMgr.SetToStateMode");
        EngineLoop.Step(1);
        Program.Run("OtherUpgradePanel.SetNextState");
        if (type != LevelType.Endless)
        {
            EngineLoop.Step(1);
            if (level > 0)
            {
                Chapter(level);
            }
            Program.Run(level > 0 ? "LevelData@Level" + level + ".SetSlecetLevel" : "SelectLevelPanelMgr.SetNextState");
        }
        Start();
    }

    /// <summary>On the level select, the chapter arrows page to the one that shows level N.</summary>
    public static void Chapter(int level)
    {
        Transform node = GameObject.Find("Chapter" + (level - 1) / 5 + "/Level" + level).transform;
        while (Math.Abs(node.position.x) > 640)
        {
            Program.Run(node.position.x > 0 ? "SelectLevelPanelMgr.SetBtnRight" : "SelectLevelPanelMgr.SetBtnLeft");
            EngineLoop.Step(0.6f);
        }
    }

    /// <summary>A training (tutorial) level, 26 or 27, from the home screen, until the run begins.</summary>
    public static void Training(int level, int hero = -1)
    {
        HeroSelect(level, hero);
        Program.Run("SelectRolePanelMgr.SetToTrainMode");
        EngineLoop.Step(1);
        Program.Run("LevelData@Level" + level + ".SetEnterLevel");
        Begun();
    }

    /// <summary>An endless run from the home screen, until it begins.</summary>
    public static void Endless(int hero = -1)
    {
        // endless shows once more than three levels are open
        HeroSelect(4, hero);
        FromHeroSelect(LevelType.Endless);
    }

    /// <summary>From the start-up to hero select, for a player who opened that many levels (and owns the hero given).</summary>
    public static void HeroSelect(int level, int hero = -1)
    {
        EngineLoop.Step(7);
        // a new player's count is the guide's, not levels opened
        OpenLevels(UImgr.instance.guideIndex == GuideIndex.None ? Math.Max(level, LItemManager.Instance.GetItem(4).Count) : level);
        PastNotice();
        Program.Run("LoginPanelMgr.SetToSelectRolePanel");
        EngineLoop.Step(1);
        ClosePopups();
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

    /// <summary>Past the start-up notice, once its start button shows, and what opens after it, to the home screen's
    /// start button (it slides in 1 s after the home screen shows again).</summary>
    public static void PastNotice()
    {
        Program.Run("BanHaoPanel.SetStartFunc");
        EngineLoop.Step(1.5f);
        ClosePopups();
        EngineLoop.Step(1);
    }

    /// <summary>Backs out of what opens by itself: the start-up notice, the seven-day reward, the gift packs.</summary>
    public static void ClosePopups()
    {
        string[] popups = { "BanHaoPanel", "SevenDaysAwardPanel", "PackagePanel", "GiftPanel", "OneYuanPanel", "PennyPanel" };
        for (int i = 0; i < 10; i++)
        {
            string open = popups.FirstOrDefault(p => Program.Screen().Contains("[" + p + "]"));
            if (open == null) return;
            Program.Run(open + (open == "BanHaoPanel" ? ".SetStartFunc" : ".SetBackFunc"));
            EngineLoop.Step(0.5f);
        }
    }

    static void Start()
    {
        Program.Run("PreGamePanelMgr.SetStartGame");
        Begun();
    }

    /// <summary>Until the run has begun: the HUD shows and the game is on.</summary>
    public static void Begun()
    {
        Until(() => FightUIPanelMgr.instance != null && FightUIPanelMgr.instance.gameObject.activeInHierarchy
            && !GameManager.instance.stateBeforeBeginGame, 10);
    }

    /// <summary>After the result screen (backing out of the gift offer it may bring): on to the chest, open it, and back
    /// from its rewards to the main city.</summary>
    public static void OpenChest()
    {
        Until(() => SuccessPanel.instance.btnContinue.activeSelf, 15);
        ClosePopups();
        Program.Run("SuccessPanel.SetBtnContinue");
        Until(() => TreasureOpenPanel.instance.btnOpenTreasure.activeSelf, 10);
        Program.Run("TreasureOpenPanel.SetOpenTreasure");
        Until(() => Program.Screen().Contains("[GainThingPanel]"), 10);
        EngineLoop.Step(0.5f);
        Program.Run("GainThingPanel.SetBackFunc");
    }

    /// <summary>Plays as a player does until the condition holds: taps attack now and then, jumps a hole that comes
    /// near (unless told not to) and closes the trial-hero offer (fails the test after that many seconds).</summary>
    public static void Fight(Func<bool> done, float seconds, bool jumpHoles = true)
    {
        float nextAttack = 0;
        Until(() =>
        {
            if (done()) return true;
            CloseTrialOffer();
            PlayerControl player = GameManager.instance.Player;
            if (FightUIPanelMgr.instance == null || !FightUIPanelMgr.instance.gameObject.activeInHierarchy) return false;
            // while the attack button is on the screen (the boss's entrance moves it away)
            if (Time.time >= nextAttack && Math.Abs(FightUIPanelMgr.instance.btnAttack.position.x) <= 640)
            {
                nextAttack = Time.time + 0.3f;
                Program.Run("FightUIPanelMgr.SetAttack");
            }
            foreach (Collider c in Roads().SelectMany(r => r.GetComponentsInChildren<Collider>()).Where(c => jumpHoles))
            {
                float ahead = c.transform.position.z - player.transform.position.z;
                if (c.CompareTag(TagKey.DeadZone) && ahead > 1.5f && ahead < 2.5f && player.m_physics.GetIsOnFloor())
                {
                    Program.Run("FightUIPanelMgr.SetJump");
                }
            }
            return done();
        }, seconds);
    }

    /// <summary>Jump, then jump again in the air (again if a hole or the trial offer got in the way).</summary>
    public static void DoubleJump(bool land = true)
    {
        int before = GameManager.instance.GetAchievementNum(AchievementType.DoubleJumpNum);
        for (int i = 0; i < 5 && GameManager.instance.GetAchievementNum(AchievementType.DoubleJumpNum) == before; i++)
        {
            Until(() =>
            {
                CloseTrialOffer();
                return GameManager.instance.Player.m_physics.GetIsOnFloor() && !GameManager.instance.sheildJumpBtn;
            }, 4);
            Program.Run("FightUIPanelMgr.SetJump");
            EngineLoop.Step(0.2f);
            Program.Run("FightUIPanelMgr.SetJump");
        }
        if (land) EngineLoop.Step(0.1f);
    }

    /// <summary>Runs on until the condition holds, closing the trial-hero offer (which pauses the run) as a player does.</summary>
    public static void RunUntil(Func<bool> done, float seconds = 20)
    {
        Until(() => { CloseTrialOffer(); return done(); }, seconds);
    }

    /// <summary>Closes the trial-hero offer that pauses the run, if it shows.</summary>
    public static void CloseTrialOffer()
    {
        if (TrailRolePanel.instance != null && TrailRolePanel.instance.gameObject.activeInHierarchy)
        {
            Program.Run("TrailRolePanel.SetExitSelf");
        }
    }

    /// <summary>The road pieces GroundManager holds now, in order.</summary>
    public static Ground[] Roads()
    {
        var list = (System.Collections.Generic.List<Ground>)typeof(GroundManager).GetField("m_roadList",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GroundManager.instance);
        return list.Where(r => r != null).ToArray();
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
