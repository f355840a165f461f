/*
 * Checks the in-run HUD against what a run does: star scores and HP at setup, score, coins and
 * dash bonus, the kill combo, mount energy and mount HP, pause and its settings, the change-hero
 * pack, the skill button and its cooldown, the hurt flash, the boss introduction and HP bar, and
 * endless challenges. A run is entered either by StartRun, which walks from the start screen
 * through hero select into a level, or by Play's shortcuts. EnemyTests' helpers are reused to find
 * enemies ahead and to attack or shoot them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    static FightUIPanelMgr Hud { get { return FightUIPanelMgr.instance; } }

    // From the home screen into a run, as a player gets there.
    static void StartRun(int level, LevelType type = LevelType.Normal)
    {
        // Levels are opened after the start screen's wait and the notice is passed, so hero select
        // offers the mode that Run then picks.
        Wait(7);
        Play.OpenLevels(level);
        Play.PastNotice();
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Run(level, type);
    }

    static void Run(int level, LevelType type = LevelType.Normal)
    {
        // FromHeroSelect carries on from hero select into the level of that type; the active HUD
        // confirms that the run has begun.
        Play.FromHeroSelect(type, level);
        Assert.True(Hud.gameObject.activeSelf);
    }

    [Fact]
    public void J28_HudSetUp_StarScoresAndFullHp()
    {
        StartRun(3);
        // QuitFight returns to hero select, so the second run starts from there without the start
        // screen.
        QuitFight();
        Run(2);    // the second run sets up a HUD of its own
        Assert.Empty(Exceptions);
        // The HUD of level 2 is compared with GetLevelStarStandar(1): the first and third star
        // scores are shown as their plain numbers.
        var star = LevelStarDataMgr.instance.GetLevelStarStandar(1);
        Assert.Equal(star.firstStarStandar.ToString(), Hud.scoreOfEachStar[0].text);
        Assert.Equal(star.thirdStarStandar.ToString(), Hud.scoreOfEachStar[2].text);
        // Story runs hide the highest-score panel; endless runs show it (J37).
        Assert.False(Hud.theHighestScorePanel.activeSelf);
        int maxHp = (int)GameManager.instance.Player.m_flags.m_maxHp;
        // At the start HP reads full, printed as max/max with the max cast to int.
        Assert.Contains("[RoleInfoPanelMgr] " + maxHp + "/" + maxHp, Screen());
    }

    [Fact]
    public void J29_ScoreCoinsAndDashBonus_FromTheRoadsPickups()
    {
        Play.StoryLevel(4);
        // Fights for up to 30 s until the player is in the dash state, in which the wall panel
        // shows.
        Play.Fight(() => GameManager.instance.Player.m_flags.isDragonAcceState, 30);
        Wait(0.1f);
        Assert.True(Hud.overWallPanel.activeSelf);
        int before = GameManager.instance.GetScore();
        // The score is taken before the dash ends, so the difference also holds points gained
        // meanwhile; hence at least the bonus, not equal to it.
        Play.Fight(() => !GameManager.instance.Player.m_flags.isDragonAcceState, 9);
        Wait(0.1f);
        // the dash ends with its bonus added to the score and shown at the player
        int bonus = int.Parse(Hud.GetComponentsInChildren<AddScorePanel>().Last().addScoreText.text);
        Assert.True(bonus > 100);
        Assert.True(GameManager.instance.GetScore() - before >= bonus);
        Assert.Equal(GameManager.instance.GetScore().ToString(), Hud.gameScore.text);
        Play.Fight(() => !Hud.overWallPanel.activeSelf, 1.1f);
        // the road's cups: ten coins each, on the HUD and for the level
        Assert.Equal(20, UImgr.instance.gotCoinThinsLevel);
        Assert.Equal("20", Hud.gotCoinText.text);
    }

    [Fact]
    public void J30_KillCombo_CountsRealKillsAndAHurtEndsIt()
    {
        Play.StoryLevel(2);
        // Ahead picks the nearest enemy ahead whose type is exactly NormalEnemyController and that
        // carries no GreenBox.
        NormalEnemyController enemy = EnemyTests.Ahead<NormalEnemyController>(EnemyTests.Plain);
        // Tapped early enough that the attack ends before the green box behind the enemy.
        EnemyTests.KillScore(enemy, 7);
        LastKillPanel combo = Hud.lastKillPanel.GetComponent<LastKillPanel>();
        Assert.True(Hud.lastKillPanel.activeSelf);
        // skillNum 1 is the combo count after this single kill.
        Assert.Equal(1, combo.skillNum);
        float hp = GameManager.instance.Player.m_flags.m_hp;
        // Running on until the next hurt and then 0.6 s hides the combo panel.
        Play.RunUntil(() => GameManager.instance.Player.m_flags.m_hp < hp);
        Wait(0.6f);
        Assert.False(Hud.lastKillPanel.activeSelf);
    }

    [Fact]
    public void J31_MountEnergyFillsOverTimeThenTheMountsHpShows()
    {
        Play.StoryLevel(1);
        Wait(1);
        Assert.True(Hud.mountEnergyPanel.activeSelf);
        string early = Hud.mountEnergyPercent.text;
        Wait(2);
        // Stripping the % sign lets two readings two seconds apart be compared as numbers, for
        // example "12%" parses to 12.
        Assert.True(int.Parse(Hud.mountEnergyPercent.text.TrimEnd('%')) > int.Parse(early.TrimEnd('%')));
        // Fights for up to 30 s until the energy calls the mount; the energy panel then gives way
        // to the mount's HP panel.
        Play.Fight(() => GameManager.instance.Player.m_flags.m_isEquipMount, 30);
        Wait(0.5f);
        Assert.False(Hud.mountEnergyPanel.activeSelf);
        Assert.True(Hud.mountBloodPanel.activeSelf);
        int id = GameManager.instance.Player.m_flags.m_mountID;
        // The full HP is the mount's maxHp entry for its current grade; grades count from 1, so
        // grade 1 reads index 0, and the text shows it cast to int.
        float full = MountDataMgr.instance.GetMountData(id).maxHp[MountDataMgr.instance.GetMountCurGrade(id) - 1];
        Assert.Equal(((int)full).ToString(), Hud.mountHpText.text);
    }

    [Fact]
    public void J32_Pause_ResumeThenQuitToMainCity()
    {
        StartRun(1);
        Do("FightUIPanelMgr.SetToWhetherContinuePanel");
        // Pausing sets timeScale to 0 at once, and TipPanel's No sets it back to 1.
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
        Do("SecondTipPanel.SetBackFunc");    // cancelled: the pause menu over the HUD and its HP
        Assert.Contains("[RoleInfoPanelMgr]", Screen());
        Assert.Contains("[TipPanel]", Screen());
        QuitFight();
        // The quit lands in the scene named main, on hero select, with no HUD panel left.
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Contains("[SelectRolePanelMgr]", Screen());
        Assert.DoesNotContain("[FightUIPanelMgr]", Screen());
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void J32_PauseSettings_SwapJumpAndAttackAndSaveIt()
    {
        StartRun(1);
        // Swapping puts the attack button where the jump button was and saves 1 under
        // operationDefaultDirect (read back with default 0); selectedDirect[1] marks the chosen
        // layout.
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
        // The change-hero button pauses the run, opens the pack panel and flags it as opened
        // during a fight.
        Do("FightUIPanelMgr.SetBtnChangeRoleFunc");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UImgr.instance.isOpenPackagePanelInFighting);
        Assert.Contains("[PackagePanel]", Screen());
    }

    [Fact]
    public void J33_PackButton_OpensOnePackOnce()
    {
        // the pack button shows once VIP is bought, here from the change-hero button in the run
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        StartRun(1);
        Do("FightUIPanelMgr.SetBtnChangeRoleFunc");
        // The pack is bought with code 1 and the gain panel is closed; the HUD's pack button must
        // then leave exactly one pack panel in curOpenedPanels.
        Do("PackageController.SetBuyPackage");
        Wait(0.2f);
        Do("GainThingPanel.SetBackFunc");
        Wait(0.5f);
        Do("FightUIPanelMgr.SetEnterPackagePanle");
        Assert.Contains("[PackagePanel]", Screen());
        Assert.Single(UImgr.instance.curOpenedPanels, p => p == PackagePanel.instance.gameObject);
    }

    [Fact]
    public void J34_CastSkill_CutInThenTheSkillFliesAheadKillsAndHides()
    {
        Play.StoryLevel(2);
        Play.RunUntil(() => GameManager.instance.Player.transform.position.z > 10);
        NormalEnemyController enemy = EnemyTests.Ahead<NormalEnemyController>(EnemyTests.Plain);
        // Casting pauses time, uses up the skill and shows the cut-in; the skill is parented to
        // the main camera with its effect shown.
        Do("FightUIPanelMgr.SetCastSkill");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(PlayerSkillCDController.instance.canCastSkill);
        Assert.True(Hud.playerSkillImgShowPanel.activeSelf);
        PlayerSkill1 skill = Object.FindObjectOfType<PlayerSkill1>();
        Assert.Same(Camera.main.transform, skill.transform.parent);
        Assert.True(skill.skillEffect.activeSelf);
        // After 2 s the cut-in is over, time runs again and the cooldown text shows.
        Wait(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Hud.playerSkillImgShowPanel.activeSelf);
        Assert.True(PlayerSkillCDController.instance.cdText.gameObject.activeSelf);
        Play.Until(() => !enemy.gameObject.activeSelf, 2);
        // The enemy is gone while the skill is more than 10 m ahead of the player.
        Assert.True(skill.transform.position.z > GameManager.instance.Player.transform.position.z + 10);
        // The skill hides within hero 0's last time from PlayerDataMgr, and four more seconds make
        // it castable again.
        Play.Until(() => !skill.gameObject.activeSelf, PlayerDataMgr.instance.GetSkillLastTime(0));
        Wait(4);
        Assert.True(PlayerSkillCDController.instance.canCastSkill);
    }

    [Fact]
    public void J34_CastSkill_HiddenInABossLevel()
    {
        StartRun(5);
        // the skill button is moved off the screen: no tap reaches it
        Assert.Throws<System.ArgumentException>(() => Do("FightUIPanelMgr.SetCastSkill"));
        // The failed tap leaves the skill ready.
        Assert.True(PlayerSkillCDController.instance.canCastSkill);
    }

    [Fact]
    public void J34_FullLevelWeapon_CutsEveryCooldown()
    {
        Wait(1);
        // The current weapon is raised to maxGrade before the run; for each of two casts the skill
        // must be ready again within 6 s.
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
        Play.RunUntil(() => GameManager.instance.Player.m_flags.m_hp < hp);
        // The hurt image shows on the hit and is hidden again within 1.1 s.
        Assert.True(Hud.playerHurtImg.gameObject.activeSelf);
        Wait(1.1f);
        Assert.False(Hud.playerHurtImg.gameObject.activeSelf);
    }

    [Fact]
    public void J36_BossIntroductionAtTheBirth_HpBarFromTheTransform()
    {
        BaseBossController boss = EnemyTests.MeetBoss(5);
        // The introduction panel slides to x 0 within half a second and is gone 2 s later, while
        // the boss HP bar stays hidden.
        Assert.True(Hud.bossIntroductionPanel.activeSelf);
        Wait(0.5f);
        Assert.Equal(0f, Hud.bossIntroductionPanel.transform.localPosition.x, 1);
        Wait(2);
        Assert.False(Hud.bossIntroductionPanel.activeSelf);
        Assert.False(Hud.bossHpPanel.activeSelf);

        Play.Until(() => boss.bossState == StoneBossState.Move, 15);
        // ShotsFor is ceil(hp / damage): for example 100 HP at 30 damage takes 4 shots. The HP bar
        // shows for the robot the boss turns into.
        EnemyTests.Shoot(boss, EnemyTests.ShotsFor(boss));
        Play.Until(() => Hud.bossHpPanel.activeSelf, 3);
        float max = BossDataMgr.instance.GetBossMaxHp();
        // The bar text reads hp/max followed by the boss name, starting full.
        Assert.Contains(max + "/" + max + " | 冰霜机甲", Screen());
        GayRobotController robot = GameManager.instance.currentBoss.GetComponent<GayRobotController>();
        // Shots hurt the robot only once it is active (J59), so the test waits for that, then
        // fires one shot of hero 0's damage; fillAmount must equal hp/max to 3 places.
        Play.Until(() => robot.isActive, 3);
        EnemyTests.Shoot(robot, 1);
        float hp = max - PlayerDataMgr.instance.GetPlayerDamage(0);
        Assert.Contains(hp + "/" + max, Screen());
        Assert.Equal(hp / max, BossHpController.instance.bossHpSchdule.fillAmount, 3);
    }

    [Fact]
    public void J37_EndlessChallenge_DoubleJumpsCompleteItAndTheNextIsDrawn()
    {
        Play.Endless();
        Assert.True(Hud.achievementPanel.activeSelf);
        Assert.True(Hud.theHighestScorePanel.activeSelf);
        // with the tests' fixed seed the first challenge drawn is ten double jumps
        Assert.Equal(AchievementType.DoubleJumpNum, AchievementDataMgr.curAchievementId);
        string text = Hud.achievementDiscription.text;
        // After nine of the ten double jumps the description contains >1<, and the tenth
        // (DoubleJump(false)) completes the challenge.
        for (int i = 0; i < 9; i++)
        {
            Play.DoubleJump();
        }
        Assert.Contains(">1<", Hud.achievementDiscription.text);
        Play.DoubleJump(false);
        Assert.Single(AchievementDataMgr.instance.completeAchievements);
        // the bar grows one step a frame towards full
        float before = Hud.achievementSchdule.rect.width;
        Wait(EngineLoop.FrameTime);
        // Per frame the bar grows originAchiSchduleWidth / 10 * 5 * FrameTime, half the full width
        // per second; with a width of 300 and a FrameTime of 0.02 that is 3.
        float step = Hud.originAchiSchduleWidth / 10 * 5 * EngineLoop.FrameTime;
        Assert.Equal(step, Hud.achievementSchdule.rect.width - before, 3);
        // Three seconds later a different challenge, with new text, has been drawn.
        Wait(3);
        Assert.NotEqual(AchievementType.DoubleJumpNum, AchievementDataMgr.curAchievementId);
        Assert.NotEqual(text, Hud.achievementDiscription.text);
    }

    [Fact]
    public void J37_EndlessChallenge_AMountCalledByItsEnergyCounts()
    {
        Play.Endless();
        // Fights until the energy calls the mount; that call counts once toward CallMount.
        Play.Fight(() => GameManager.instance.Player.m_flags.m_isEquipMount, 30);
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.CallMount));
    }
}
