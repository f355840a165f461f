using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests : GameTest
{
    // What level select's "next" (SelectLevelPanelMgr.SetToNextScene) does: load the fight scene, then open the HUD.
    static void EnterFight(LevelType type)
    {
        WaitUntil(() => LoginPanelMgr.instance != null && LoadingPanelMgr.instance == null, 6);
        UImgr.instance.guideIndex = GuideIndex.None;
        UImgr.instance.currentLevelType = type;
        UImgr.isInFighting = true;
        LoadingPanelMgr.loadingCallBack = FightUIPanelMgr.SetOpenSelf;
        BossDataMgr.instance.currentBossType = BossType.None;
        LoadingPanelMgr.SetOpenSelf("test");
        WaitUntil(() => FightUIPanelMgr.instance != null && FightUIPanelMgr.instance.gameObject.activeSelf, 10);
        Wait(0.5f);
    }

    static void WaitUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f)
        {
            Wait(0.1f);
        }
        Assert.True(done(), Screen());
    }

    // An enemy view placed on the road ahead of the player.
    static T Spawn<T>(string view, float ahead) where T : Component
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(view));
        go.transform.position = GameManager.instance.Player.transform.position + new Vector3(0, 0, ahead);
        Wait(0.1f);
        return go.GetComponent<T>();
    }

    static PlayerControl Player
    {
        get { return GameManager.instance.Player; }
    }

    static Collider SkillCollider()
    {
        GameObject skill = new GameObject("Skill");
        skill.layer = LayerMask.NameToLayer(Layers.PlayerSkill);
        return skill.AddComponent<Collider>();
    }

    // The player's body entering the enemy's trigger zone, as the engine delivers it.
    static void EnterTrigger(Component enemy)
    {
        enemy.transform.Find("Trigger").gameObject.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
    }

    static AudioSource Sound
    {
        get { return MusicMgr.instance.audioSource[1]; }
    }

    [Fact]
    public void J53_CommonEnemy_TouchHurtsPlayer_SkillKillsForScore()
    {
        EnterFight(LevelType.Normal);
        NormalEnemyController enemy = Spawn<NormalEnemyController>("Enemy/NormalEnemy", 20);
        Assert.Equal(10, enemy.m_hp);
        Assert.Equal("MonsterMark(Clone)", enemy.transform.GetChild(enemy.transform.childCount - 1).name);
        EnterTrigger(enemy);
        Assert.False(enemy.transform.Find("Trigger").gameObject.activeSelf);

        float hp = Player.m_flags.m_hp;
        enemy.OnTriggerEnter(Player.GetComponent<Collider>());
        Assert.Equal(hp - 25 * UImgr.instance.obtacleDifficulty, Player.m_flags.m_hp);

        int score = GameManager.instance.GetScore();
        Sound.Stop();
        enemy.OnTriggerEnter(SkillCollider());
        Assert.Equal(score + 80, GameManager.instance.GetScore());
        Assert.Equal(0, enemy.m_hp);
        Assert.True(Sound.isPlaying);
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void J54_Goblin_RunsAheadOfThePlayerAndDies()
    {
        EnterFight(LevelType.Normal);
        GoblinController goblin = Spawn<GoblinController>("Enemy/Goblin", 4);
        Assert.Equal(BiontState.Idle, goblin.esController.curState);
        EnterTrigger(goblin);
        Assert.True(GameManager.instance.isExistGoblin);
        Assert.Equal(BiontState.SpecialShow, goblin.esController.curState);

        float gap = goblin.transform.position.z - Player.transform.position.z;
        Wait(1.2f);
        Assert.True(goblin.transform.position.z - Player.transform.position.z > gap);
        Assert.Equal(BiontState.Walk, goblin.esController.curState);

        int score = GameManager.instance.GetScore();
        goblin.OnTriggerEnter(SkillCollider());
        Assert.Equal(score + 80, GameManager.instance.GetScore());
        Assert.False(goblin.gameObject.activeSelf);
    }

    [Fact]
    public void J55_AwardGoblin_HitsPayCoinsThenItRunsOffAtTheDoor()
    {
        EnterFight(LevelType.Normal);
        GoblinNewController goblin = Spawn<GoblinNewController>("Enemy/GoblinNew", 6);
        Assert.Same(goblin.gameObject, GameManager.instance.curGoblin);
        EnterTrigger(goblin);
        Assert.Equal(BiontState.Show, goblin.esController.curState);

        int coins = UImgr.instance.gotCoinThinsLevel;
        goblin.OnTriggerEnter(SkillCollider());
        SkinnedMeshRenderer model = goblin.GetComponentInChildren<SkinnedMeshRenderer>();
        Assert.Equal("Particles/Additive", model.material.shader.name);
        Wait(0.5f);
        Assert.Equal(100000 - 10, goblin.m_hp);
        Assert.Equal(coins + 6, UImgr.instance.gotCoinThinsLevel);
        Assert.Equal("Unlit/Texture", model.material.shader.name);

        GameObject door = new GameObject("Door");
        door.transform.position = goblin.transform.position;
        goblin.SetTransportAwardDoor(door);
        WaitUntil(() => goblin == null, 4);
        Assert.Null(GameManager.instance.curGoblin);
    }

    [Fact]
    public void J56_LongRobot_DropsIntoPlaceAndExplodesOnDeath()
    {
        EnterFight(LevelType.Normal);
        LongRobotController robot = Spawn<LongRobotController>("Enemy/LongRobot", 25);
        float targetY = robot.targetTran.position.y;
        EnterTrigger(robot);
        Assert.Equal(BiontState.Show, robot.esController.curState);
        Wait(1.2f);
        Assert.Equal(targetY, robot.transform.position.y, 3);
        Assert.Equal(BiontState.SpecialShow, robot.esController.curState);

        int score = GameManager.instance.GetScore();
        robot.OnTriggerEnter(SkillCollider());
        Assert.Equal(score + 80, GameManager.instance.GetScore());
        Assert.False(robot.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("MonsterDeathEffect(Clone)"));
    }

    [Fact]
    public void J57_FlyMonster_FliesDownThenIdlesAndExplodesOnDeath()
    {
        EnterFight(LevelType.Normal);
        FlyMonsterController monster = Spawn<FlyMonsterController>("Enemy/FlyMonster", 25);
        float targetY = monster.targetTran.position.y;
        EnterTrigger(monster);
        Assert.True(monster.isMoving);
        Wait(1.2f);
        Assert.Equal(targetY, monster.transform.position.y, 3);
        Assert.Equal(BiontState.Idle, monster.esController.curState);
        Assert.False(monster.isMoving);

        monster.OnTriggerEnter(SkillCollider());
        Assert.False(monster.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("MonsterDeathEffect(Clone)"));
    }

    // Boss level: the warning, the boss and its intro camera, then the fight.
    static GayBossController MeetGayBoss()
    {
        EnterFight(LevelType.Boss);
        WaitUntil(() => GameManager.instance.currentBoss != null, 4);
        return GameManager.instance.currentBoss.GetComponent<GayBossController>();
    }

    [Fact]
    public void J58_GayBoss_IntroThenAttacksThenTransforms()
    {
        GayBossController boss = MeetGayBoss();
        Assert.True(BossCameraController.instance.gameObject.activeSelf);
        Assert.Equal(BossDataMgr.instance.GetBossMaxHp(), boss.m_hp);
        WaitUntil(() => boss.bossState != StoneBossState.None, 3);
        Assert.False(BossCameraController.instance.gameObject.activeSelf);
        Assert.True(GameManager.instance.m_mainCameraFollow.gameObject.activeSelf);
        Assert.Equal(207, boss.transform.localEulerAngles.y, 1);

        WaitUntil(() => boss.esController.curState == BiontState.Attack || boss.esController.curState == BiontState.Attack2, 12);
        Assert.Equal(StoneBossState.Move, boss.bossState);

        boss.SetReciveDamage((int)boss.m_hp);
        Assert.True(GameManager.instance.isInGayBossTransformstate);
        Wait(2.2f);
        Assert.Equal(BossType.GayRobot, BossDataMgr.instance.currentBossType);
        Assert.NotNull(GameManager.instance.currentBoss.GetComponent<GayRobotController>());
        Assert.False(boss.gameObject.activeSelf);
        Wait(3.2f);
        Assert.True(boss == null);
    }

    [Fact]
    public void J59_GayRobot_ShowsTakesDamageOnlyWhenActiveAndDies()
    {
        GayBossController boss = MeetGayBoss();
        boss.SetReciveDamage((int)boss.m_hp);
        WaitUntil(() => GameManager.instance.currentBoss.GetComponent<GayRobotController>() != null, 3);
        GayRobotController robot = GameManager.instance.currentBoss.GetComponent<GayRobotController>();
        float maxHp = BossDataMgr.instance.GetBossMaxHp();
        Assert.Equal(maxHp, robot.m_hp);
        Assert.Equal(BiontState.Show, robot.esController.curState);
        robot.SetReciveDamage(100);
        Assert.Equal(maxHp, robot.m_hp);

        WaitUntil(() => robot.isActive, 2);
        Assert.Equal(BiontState.Idle, robot.esController.curState);
        robot.SetReciveDamage(100);
        Assert.Equal(maxHp - 100, robot.m_hp);

        robot.SetReciveDamage((int)maxHp);
        Assert.Equal(BiontState.Death, robot.esController.curState);
        Assert.NotNull(GameObject.Find("GayRobotDeath(Clone)"));
        Wait(1.2f);
        Assert.Null(GameManager.instance.currentBoss);
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.KillBoss));
    }

    [Fact]
    public void Enemy_ContactDependsOnLayerAndPlayerState()
    {
        EnterFight(LevelType.Normal);
        Collider body = Player.GetComponent<Collider>();
        NormalEnemyController chiLun = Spawn<NormalEnemyController>("Enemy/NormalEnemy", 20);
        chiLun.gameObject.layer = LayerMask.NameToLayer(Layers.ChiLun);
        float hp = Player.m_flags.m_hp;
        chiLun.OnTriggerEnter(body);
        Assert.Equal(hp - 20 * UImgr.instance.obtacleDifficulty, Player.m_flags.m_hp);

        NormalEnemyController harmless = Spawn<NormalEnemyController>("Enemy/NormalEnemy", 20);
        harmless.selfIsDamageToPlayer = false;
        hp = Player.m_flags.m_hp;
        harmless.OnTriggerEnter(body);
        Assert.Equal(hp, Player.m_flags.m_hp);
        Assert.Equal(10, harmless.m_hp);

        // Dragon speed: the touch kills the enemy and the player is unhurt.
        NormalEnemyController enemy = Spawn<NormalEnemyController>("Enemy/NormalEnemy", 20);
        Player.m_flags.isDragonAcceState = true;
        enemy.OnTriggerEnter(body);
        Assert.Equal(hp, Player.m_flags.m_hp);
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void Enemy_HitRules_SkillHitEffectAndNoDamageOutsideFight()
    {
        EnterFight(LevelType.Normal);
        NormalEnemyController enemy = Spawn<NormalEnemyController>("Enemy/NormalEnemy", 20);
        enemy.OnHit(3, true);
        Assert.Equal(7, enemy.m_hp);
        GameObject effect = GameObject.Find("HitEffectCommon(Clone)");
        Assert.NotNull(effect);
        Wait(1.1f);
        Assert.False(effect.activeSelf);

        UImgr.isInFighting = false;
        enemy.OnHit(10);
        Assert.Equal(7, enemy.m_hp);
        UImgr.isInFighting = true;
        enemy.OnHit(50);
        Assert.Equal(0, enemy.m_hp);
    }

    [Fact]
    public void Goblin_OnlyOneRunsAtATime_AndItLeavesAtTheEndOfItsLife()
    {
        EnterFight(LevelType.Normal);
        GoblinController first = Spawn<GoblinController>("Enemy/Goblin", 6);
        GoblinController second = Spawn<GoblinController>("Enemy/Goblin", 8);
        first.goblinLife = 0.5f;
        EnterTrigger(first);
        EnterTrigger(second);
        Assert.False(second.gameObject.activeSelf);
        Assert.True(first.gameObject.activeSelf);

        WaitUntil(() => !first.gameObject.activeSelf, 8);
        Assert.False(GameManager.instance.isExistGoblin);
    }
}
