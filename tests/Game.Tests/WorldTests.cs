// The running world (J38-J51): runs started from the home screen as a player starts them, the roads' content met
// through the contacts the engine stand-in delivers, and the HUD's buttons tapped.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays runs in the world, started through Play's helpers, and checks the player, the roads and
/// the HUD: player setup, the tutorial hero, running and jumping, a fall into a hole, road
/// queueing, themes and fog, the endless boss portal, award levels, pickups, mounts, trial heroes,
/// springs, balloons, ropes, cross planes, walls, the lightning ball, the tutorial guide and pets.
/// Time moves on through Wait and through Play.Until, Fight and RunUntil, which take a condition
/// and a number of seconds; HUD buttons are tapped with Do. Player and Roads read GameManager's
/// live player and the laid roads at the moment they are used. Several tests compare positions
/// against named children of a road, found with Transform.Find.
/// </summary>
public class WorldTests : GameTest
{
    /// <summary>
    /// Read on each use, so a test always sees the player of the current run.
    /// </summary>
    static PlayerControl Player { get { return GameManager.instance.Player; } }

    static Ground[] Roads()
    {
        return Play.Roads();
    }

    [Fact]
    public void J38_PlayerSetUp_ModelBonesHpAndMount()
    {
        Play.StoryLevel(1);
        Assert.NotNull(Player.m_playerModelTran.GetComponent<EquipmentController>());
        Assert.Equal("Bip001 Head", Player.HeadTran.name);
        Assert.Equal("Bip001 Spine", Player.m_walkableWallPoint.name);
        // A new run starts on the default mount with hp equal to the hero's max hp, shown on the
        // HUD as hp/max.
        Assert.Equal(MountDataMgr.defaultMountId, Player.m_flags.m_mountID);
        Assert.Equal(PlayerDataMgr.instance.GetCurPlayerMaxHp(), Player.m_flags.m_hp);
        Assert.Contains(Player.m_flags.m_hp + "/" + Player.m_flags.m_maxHp, Screen());
    }

    [Fact]
    public void J38_TutorialLevel_FightsAsHeroZeroWhateverHeroIsPicked()
    {
        // Training level 26 with hero 2 picked: curPlayerId stays 2, but the run's role id and
        // attack info use hero 0.
        Play.Training(26, 2);
        Assert.Equal(2, PlayerDataMgr.instance.curPlayerId);
        Assert.Equal(0, Player.m_testRoleID);
        Assert.Equal(0, Player.m_attackInfo.roleI);
        // hero 0's first grade (data/Player), not hero 2's
        Assert.Equal(100, Player.m_flags.m_maxHp);
    }

