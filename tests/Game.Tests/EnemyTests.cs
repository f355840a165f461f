// Enemies and bosses (J52-J59) as a run brings them: the roads place the enemies and a boss level brings the boss; the
// player's body and attacks touch them through the contacts the engine stand-in delivers, and the attack and jump
// buttons are tapped as a player taps them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EnemyTests : GameTest
{

    static PlayerControl Player { get { return GameManager.instance.Player; } }

    // The nearest one of that kind that the run has placed ahead of the player (null if none).
    public static T Ahead<T>(Func<T, bool> kind = null) where T : Component
    {
        float z = Player.transform.position.z;
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<T>())
            .Where(e => e.transform.position.z > z && (kind == null || kind(e))).OrderBy(e => e.transform.position.z).FirstOrDefault();
    }

    public static bool Plain(NormalEnemyController enemy)
    {
        return enemy.GetType() == typeof(NormalEnemyController) && enemy.GetComponent<GreenBox>() == null;
    }

    public static float Gap(Component enemy)
    {
        return enemy.transform.position.z - Player.transform.position.z;
    }

    // Runs on until the enemy is that close, then taps attack; the attack's effect reaches 3.5 m ahead.
    public static void AttackAt(Component enemy, float gap)
    {
        Play.RunUntil(() => Gap(enemy) < gap, 30);
        Program.Run("FightUIPanelMgr.SetAttack");
    }

    // Taps attack whenever the enemy is close until it dies; returns the score of the frame it died in (the run's
    // distance adds at most 10 to it).
    public static int KillScore(Component enemy, float gap = 3)
    {
        for (int i = 0; i < 10; i++)
        {
            AttackAt(enemy, gap);
            for (int f = 0; f < 20; f++)
            {
                int score = GameManager.instance.GetScore();
                Play.Frames(EngineLoop.FrameTime);
                if (!enemy.gameObject.activeSelf)
                {
                    return GameManager.instance.GetScore() - score;
                }
            }
        }
        return 0;
    }

    // A boss level from the home screen until the boss is born.
    public static BaseBossController MeetBoss(int level)
    {
        Play.StoryLevel(level);
        Play.Until(() => GameManager.instance.currentBoss != null
            && GameManager.instance.currentBoss.GetComponent<BaseBossController>().esController != null, 8);
        return GameManager.instance.currentBoss.GetComponent<BaseBossController>();
    }

    // Shots at the boss: with a boss about, an attack tap puts the hero in the Shoot state, whose clip event
    // (PlayerAnimatorReciver.AnimationLaunchBulletEve, sent by the Animator as the engine sends it) casts a ray back from
    // the player that hurts the boss it hits, unless one of the boss's attacks is in the way. Taps attack (and jumps holes)
    // until that many shots have hit.
    public static void Shoot(BaseBossController boss, int shots)
    {
        float hp = Math.Max(0, boss.m_hp - shots * PlayerDataMgr.instance.GetPlayerDamage(Player.m_testRoleID));
        Play.Fight(() => boss.m_hp <= hp, 5 + 2 * shots);
    }

    public static int ShotsFor(BaseBossController boss)
    {
        return (int)Math.Ceiling(boss.m_hp / PlayerDataMgr.instance.GetPlayerDamage(Player.m_testRoleID));
    }

    static string Message
    {
        get { return UImgr.instance.GetComponentInChildren<MessageController>().messageText.text; }
    }

    [Fact]
    public void J52_BossFight_JumpAndATapShootsTheBossBehind()
    {
        BaseBossController boss = MeetBoss(5);
        Play.Until(() => Player.m_physics.GetIsOnFloor(), 1);
        float y = Player.transform.position.y;
        Do("FightUIPanelMgr.SetJump");
        Wait(0.2f);
        Assert.True(Player.transform.position.y > y + 1);

        // after its entrance the boss keeps behind the hero: a tap shoots it
        Play.Until(() => boss.transform.position.z < Player.transform.position.z - 5 && Math.Abs(boss.transform.position.x) < 1, 20);
        float hp = boss.m_hp;
        Do("FightUIPanelMgr.SetAttack");
        Wait(0.3f);
        Assert.Equal(hp - PlayerDataMgr.instance.GetPlayerDamage(0), boss.m_hp);
    }

    [Fact]
    public void J53_CommonEnemy_WakesHurtsOnTouch_TheGreenBoxBreaksWithoutAKill()
    {
        Play.StoryLevel(2);
        NormalEnemyController enemy = Ahead<NormalEnemyController>(Plain);
        Assert.Equal(10, enemy.m_hp);
        Assert.Equal("MonsterMark(Clone)", enemy.transform.GetChild(enemy.transform.childCount - 1).name);
        GameObject wake = enemy.transform.Find("Trigger").gameObject;
        Play.RunUntil(() => !wake.activeSelf);
        Assert.InRange(Gap(enemy), 9, 11);

        float hp = Player.m_flags.m_hp;
        Play.RunUntil(() => Player.m_flags.m_hp < hp);
        Assert.Equal(hp - 25 * UImgr.instance.obtacleDifficulty, Player.m_flags.m_hp);
        Assert.True(enemy.gameObject.activeSelf);

        GreenBox box = Ahead<GreenBox>();
        AttackAt(box, 3);
        Play.Until(() => !box.gameObject.activeSelf, 1);
        Assert.Equal(0, box.GetComponent<NormalEnemyController>().m_hp);
        Assert.False(FightUIPanelMgr.instance.lastKillPanel.activeSelf);
        // but it counts for the green-box challenge
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.DestroyGreenBox));
    }

    [Fact]
    public void J54_Goblin_WakesRunsAheadOfThePlayerAndDiesToAnAttack()
    {
        Play.StoryLevel(3);
        GoblinController goblin = Ahead<GoblinController>();
        Assert.Equal(BiontState.Idle, goblin.esController.curState);
        Play.RunUntil(() => GameManager.instance.isExistGoblin);
        Assert.Equal(BiontState.SpecialShow, goblin.esController.curState);
        Assert.Null(goblin.transform.parent);
        Play.RunUntil(() => goblin.esController.curState == BiontState.Walk, 2);
        Assert.True(Gap(goblin) > 1);

        Assert.InRange(KillScore(goblin, 3.5f), 80, 90);
    }

    [Fact]
    public void J55_AwardGoblin_HitsPayCoinsThenItRunsOffAtTheExit()
    {
        Play.StoryLevel(1, 3);
        Play.RunUntil(() => Player.transform.position.z > 10);
        Do("FightUIPanelMgr.SetCastSkill");
        Play.Until(() => Player.transform.position.y > 150 && Ahead<GoblinNewController>(g => g.esController != null) != null, 8);
        GoblinNewController goblin = Ahead<GoblinNewController>();
        Assert.Equal(BiontState.Idle, goblin.esController.curState);
        Play.RunUntil(() => goblin.esController.curState != BiontState.Idle, 10);
        Assert.Equal(BiontState.Show, goblin.esController.curState);

        int coins = UImgr.instance.gotCoinThinsLevel;
        AttackAt(goblin, 4.5f);
        Play.Until(() => goblin.m_hp < 100000, 1);
        SkinnedMeshRenderer model = goblin.GetComponentInChildren<SkinnedMeshRenderer>();
        Assert.Equal("Particles/Additive", model.material.shader.name);
        Wait(0.5f);
        Assert.Equal(coins + 6, UImgr.instance.gotCoinThinsLevel);
        Assert.Equal("Unlit/Texture", model.material.shader.name);

        // The goblin the award stage holds last is sent to its exit, runs off there and is gone.
        Play.Until(() => GameManager.instance.curGoblin == null, 30);
    }

    [Fact]
    public void J56_LongRobot_DropsInFrontOfThePlayerAndExplodes()
    {
        Play.StoryLevel(4);
        LongRobotController robot = Ahead<LongRobotController>();
        float ground = robot.targetTran.position.y;
        Play.RunUntil(() => robot.esController.curState == BiontState.Show);
        Assert.True(robot.transform.position.y > ground + 4);
        Play.Until(() => robot.esController.curState == BiontState.SpecialShow, 2);
        Assert.Equal(ground, robot.transform.position.y, 2);
        Assert.True(Gap(robot) > 1);

        Assert.InRange(KillScore(robot), 80, 90);
        Assert.NotNull(GameObject.Find("MonsterDeathEffect(Clone)"));
    }

    [Fact]
    public void J57_FlyMonster_FliesDownWithThePlayerThenWaitsAndTheSkillBlowsItUp()
    {
        Play.StoryLevel(4);
        FlyMonsterController monster = Ahead<FlyMonsterController>();
        float low = monster.targetTran.position.y;
        Play.RunUntil(() => monster.isMoving);
        float gap = Gap(monster);
        Play.Until(() => monster.esController.curState == BiontState.Idle, 2);
        Assert.False(monster.isMoving);
        Assert.Equal(low, monster.transform.position.y, 2);
        Assert.Equal(gap, Gap(monster), 0);

        // The hero's skill flies ahead of the player and takes it out.
        Do("FightUIPanelMgr.SetCastSkill");
        Play.Until(() => !monster.gameObject.activeSelf, 3);
        Assert.True(Gap(monster) > 2);
        Assert.NotNull(GameObject.Find("MonsterDeathEffect(Clone)"));
    }

    [Fact]
    public void J58_GayBoss_EntranceGuideIceAttackThenTransforms()
    {
        GayBossController boss = (GayBossController)MeetBoss(5);
        Assert.True(BossCameraController.instance.gameObject.activeSelf);
        Play.Until(() => FightUIPanelMgr.instance.speedLineImg.gameObject.activeSelf, 2);
        Play.Until(() => GuideMgr.Instance._disControl, 3);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("冰霜魔王出现了！", Message);
        Assert.False(FightUIPanelMgr.instance.speedLineImg.gameObject.activeSelf);
        Assert.False(BossCameraController.instance.gameObject.activeSelf);
        Assert.Equal(207, boss.transform.localEulerAngles.y, 1);
        Do("GuideMgr.SetNextTalk");
        Do("GuideMgr.SetNextTalk");
        Do("GuideMgr.SetNextTalk");
        Assert.Equal(1f, Time.timeScale);

        Play.Until(() => boss.bossState == StoneBossState.Move, 12);
        Assert.Equal(Player.transform.position.z + boss.offsetToPlayer.z, boss.transform.position.z, 0);
        float hp = Player.m_flags.m_hp;
        Play.Until(() => Player.m_flags.m_hp < hp, 12);
        Assert.Equal(hp - 25 * UImgr.instance.obtacleDifficulty, Player.m_flags.m_hp);

        float top = FightUIPanelMgr.instance.allParts[0].localPosition.y;
        Shoot(boss, ShotsFor(boss));
        Assert.True(GameManager.instance.isInGayBossTransformstate);
        Wait(0.6f);
        Assert.Equal(top + 500, FightUIPanelMgr.instance.allParts[0].localPosition.y, 1);
        Play.Until(() => GameManager.instance.currentBoss.GetComponent<GayRobotController>() != null, 3);
        Assert.Equal(BossType.GayRobot, BossDataMgr.instance.currentBossType);
        Assert.False(boss.gameObject.activeSelf);
        Wait(3.1f);
        Assert.True(boss == null);
    }

    [Fact]
    public void J59_GayRobot_ShowsFightsDiesAndTheBossLevelIsWonByTaps()
    {
        BaseBossController boss = MeetBoss(5);
        Play.Until(() => boss.bossState == StoneBossState.Move, 15);
        Shoot(boss, ShotsFor(boss));
        Play.Until(() => GameManager.instance.currentBoss.GetComponent<GayRobotController>() != null, 3);
        GayRobotController robot = GameManager.instance.currentBoss.GetComponent<GayRobotController>();
        float maxHp = BossDataMgr.instance.GetBossMaxHp();
        Assert.Equal(BiontState.Show, robot.esController.curState);
        float top = FightUIPanelMgr.instance.allParts[0].localPosition.y;
        // shots do not hurt it while it shows
        Play.Fight(() => robot.isActive, 3);
        Assert.Equal(maxHp, robot.m_hp);
        Assert.Equal(BiontState.Idle, robot.esController.curState);
        Wait(0.6f);
        Assert.Equal(top - 500, FightUIPanelMgr.instance.allParts[0].localPosition.y, 1);

        // Its third attack's clip events show its charge, then send a beam at each target.
        Play.Until(() => robot.attack3EffectStep1.activeSelf, 20);
        Play.Until(() => robot.attack3EffectPoint.GetComponentsInChildren<GayRobotAttack3Bullet>().Length == robot.attack3Targets.Length, 1);
        // Its attack sets an ice block before the player, which an attack breaks.
        Play.Until(() => Ahead<GayRobotAttackBullet>() != null, 40);
        GayRobotAttackBullet ice = Ahead<GayRobotAttackBullet>();
        float hp = Player.m_flags.m_hp;
        AttackAt(ice, 3);
        Play.Until(() => !ice.gameObject.activeSelf, 1);
        Assert.Equal(hp, Player.m_flags.m_hp);

        Shoot(robot, ShotsFor(robot));
        Assert.Equal(BiontState.Death, robot.esController.curState);
        Play.Until(() => GameManager.instance.currentBoss == null, 3);
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.KillBoss));
        Play.Until(() => Screen().Contains("[SuccessPanel]"), 6);
        Play.OpenChest();
        Assert.Empty(Exceptions);
    }
}
