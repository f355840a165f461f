using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    static FightUIPanelMgr Hud { get { return FightUIPanelMgr.instance; } }

    // From the level select (or the pre-game screen for Endless) into a run, as a player gets there.
    static void StartRun(int level, LevelType type = LevelType.Normal)
    {
        Wait(3);
        UImgr.instance.guideIndex = GuideIndex.None;
        LItemManager.Instance.AddItem(4, level - LItemManager.Instance.GetItem(4).Count);
        if (type == LevelType.Endless)
        {
            UImgr.instance.currentLevelType = LevelType.Endless;
            Do("PreGamePanelMgr.SetOpenSelf");
        }
        else
        {
            Do("SelectLevelPanelMgr.SetOpenSelf");
            SelectLevelPanelMgr.instance.GetComponentsInChildren<LevelData>().First(n => n.levelId == level).SetSlecetLevel();
        }
        Do("PreGamePanelMgr.SetStartGame");
        Wait(3);
        Assert.True(Hud.gameObject.activeSelf);
    }

    [Fact]
    public void J28_HudSetUp_StarScoresAndFullHp()
    {
        StartRun(2);
        var star = LevelStarDataMgr.instance.GetLevelStarStandar(1);
        Assert.Equal(star.firstStarStandar.ToString(), Hud.scoreOfEachStar[0].text);
        Assert.Equal(star.thirdStarStandar.ToString(), Hud.scoreOfEachStar[2].text);
        Assert.False(Hud.theHighestScorePanel.activeSelf);
        int maxHp = (int)GameManager.instance.Player.m_flags.m_maxHp;
        Assert.Contains("[RoleInfoPanelMgr] " + maxHp + "/" + maxHp, Screen());
    }

    [Fact]
    public void J29_ScoreCoinsAndDashBonus()
    {
        StartRun(1);
        int before = GameManager.instance.GetScore();
        GameManager.instance.AddScore(50);
        Assert.Equal((before + 50).ToString(), Hud.gameScore.text);
        Assert.Contains(Hud.GetComponentsInChildren<AddScorePanel>(), p => p.addScoreText.text == "50");
        GameManager.instance.AddCoin(3);
        Assert.Equal("3", Hud.gotCoinText.text);
        Assert.Equal(3, UImgr.instance.gotCoinThinsLevel);
        Hud.SetBeginOverWall();
        Wait(1);
        before = GameManager.instance.GetScore();
        Hud.SetEndOverWall();
        Assert.InRange(GameManager.instance.GetScore() - before, 104, 106);
        Wait(1.1f);
        Assert.False(Hud.overWallPanel.activeSelf);
    }

    [Fact]
    public void J30_KillCombo_CountsRealKillsAndAHurtEndsIt()
    {
        Play.StoryLevel(2);
        NormalEnemyController enemy = EnemyTests.Ahead<NormalEnemyController>(EnemyTests.Plain);
        // Tapped early enough that the attack ends before the green box behind the enemy.
        EnemyTests.KillScore(enemy, 7);
        LastKillPanel combo = Hud.lastKillPanel.GetComponent<LastKillPanel>();
        Assert.True(Hud.lastKillPanel.activeSelf);
        Assert.Equal(1, combo.skillNum);
        float hp = GameManager.instance.Player.m_flags.m_hp;
        EnemyTests.RunUntil(() => GameManager.instance.Player.m_flags.m_hp < hp);
        Wait(0.6f);
        Assert.False(Hud.lastKillPanel.activeSelf);
    }

    [Fact]
    public void J31_MountEnergyAndHpBars()
    {
        StartRun(1);
        Hud.SetRefreshMountEnergy(30, 60);
        Assert.Equal("50%", Hud.mountEnergyPercent.text);
        Assert.Equal(100f, Hud.mountEnergySchdule.sizeDelta.x, 1);
        Hud.SetRefreshMountHp(20, 80);
        Assert.Equal("20", Hud.mountHpText.text);
        Assert.Equal(50f, Hud.mountHpSchdule.sizeDelta.x, 1);
        Assert.False(Hud.mountEnergyPanel.activeSelf);
        Hud.SetTrialMountHp(0);
        Assert.Equal("试用中", Hud.mountHpText.text);
    }

    [Fact]
    public void J32_Pause_ResumeThenQuitToMainCity()
    {
        StartRun(1);
        Do("FightUIPanelMgr.SetToWhetherContinuePanel");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("[TipPanel]", Screen());
        Wait(0.3f);
        Do("TipPanel.SetBtnNo");
        Assert.Equal(1f, Time.timeScale);
        Wait(0.5f);
        Do("FightUIPanelMgr.SetToWhetherContinuePanel");
        Wait(0.3f);
        Do("TipPanel.SetBtnYes");
        Wait(0.3f);
        Do("SecondTipPanel.SetConfirmFunc");
        Wait(4);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Contains("[SelectRolePanelMgr]", Screen());
        Assert.DoesNotContain("[FightUIPanelMgr]", Screen());
    }

    [Fact]
    public void J32_PauseSettings_SwapJumpAndAttackAndSaveIt()
    {
        StartRun(1);
        Vector3 jump = Hud.btnJump.localPosition;
        Do("FightUIPanelMgr.SetToWhetherContinuePanel");
        Do("TipPanel.SetRightBtnExchange");
        Assert.Equal(jump, Hud.btnAttack.localPosition);
        Assert.Equal(1, LPlayerUtils.GetInt("operationDefaultDirect", 0));
        Assert.True(TipPanel.instance.selectedDirect[1].activeSelf);
    }

    [Fact]
    public void J33_ChangeHero_OpensTheVipPackAndPauses()
    {
        StartRun(1);
        Do("FightUIPanelMgr.SetBtnChangeRoleFunc");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UImgr.instance.isOpenPackagePanelInFighting);
        Assert.Contains("[PackagePanel]", Screen());
    }

    [Fact]
    public void J33_PackButton_OpensOnePackOnce()
    {
        StartRun(1);
        int panels = UImgr.instance.curOpenedPanels.Count;
        Do("FightUIPanelMgr.SetEnterPackagePanle");
        Assert.Equal(panels + 1, UImgr.instance.curOpenedPanels.Count);
    }

    [Fact]
    public void J34_CastSkill_CutInThenTheSkillFliesAheadKillsAndHides()
    {
        Play.StoryLevel(2);
        EnemyTests.RunUntil(() => GameManager.instance.Player.transform.position.z > 10);
        NormalEnemyController enemy = EnemyTests.Ahead<NormalEnemyController>(EnemyTests.Plain);
        Do("FightUIPanelMgr.SetCastSkill");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(PlayerSkillCDController.instance.canCastSkill);
        Assert.True(Hud.playerSkillImgShowPanel.activeSelf);
        PlayerSkill1 skill = Object.FindObjectOfType<PlayerSkill1>();
        Assert.Same(Camera.main.transform, skill.transform.parent);
        Assert.True(skill.skillEffect.activeSelf);
        Wait(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Hud.playerSkillImgShowPanel.activeSelf);
        Assert.True(PlayerSkillCDController.instance.cdText.gameObject.activeSelf);
        Play.Until(() => !enemy.gameObject.activeSelf, 2);
        Assert.True(skill.transform.position.z > GameManager.instance.Player.transform.position.z + 10);
        Play.Until(() => !skill.gameObject.activeSelf, PlayerDataMgr.instance.GetSkillLastTime(0));
        Wait(4);
        Assert.True(PlayerSkillCDController.instance.canCastSkill);
    }

    [Fact]
    public void J34_CastSkill_RefusedInABossLevel()
    {
        StartRun(5);
        Do("FightUIPanelMgr.SetCastSkill");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PlayerSkillCDController.instance.canCastSkill);
        Assert.Equal("此模式下不能释放该技能", UImgr.instance.GetComponentInChildren<MessageController>().messageText.text);
    }

    [Fact]
    public void J34_FullLevelWeapon_CutsEveryCooldown()
    {
        Wait(1);
        LItemManager.Instance.UpgradeItemTo(WeaponDataMgr.instance.GetCurWeaponData().itemId, WeaponDataMgr.maxGrade);
        StartRun(1);
        for (int i = 0; i < 2; i++)
        {
            Do("FightUIPanelMgr.SetCastSkill");
            Wait(6);
            Assert.True(PlayerSkillCDController.instance.canCastSkill);
        }
    }

    [Fact]
    public void J35_HurtFlash_WhenAnEnemyTouchesThePlayer()
    {
        Play.StoryLevel(2);
        float hp = GameManager.instance.Player.m_flags.m_hp;
        EnemyTests.RunUntil(() => GameManager.instance.Player.m_flags.m_hp < hp);
        Assert.True(Hud.playerHurtImg.gameObject.activeSelf);
        Wait(1.1f);
        Assert.False(Hud.playerHurtImg.gameObject.activeSelf);
    }

    [Fact]
    public void J36_BossIntroductionAtTheBirth_HpBarFromTheTransform()
    {
        BaseBossController boss = EnemyTests.MeetBoss(5);
        Assert.True(Hud.bossIntroductionPanel.activeSelf);
        Wait(0.5f);
        Assert.Equal(0f, Hud.bossIntroductionPanel.transform.localPosition.x, 1);
        Wait(2);
        Assert.False(Hud.bossIntroductionPanel.activeSelf);
        Assert.False(Hud.bossHpPanel.activeSelf);

        Play.Until(() => boss.bossState == StoneBossState.Move, 15);
        EnemyTests.Shoot(boss, EnemyTests.ShotsFor(boss));
        Play.Until(() => Hud.bossHpPanel.activeSelf, 3);
        float max = BossDataMgr.instance.GetBossMaxHp();
        Assert.Contains(max + "/" + max + " | 冰霜机甲", Screen());
        GayRobotController robot = GameManager.instance.currentBoss.GetComponent<GayRobotController>();
        Play.Until(() => robot.isActive, 3);
        EnemyTests.Shoot(robot, 1);
        float hp = max - PlayerDataMgr.instance.GetPlayerDamage(0);
        Assert.Contains(hp + "/" + max, Screen());
        Assert.Equal(hp / max, BossHpController.instance.bossHpSchdule.fillAmount, 3);
    }

    [Fact]
    public void J37_EndlessChallenge_CompletesAndDrawsTheNext()
    {
        StartRun(1, LevelType.Endless);
        Assert.True(Hud.achievementPanel.activeSelf);
        Assert.True(Hud.theHighestScorePanel.activeSelf);
        AchievementType first = AchievementDataMgr.curAchievementId;
        string text = Hud.achievementDiscription.text;
        Assert.NotEqual(AchievementType.None, first);
        Achievement achi = AchievementDataMgr.instance.allAchievements.First(a => (AchievementType)a.achievementId == first);
        GameManager.instance.AddAchievemetnNum(first, achi.count);
        Assert.Single(AchievementDataMgr.instance.completeAchievements);
        Wait(3);
        Assert.NotEqual(first, AchievementDataMgr.curAchievementId);
        Assert.NotEqual(text, Hud.achievementDiscription.text);
    }

    [Fact]
    public void J37_ChallengeBar_GrowsOneStepAFrame()
    {
        StartRun(1, LevelType.Endless);
        AchievementType first = AchievementDataMgr.curAchievementId;
        Achievement achi = AchievementDataMgr.instance.allAchievements.First(a => (AchievementType)a.achievementId == first);
        GameManager.instance.AddAchievemetnNum(first, achi.count - 1);
        Wait(EngineLoop.FrameTime);
        float before = Hud.achievementSchdule.rect.width;
        Wait(EngineLoop.FrameTime);
        float full = Hud.originAchiSchduleWidth;
        float step = achi.count >= 100 ? full / 100 * 10 * EngineLoop.FrameTime : full / achi.count * 5 * EngineLoop.FrameTime;
        Assert.Equal(step, Hud.achievementSchdule.rect.width - before, 3);
    }
}