    [Fact]
    public void J39_RunJumpDoubleJumpAttack()
    {
        Play.StoryLevel(1);
        Vector3 start = Player.transform.position;
        Wait(0.5f);
        // Half a second of running moves the player more than 1 m forward.
        Assert.True(Player.transform.position.z > start.z + 1);
        // on the road the floor shadow shows; the camera follows at the road's height, in a jump too
        Assert.True(Player.newShadowEffect.activeSelf);
        Do("FightUIPanelMgr.SetJump");
        Wait(0.2f);
        float high = Player.transform.position.y;
        Assert.True(high > start.y + 0.5f);
        Assert.False(Player.newShadowEffect.activeSelf);
        // The follow offset is subtracted so the camera can be compared with the player's own
        // position.
        Vector3 cam = CameraFollow.instace.transform.position - CameraFollow.instace.m_offset;
        Assert.Equal(Player.transform.position.z, cam.z, 2);
        Assert.Equal(start.y, cam.y, 2);
        // A second jump in the air enters DJump, rises above the first jump's height and counts
        // one DoubleJumpNum.
        Do("FightUIPanelMgr.SetJump");
        Wait(0.2f);
        Assert.Equal(ActionType.DJump, Player.m_stateMachine.GetCurrentState());
        Assert.True(Player.transform.position.y > high);
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.DoubleJumpNum));
        Wait(1.5f);
        // 1.5 s later the player is back at the starting height, to 2 decimals, before the attack.
        Assert.Equal(start.y, Player.transform.position.y, 2);
        Do("FightUIPanelMgr.SetAttack");
        Wait(0.1f);
        Assert.Equal(ActionType.Attack, Player.m_stateMachine.GetCurrentState());
    }

    [Fact]
    public void J40_HoleFall_CostsHpRespawnsAfterItAndJumpsAgain()
    {
        Play.StoryLevel(1);
        float hp = 0;
        // the enemies on the way are struck down, the hole is not jumped
        Play.Fight(() => { if (!GameManager.instance.sheildJumpBtn) hp = Player.m_flags.m_hp; return GameManager.instance.sheildJumpBtn; }, 15, false);
        // The fall costs 45 times obtacleDifficulty; at a difficulty of 1 that is 45 hp, compared
        // to 2 decimals.
        Assert.Equal(hp - 45 * UImgr.instance.obtacleDifficulty, Player.m_flags.m_hp, 2);
        Assert.Equal(2, GroundManager.instance.CurrentRoadIndex);
        // The jump button comes back after the respawn; the player then stands at or past road 2's
        // first relive point, at its height, and can jump again.
        Play.Until(() => !GameManager.instance.sheildJumpBtn, 3);
        Vector3 relive = Roads().First(r => r.RoadIndex == 2).m_relivePoint[0].position;
        Assert.True(Player.transform.position.z >= relive.z);
        Assert.Equal(relive.y, Player.transform.position.y, 2);
        Do("FightUIPanelMgr.SetJump");
        Wait(0.2f);
        Assert.True(Player.transform.position.y > relive.y + 0.5f);
    }

    [Fact]
    public void J41_LevelRoadsQueuedAndEnteringShowsTheNext()
    {
        Play.StoryLevel(1);
        Ground[] roads = Roads();
        // Level 1 lays Road_Future_1 to 5 in order, the second starting at the first one's
        // EndPoint; the fourth starts hidden.
        Assert.Equal(new[] { "Road_Future_1", "Road_Future_2", "Road_Future_3", "Road_Future_4", "Road_Future_5" },
            roads.Take(5).Select(r => r.name.Replace("(Clone)", "")).ToArray());
        Assert.Equal(roads[0].EndPoint.position, roads[1].transform.position);
        Assert.False(roads[3].gameObject.activeSelf);
        // entering a road shows the one after the next
        Play.Until(() => GroundManager.instance.CurrentRoadIndex == 1, 6);
        Assert.True(roads[2].gameObject.activeSelf);
        Assert.False(roads[3].gameObject.activeSelf);
        Play.Until(() => GroundManager.instance.CurrentRoadIndex == 2, 10);
        Assert.True(roads[3].gameObject.activeSelf);
        Wait(0.1f);
        // Shortly after road 2 is entered, road 0 is destroyed; both checks use Unity's own test
        // for a destroyed object.
        Assert.True(roads[0] == null || !roads[0]);
    }

    [Fact]
    public void J42_ThemeSkyBoxAndFog()
    {
        // Level 6 is in the FlowerHouse theme: the second of the other sky boxes, sky rotation
        // off, fog end 72 and FlowerHouse roads.
        Play.StoryLevel(6);
        BackGroundCameraController sky = BackGroundCameraController.instance;
        Assert.Equal(ThemeType.FlowerHouse, GroundManager.instance.m_themeType);
        Assert.Same(sky.otherSkyBox[1], sky.m_skyBox.material);
        Assert.False(sky.GetComponent<AutoRotate>().enabled);
        Assert.Equal(72, RenderSettings.fogEndDistance);
        Assert.StartsWith("Road_FlowerHouse_1", Roads()[0].name);
    }

    [Fact]
    public void J43_EndlessBossPortal_EveryTenthRoadLeadsToTheBossStage_UltraModeWearsOff()
    {
        Play.Endless();
        // Ten roads still in Easy bring the exit portals; going through one sets Boss difficulty,
        // ultra mode and one boss entry.
        Play.Fight(() => GroundManager.instance.CurrentRoadIndex == 10, 80);
        Assert.Equal(EndlessModeDifficulty.Easy, GameManager.instance.endlessModeDifficulty);
        Assert.NotEmpty(GameManager.instance.exitTransportDoors);
        Play.Fight(() => GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss, 5);
        Assert.True(Player.m_flags.m_isUltraMode);
        Assert.Equal(1, GameManager.instance.enterBossModeNum);
        // The boss stage runs on a Road_Future_6 under the first boss sky box.
        Play.Until(() => GameManager.instance.isInBossState && GroundManager.instance.currentRoad.name.StartsWith("Road_Future_6"), 5);
        Assert.Same(BackGroundCameraController.instance.bossSkyBox[0], BackGroundCameraController.instance.m_skyBox.material);
        float skyTurn = BackGroundCameraController.instance.transform.eulerAngles.y;
        // the portal's protection lasts a few seconds, then the boss stage can hurt; the boss sky turns meanwhile
        Play.Until(() => !Player.m_flags.m_isUltraMode, 8);
        Assert.NotEqual(skyTurn, BackGroundCameraController.instance.transform.eulerAngles.y);
        Play.Until(() => GameManager.instance.currentBoss != null, 10);

        // the boss and then its robot shot down, a portal ahead leads out to the harder roads
        BaseBossController boss = GameManager.instance.currentBoss.GetComponent<BaseBossController>();
        // The boss is shot only once it reaches Move; EnemyTests.ShotsFor gives how many shots it
        // takes, and the robot is shot the same way once active.
        Play.Fight(() => boss.bossState == StoneBossState.Move, 15);
        EnemyTests.Shoot(boss, EnemyTests.ShotsFor(boss));
        Play.Fight(() => GameManager.instance.currentBoss.GetComponent<GayRobotController>() != null, 3);
        GayRobotController robot = GameManager.instance.currentBoss.GetComponent<GayRobotController>();
        Play.Fight(() => robot.isActive, 5);
        EnemyTests.Shoot(robot, EnemyTests.ShotsFor(robot));
        // After the robot the portal gives Difficulty with ultra mode on again; once the boss
        // state ends and the player moves, oldDifficulty holds Difficulty, and then ultra mode
        // wears off.
        Play.Fight(() => GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Difficulty, 10);
        Assert.True(Player.m_flags.m_isUltraMode);
        Play.Fight(() => !GameManager.instance.isInBossState && Player.m_physics.m_moveSpeed > 0, 5);
        Assert.Equal(EndlessModeDifficulty.Difficulty, GameManager.instance.oldDifficulty);
        Play.Fight(() => !Player.m_flags.m_isUltraMode, 8);
    }

    /// <summary>An endless run up to its tenth road, that road and the next made the given road number.</summary>
    static void EndlessUpToATenthRoad(int roadNum)
    {
        Play.Endless();
        // At road 8, m_roadNumList is cleared and given two copies of roadNum, so the next roads
        // laid, the tenth among them, use that number.
        Play.Fight(() => GroundManager.instance.CurrentRoadIndex == 8, 80);
        GroundManager.instance.m_roadNumList.Clear();
        GroundManager.instance.m_roadNumList.AddRange(new[] { roadNum, roadNum });
        Play.Fight(() => GroundManager.instance.CurrentRoadIndex == 10, 20);
    }

    [Fact]
    public void J43_BossPortalOnARopeRoad_AJumpOntoTheRopeStillLeadsToTheBossStage()
    {
        // the tenth road, whose end holds the portal, is a Road_*_7 with its rope a few metres before the portal
        EndlessUpToATenthRoad(7);
        // The jump comes once the player is 0.5 m past the rope's position; it must catch the rope
        // and still reach the boss stage and its boss with no exception recorded.
        Transform rope = Roads().First(r => r.RoadIndex == 10).transform.Find("Rope");
        Play.Until(() => Player.transform.position.z > rope.position.z + 0.5f, 5);
        Do("FightUIPanelMgr.SetJump");
        Play.Until(() => Player.m_flags.m_isOnRope, 1);
        Play.Until(() => GameManager.instance.isInBossState && GroundManager.instance.currentRoad.name.StartsWith("Road_Future_6"), 5);
        Play.Until(() => GameManager.instance.currentBoss != null, 20);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void J43_BossPortalOnAHoleRoad_AFallIntoTheHoleStillLeadsToTheBossStage()
    {
        // the tenth road, whose end holds the portal, is a Road_*_3 with its hole just before the portal
        EndlessUpToATenthRoad(3);
        // With false, Fight doesn't jump, so the player falls into road 10's hole, which shields
        // the jump button while the road index is still 10.
        Play.Fight(() => GameManager.instance.sheildJumpBtn, 5, false);
        Assert.Equal(10, GroundManager.instance.CurrentRoadIndex);
        Play.Until(() => GameManager.instance.isInBossState && GroundManager.instance.currentRoad.name.StartsWith("Road_Future_6"), 5);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void J44_AwardLevel_HeroThreesSkillLeadsIn_ThirdRoadsDoorLeadsBack()
    {
        // Level 1 with hero 3: the skill lifts the player above 150 m into AwardLevel on a
        // Road_Future_11.
        Play.StoryLevel(1, 3);
        Do("FightUIPanelMgr.SetCastSkill");
        Play.Until(() => Player.transform.position.y > 150, 5);
        Assert.Equal(EndlessModeDifficulty.AwardLevel, GameManager.instance.endlessModeDifficulty);
        Assert.StartsWith("Road_Future_11", GroundManager.instance.currentRoad.name);
        // the award goblin pays coins for the hits it takes
        int coins = GameManager.instance.GetAchievementNum(AchievementType.ReceiveCoin);
        // The ReceiveCoin count taken before must rise by the time road 2 of the award level is
        // reached.
        Play.Fight(() => GroundManager.instance.CurrentRoadIndex == 2, 15);
        Assert.True(GameManager.instance.GetAchievementNum(AchievementType.ReceiveCoin) > coins);
        // Below 50 m the run is back in Easy and the Future theme, out of the award level.
        Play.Until(() => Player.transform.position.y < 50, 8);
        Assert.Equal(EndlessModeDifficulty.Easy, GameManager.instance.endlessModeDifficulty);
        Assert.False(GameManager.instance.isInAwardLevel);
        Assert.Equal(ThemeType.Future, GroundManager.instance.m_themeType);
        // back 1 m above the road before the award level's door, the player comes down onto it
        Play.Until(() => Player.transform.position.y == 0 && Player.m_physics.GetIsOnFloor(), 2);
    }

    [Fact]
    public void J44_AwardLevel_InEndlessItsDoorLeadsOnToTheNewRoads()
    {
        // Endless with hero 3: after the award level the player stands on the floor at y 0, then
        // reaches road 2 still below 1 m.
        Play.Endless(3);
        Do("FightUIPanelMgr.SetCastSkill");
        Play.Until(() => Player.transform.position.y > 150, 5);
        Play.Fight(() => !GameManager.instance.isInAwardLevel, 20);
        // the hero comes down on the new road's birth point and runs on to the next roads
        Play.Until(() => Player.transform.position.y == 0 && Player.m_physics.GetIsOnFloor(), 3);
        Play.Fight(() => GroundManager.instance.CurrentRoadIndex >= 2, 15);
        Assert.True(Player.transform.position.y < 1);
    }

    // Story level N replayed by a player who has opened seven levels, so that no level's guide stops the run.
    static void Replay(int level)
    {
        // Seven seconds reach the notice's start button; OpenLevels(7) is then applied before the
        // level starts.
        Wait(7);
        Play.OpenLevels(7);
        Play.StoryLevel(level);
    }

    [Fact]
    public void J45_PickupsMagnetShieldAndCup()
    {
        Replay(1);
        Ground[] roads = Roads();
        Transform cup = roads[1].transform.Find("Cup");
        // The magnet pickup turns on the coin collector and hides the magnet; the time is taken to
        // measure how long the collector lasts.
        Play.Until(() => Player.m_coinCollect.activeSelf, 6);
        float magnetTime = Time.time;
        Assert.False(roads[1].transform.Find("Magnet").gameObject.activeSelf);
        // the coin collector takes the cup before the player reaches it
        Play.Until(() => !cup.gameObject.activeSelf, 3);
        // The cup is gone while still more than 3 m ahead of the player, and it gives 10 coins.
        Assert.True(cup.position.z - Player.transform.position.z > 3);
        Assert.Equal(10, GameManager.instance.GetAchievementNum(AchievementType.ReceiveCoin));
        Play.Fight(() => !Player.m_coinCollect.activeSelf, 12);
        // 9.9 to 10.1 s allows a frame either side of the collector's 10 s.
        Assert.InRange(Time.time - magnetTime, 9.9f, 10.1f);
        // the shield on the fourth road: its effect shows, and the goblin and the next road's enemies cost nothing
        Play.Fight(() => Player.shieldEffect.activeSelf, 15);
        Assert.True(Player.m_flags.m_isEquipShield);
        float hp = Player.m_flags.m_hp;
        Transform road = Roads().First(r => r.RoadIndex == 4).transform;
        // Hp must be unchanged once the player is 28 m into road 4.
        Play.RunUntil(() => Player.transform.position.z > road.position.z + 28, 10);
        Assert.Equal(hp, Player.m_flags.m_hp);
    }

    [Fact]
    public void J45_DragonAccelerates()
    {
        Replay(4);
        // Level 4 must start the dragon's acceleration within 14 s.
        Play.Until(() => Player.m_flags.isDragonAcceState, 14);
        float z = Player.transform.position.z, start = Time.time;
        Wait(0.4f);
        // At 25 m per second, 0.4 s moves 10 m; precision 0 compares to the nearest metre.
        Assert.Equal(z + 0.4f * 25, Player.transform.position.z, 0);
        // the dragon carries the player for its 8 s
        Play.Fight(() => !Player.m_flags.isDragonAcceState, 9);
        // The acceleration lasts 8 s, to the nearest second.
        Assert.Equal(8, Time.time - start, 0);
    }

    [Fact]
    public void J46_EnergyBoxCallsTheMount()
    {
        Replay(2);
        Transform box = Roads().First(r => r.name.StartsWith("Road_Future_4")).transform.Find("MountEnergyBox");
        // The mount must come no later than 2 m past road 4's energy box.
        Play.RunUntil(() => Player.m_flags.m_isEquipMount, 16);
        // the box's energy calls it at once, long before the run alone fills the bar
        Assert.True(Player.transform.position.z < box.position.z + 2);
        // The mount is the default one, and the HUD shows the first value of its maxHp.
        Assert.StartsWith("Mount" + MountDataMgr.defaultMountId, Player.m_mount.name);
        Assert.Equal(MountDataMgr.instance.GetMountData(MountDataMgr.defaultMountId).maxHp[0].ToString(), FightUIPanelMgr.instance.mountHpText.text);
    }

    [Fact]
    public void J46_TrialMountOverTheMountStaysOnTrialAndAttacks()
    {
        Replay(2);
        Play.RunUntil(() => Player.m_flags.m_isEquipMount, 14);
        // After the default mount a Mount3 takes over as a trial: the trial flag is set, the HUD
        // shows the trial text instead of hp, and attack becomes MountAttack.
        Play.RunUntil(() => Player.m_mount != null && Player.m_mount.name.StartsWith("Mount3"), 12);
        Assert.True(Player.m_flags.m_isTrialMount);
        Assert.Equal("试用中", FightUIPanelMgr.instance.mountHpText.text);
        Do("FightUIPanelMgr.SetAttack");
        Wait(0.1f);
        Assert.Equal(ActionType.MountAttack, Player.m_stateMachine.GetCurrentState());
    }

    [Fact]
    public void J47_TrialHeroPanelThenTheHeroSwaps()
    {
        Replay(3);
        // The trial panel pauses time; exiting it swaps in hero 1, with one EquipmentController
        // and the head bone under the new model.
        Play.Until(() => Time.timeScale == 0, 6);
        Assert.Contains("[TrailRolePanel]", Screen());
        Do("TrailRolePanel.SetExitSelf");
        Play.Until(() => GameManager.instance.m_playerID == 1, 2);
        Assert.StartsWith("Player1", Player.m_playerModelTran.name);
        Assert.Single(Player.GetComponentsInChildren<EquipmentController>());
        Assert.Contains(Player.HeadTran, Player.m_playerModelTran.GetComponentsInChildren<Transform>());
        // the level's second trial road shows the panel again, and again the run waits behind it
        Play.Fight(() => TrailRolePanel.instance.gameObject.activeSelf, 60);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void J48_SpringBalloonAndRopeCarryThePlayer()
    {
        // Road 2 of level 16 is where the balloon handle and rope are looked up.
        Replay(16);
        Transform road = Roads()[2].transform;
        // Stepping on the spring turns on close follow and counts one StepOnSpring; the player
        // then rises above 3 m and takes the balloon.
        Play.Until(() => Player.m_flags.m_isOnSpring, 10);
        Assert.True(CameraFollow.instace.m_isCloseFollow);
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.StepOnSpring));
        Play.Until(() => Player.transform.position.y > 3, 1);
        Play.Until(() => Player.m_flags.m_isOnBallon, 2);
        Transform handle = road.Find("Balloon/Handle");
        // On the balloon the player is parented to its handle, head at the handle's height;
        // letting go unparents it, and it lands at y 0.
        Assert.Same(handle, Player.transform.parent);
        Assert.Equal(handle.position.y, Player.HeadTran.position.y, 2);
        Play.Until(() => !Player.m_flags.m_isOnBallon, 2);
        Assert.Null(Player.transform.parent);
        Play.Until(() => Player.m_physics.GetIsOnFloor(), 1);
        Assert.Equal(0, Player.transform.position.y, 2);
        // a jump up to the rope: it takes the player by the hands and carries it down to its end
        Transform rope = road.Find("Rope");
        Do("FightUIPanelMgr.SetJump");
        Play.Until(() => Player.m_flags.m_isOnRope, 1);
        // The rope holds the player through one parent in between; at the rope's end it is
        // unparented at the z of the rope's P1, to the nearest metre, and runs again.
        Assert.Same(rope, Player.transform.parent.parent);
        Play.Until(() => !Player.m_flags.m_isOnRope, 3);
        Assert.Null(Player.transform.parent);
        Assert.Equal(rope.Find("P1").position.z, Player.transform.position.z, 0);
        Play.Until(() => Player.m_stateMachine.GetCurrentState() == ActionType.Run, 1);
    }

    [Fact]
    public void J49_JumpOntoTheCrossPlaneAndTheWall()
    {
        Replay(4);
        Transform road = Roads()[1].transform;
        Transform plane = road.Find("CrossPlane"), wall = road.Find("WalkableWall");
        // A jump once past the cross plane lands on it at or above its Top; past the wall the
        // plane is left behind, and a second jump grips the wall at its Bottom height and counts
        // one RunOnTheWall.
        Play.Until(() => Player.transform.position.z > plane.position.z, 6);
        Do("FightUIPanelMgr.SetJump");
        Play.Until(() => Player.m_flags.m_isOnCrossPlane, 1);
        Wait(0.5f);
        Assert.True(Player.transform.position.y >= plane.Find("Top").position.y);
        Play.Until(() => Player.transform.position.z > wall.position.z, 3);
        Assert.False(Player.m_flags.m_isOnCrossPlane);
        Do("FightUIPanelMgr.SetJump");
        Play.Until(() => Player.m_flags.m_isOnWalkableWall, 1);
        Assert.Equal(wall.Find("Bottom").position.y, Player.transform.position.y, 2);
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.RunOnTheWall));
        Play.Until(() => !Player.m_flags.m_isOnWalkableWall, 2);
        Play.Until(() => Player.m_physics.GetIsOnFloor(), 1);
        Assert.Equal(0, Player.transform.position.y, 2);
    }

    [Fact]
    public void J49_WithoutAJumpThePlayerRunsUnderBoth()
    {
        Replay(4);
        Transform road = Roads()[1].transform;
        bool held = false;
        Play.Until(() =>
        {
            // Records any moment on the plane or the wall until 7 m past the wall; without a jump
            // none may occur.
            held |= Player.m_flags.m_isOnCrossPlane || Player.m_flags.m_isOnWalkableWall;
            return Player.transform.position.z > road.Find("WalkableWall").position.z + 7;
        }, 10);
        Assert.False(held);
    }

    [Fact]
    public void J50_LightningBallDropsAndHurtsThenACupIsShown()
    {
        Replay(4);
        Transform road = Roads()[2].transform;
        Transform ball = road.Find("LightningBall/Ball");
        // The ball shows with its trigger hidden; within a second it falls more than 4 m and takes
        // 20 times obtacleDifficulty hp, cast to int, so at 1.5 it takes 30.
        Play.Until(() => ball.gameObject.activeSelf, 12);
        Assert.False(road.Find("LightningBall/Trigger").gameObject.activeSelf);
        float hp = Player.m_flags.m_hp, y = ball.position.y;
        Play.Until(() => Player.m_flags.m_hp < hp, 1);
        Assert.True(ball.position.y < y - 4);
        Assert.Equal(hp - (int)(20 * UImgr.instance.obtacleDifficulty), Player.m_flags.m_hp);
        // ShowSomeThing puts a cup 13 m ahead, and the player runs into it
        float trigger = road.Find("ShowSomeThingTrigger").position.z;
        Play.Until(() => Player.transform.position.z > trigger, 1);
        GameObject shown = GameObject.Find("Cup(Clone)");
        // The cup stands 13 m ahead of a point 1 m before the trigger: with the trigger at z 100
        // it is at 112, to the nearest metre; running into it gives 10 coins.
        Assert.Equal(trigger - 1 + 13, shown.transform.position.z, 0);
        Play.Until(() => !shown.activeSelf, 2);
        Assert.Equal(10, GameManager.instance.GetAchievementNum(AchievementType.ReceiveCoin));
    }

    [Fact]
    public void J50_TutorialRoadShowsTheGuideThenTheSkillButton()
    {
        Play.Training(26);
        FightUIPanelMgr hud = FightUIPanelMgr.instance;
        // The skill button starts at its second target's x; after the guide's three talks resume
        // time it moves to the first target's x.
        Assert.Equal(hud.btnSkillTargetTrans[1].localPosition.x, hud.btnSkill.localPosition.x);
        Play.Until(() => Time.timeScale == 0, 6);
        // The guide pauses time and shows its welcome message, and three SetNextTalk presses set
        // the time scale back to 1.
        Assert.Equal("欢迎来到训练关！", UImgr.instance.GetComponentInChildren<MessageController>().messageText.text);
        Do("GuideMgr.SetNextTalk");
        Do("GuideMgr.SetNextTalk");
        Do("GuideMgr.SetNextTalk");
        Assert.Equal(1f, Time.timeScale);
        Play.Until(() => hud.btnSkill.localPosition.x == hud.btnSkillTargetTrans[0].localPosition.x, 3);
    }

    [Fact]
    public void J51_PetFollowsAndAttacksWithThePlayer()
    {
        // a player who owns the second pet and took it along
        LItemManager.Instance.AddItem(102, 1);
        // curPetId is saved before the level, so the run brings Pet1 and its max hp is added to
        // the hero's.
        LPlayerUtils.Save("curPetId", 1);
        Play.StoryLevel(1);
        PetController pet = Player.currentPet;
        Assert.StartsWith("Pet1", pet.name);
        Assert.Equal(PlayerDataMgr.instance.GetCurPlayerMaxHp() + PetDataMgr.instance.GetPetMaxHp(1), Player.m_flags.m_maxHp);
        Wait(2);
        // After 2 s the pet is within 5 m of the player and attacks when the player does.
        Assert.True((pet.transform.position - Player.transform.position).magnitude < 5);
        Do("FightUIPanelMgr.SetAttack");
        Wait(0.2f);
        Assert.Equal(BiontState.Attack, pet.GetComponent<PetStateController>().curState);
    }
}
