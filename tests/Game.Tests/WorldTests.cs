// The running world (J38-J52): a fight started as the pre-game starts it, then what the engine would deliver
// (triggers with the player's collider) and the HUD's buttons.
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    static PlayerControl Player { get { return GameManager.instance.Player; } }

    static Collider PlayerCollider { get { return Player.GetComponent<Collider>(); } }

    // As the pre-game's start button does (PreGamePanelMgr.SetStartGame), for a 0-based level of a mode.
    static void StartFight(LevelType type, int level)
    {
        Wait(3);
        UImgr.instance.guideIndex = GuideIndex.None;
        UImgr.instance.currentLevelType = type;
        UImgr.instance.curLevelId = level;
        UImgr.instance.obtacleDifficulty = UImgr.instance.ObtacleDifficulty[0];
        UImgr.isInFighting = true;
        AchievementDataMgr.instance.SetInitInfo();
        LevelAwardDataMgr.instance.SetInitAwardInfo();
        LoadingPanelMgr.loadingCallBack = FightUIPanelMgr.SetOpenSelf;
        LoadingPanelMgr.SetOpenSelf("test");
        Wait(3.5f);
    }

    // A scene item of the given kind with a trigger collider, in front of the player.
    static T Item<T>(bool animated = false) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.AddComponent<Collider>();
        if (animated)
        {
            go.AddComponent<Animator>();
        }
        go.transform.position = Player.transform.position + new Vector3(0, 0, 1);
        return go.AddComponent<T>();
    }

    // The engine's trigger: the player runs into the item (both sides get OnTriggerEnter).
    static void Touch(Component item)
    {
        Player.gameObject.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
    }

    static void Enter(Component item)
    {
        item.gameObject.SendMessage("OnTriggerEnter", PlayerCollider);
    }

    static Ground[] Roads()
    {
        var list = (System.Collections.Generic.List<Ground>)typeof(GroundManager).GetField("m_roadList",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GroundManager.instance);
        return list.ToArray();
    }

    [Fact]
    public void J38_PlayerSetUp_ModelBonesHpAndMount()
    {
        StartFight(LevelType.Normal, 0);
        Assert.Contains("[FightUIPanelMgr]", Screen());
        Assert.NotNull(Player.m_playerModelTran.GetComponent<EquipmentController>());
        Assert.Equal("Bip001 Head", Player.HeadTran.name);
        Assert.Equal("Bip001 Spine", Player.m_walkableWallPoint.name);
        Assert.Equal(MountDataMgr.defaultMountId, Player.m_flags.m_mountID);
        Assert.Equal(PlayerDataMgr.instance.GetCurPlayerMaxHp(), Player.m_flags.m_hp);
        Assert.Contains(Player.m_flags.m_hp + "/" + Player.m_flags.m_maxHp, Screen());
    }

    [Fact]
    public void J39_RunJumpAttack()
    {
        StartFight(LevelType.Normal, 0);
        Vector3 start = Player.transform.position;
        Wait(0.5f);
        Assert.True(Player.transform.position.z > start.z + 1);
        Do("FightUIPanelMgr.SetJump");
        Wait(0.2f);
        Assert.True(Player.transform.position.y > start.y + 0.5f);
        Wait(1.5f);
        Assert.Equal(start.y, Player.transform.position.y, 2);
        Do("FightUIPanelMgr.SetAttack");
        Wait(0.1f);
        Assert.Equal(ActionType.Attack, Player.m_stateMachine.GetCurrentState());
    }

    [Fact]
    public void J39_JumpIgnoredWhileButtonsShielded()
    {
        StartFight(LevelType.Normal, 0);
        GameManager.instance.sheildJumpBtn = true;
        float y = Player.transform.position.y;
        Do("FightUIPanelMgr.SetJump");
        Wait(0.2f);
        Assert.Equal(y, Player.transform.position.y, 2);
    }

    [Fact]
    public void J40_HurtHoleFallAndRespawn()
    {
        StartFight(LevelType.Normal, 0);
        float max = Player.m_flags.m_maxHp;
        Player.OnHurt(30);
        Assert.Equal(max - 30, Player.m_flags.m_hp);
        Player.OnHurt(30);
        Assert.Equal(max - 30, Player.m_flags.m_hp);
        Wait(1.1f);
        GameObject hole = new GameObject("Hole");
        hole.tag = TagKey.DeadZone;
        Touch(hole.AddComponent<Collider>());
        Assert.Equal(max - 30 - 45 * UImgr.instance.obtacleDifficulty, Player.m_flags.m_hp, 2);
        Wait(1.5f);
        Vector3 relive = Roads()[0].EndPoint.position + new Vector3(0, 1, -4);
        Assert.True(Player.transform.position.z >= relive.z);
        Assert.False(GameManager.instance.sheildJumpBtn);
    }

    [Fact]
    public void J40_HoleFallWithShieldCostsNoHp()
    {
        StartFight(LevelType.Normal, 0);
        Touch(Item<Shield>());
        float hp = Player.m_flags.m_hp;
        GameObject hole = new GameObject("Hole");
        hole.tag = TagKey.DeadZone;
        Touch(hole.AddComponent<Collider>());
        Assert.Equal(hp, Player.m_flags.m_hp);
        Assert.True(GameManager.instance.sheildJumpBtn);
        Wait(1.5f);
        Assert.False(GameManager.instance.sheildJumpBtn);
    }

    [Fact]
    public void J40_TutorialLevelsNeverKill()
    {
        StartFight(LevelType.Normal, 25);
        Player.OnHurt(10000);
        Assert.Equal(1, Player.m_flags.m_hp);
    }

    [Fact]
    public void J41_LevelRoadsQueuedAndEnteringShowsTheNext()
    {
        Play.StoryLevel(1);
        Ground[] roads = Roads();
        Assert.Equal(new[] { "Road_Future_1", "Road_Future_2", "Road_Future_3", "Road_Future_4", "Road_Future_5" },
            roads.Take(5).Select(r => r.name.Replace("(Clone)", "")).ToArray());
        Assert.Equal(roads[0].EndPoint.position, roads[1].transform.position);
        // standing on the first road shows the one after the next
        Assert.True(roads[2].gameObject.activeSelf);
        Assert.False(roads[3].gameObject.activeSelf);
        Play.Until(() => GroundManager.instance.CurrentRoadIndex == 2, 10);
        Assert.True(roads[3].gameObject.activeSelf);
        Wait(0.1f);
        Assert.True(roads[0] == null || !roads[0]);
    }

    [Fact]
    public void J42_ThemeSkyBoxAndFog()
    {
        StartFight(LevelType.Normal, 5);
        BackGroundCameraController sky = BackGroundCameraController.instance;
        Assert.Equal(ThemeType.FlowerHouse, GroundManager.instance.m_themeType);
        Assert.Same(sky.otherSkyBox[1], sky.m_skyBox.material);
        Assert.False(sky.GetComponent<AutoRotate>().enabled);
        Assert.Equal(72, RenderSettings.fogEndDistance);
        Assert.StartsWith("Road_FlowerHouse_1", Roads()[0].name);
    }

    [Fact]
    public void J43_EndlessBossPortalInAndOut()
    {
        StartFight(LevelType.Endless, -1);
        GameManager.instance.roadNumNeedToEnterBossMode = 1;
        Wait(0.2f);
        Enter(Roads()[1]);
        TransportController door = Object.FindObjectOfType<TransportController>();
        Enter(door);
        Assert.Equal(EndlessModeDifficulty.Boss, GameManager.instance.endlessModeDifficulty);
        Assert.Equal(1, GameManager.instance.enterBossModeNum);
        Wait(3.2f);
        Assert.StartsWith("Road_Future_6", GroundManager.instance.currentRoad.name);
        Assert.True(GameManager.instance.isInBossState);
        Assert.Same(BackGroundCameraController.instance.bossSkyBox[0], BackGroundCameraController.instance.m_skyBox.material);

        GroundManager.instance.SetBornTransportDoor_AutoBorn(Player.transform.position);
        Enter(Object.FindObjectOfType<TransportController>());
        Wait(1.5f);
        Assert.Equal(EndlessModeDifficulty.Difficulty, GameManager.instance.endlessModeDifficulty);
        Assert.False(GameManager.instance.isInBossState);
        Assert.StartsWith("Road_", GroundManager.instance.currentRoad.name);
    }

    [Fact]
    public void J44_AwardLevelInAndBackToTheSameTheme()
    {
        StartFight(LevelType.Normal, 5);
        GameObject door = (GameObject)Object.Instantiate(GroundManager.instance.transportDoor_Award);
        Enter(door.GetComponent<TransportDoor_AwardController>());
        Wait(3.2f);
        Assert.Equal(EndlessModeDifficulty.AwardLevel, GameManager.instance.endlessModeDifficulty);
        Assert.True(Player.transform.position.y > 150);
        Assert.StartsWith("Road_Future_11", GroundManager.instance.currentRoad.name);

        GameObject exit = (GameObject)Object.Instantiate(GroundManager.instance.transportDoor_Award);
        Enter(exit.GetComponent<TransportDoor_AwardController>());
        Wait(1.5f);
        Assert.Equal(EndlessModeDifficulty.Easy, GameManager.instance.endlessModeDifficulty);
        Assert.True(Player.transform.position.y < 50);
        Assert.Equal(ThemeType.FlowerHouse, GroundManager.instance.m_themeType);
    }

    [Fact]
    public void J45_PickupsShieldDragonMagnetCup()
    {
        Play.StoryLevel(1);
        Play.Until(() => Player.m_flags.m_isEquipShield, 8);
        Assert.False(Roads()[1].transform.Find("Magnet").gameObject.activeSelf);
        float hp = Player.m_flags.m_hp;
        Player.OnHurt(20);
        Assert.Equal(hp, Player.m_flags.m_hp);
        Play.Until(() => GameManager.instance.GetAchievementNum(AchievementType.ReceiveCoin) == 10, 3);
        Assert.False(Roads()[1].transform.Find("Cup").gameObject.activeSelf);
    }

    [Fact]
    public void J46_EnergyBoxesCallTheMountAndItTakesTheHits()
    {
        StartFight(LevelType.Normal, 0);
        for (int i = 0; i < 3; i++)
        {
            Touch(Item<MountEnergyBox>());
        }
        Wait(2);
        Assert.NotNull(Player.m_mount);
        Assert.StartsWith("Mount" + MountDataMgr.defaultMountId, Player.m_mount.name);
        Assert.True(Player.m_flags.m_isEquipMount);
        float hp = Player.m_flags.m_hp;
        Wait(2);
        Player.OnHurt(20);
        Assert.Equal(hp, Player.m_flags.m_hp);
    }

    [Fact]
    public void J46_TrialMount()
    {
        StartFight(LevelType.Normal, 0);
        TrialMountTrigger trial = Item<TrialMountTrigger>();
        trial.m_mountID = 2;
        Touch(trial);
        Assert.False(trial.gameObject.activeSelf);
        Wait(2);
        Assert.True(Player.m_flags.m_isTrialMount);
        Assert.IsType<TigerMount>(Player.m_mount);
    }

    [Fact]
    public void J47_TrialHeroSwapsTheModel()
    {
        StartFight(LevelType.Normal, 0);
        TrialRole role = Item<TrialRole>(true);
        role.m_roleID = 2;
        Touch(role);
        Wait(0.1f);
        Assert.Equal(2, GameManager.instance.m_playerID);
        Assert.StartsWith("Player2", Player.m_playerModelTran.name);
        Assert.Equal(1, Player.GetComponentsInChildren<EquipmentController>().Length);
        Assert.Contains(Player.HeadTran, Player.m_playerModelTran.GetComponentsInChildren<Transform>());
    }

    [Fact]
    public void J48_SpringAndBalloonCarryThePlayer()
    {
        StartFight(LevelType.Normal, 0);
        Vector3 p = Player.transform.position;
        Transform path = new GameObject("Path").transform;
        Spline spline = path.gameObject.AddComponent<Spline>();
        spline.m_pathPoint = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            spline.m_pathPoint[i] = new GameObject("P" + i).transform;
            spline.m_pathPoint[i].SetParent(path);
            spline.m_pathPoint[i].position = p + new Vector3(0, i * 3, 2 + i * 5);
        }
        GameObject springGo = new GameObject("Spring");
        springGo.AddComponent<Collider>();
        springGo.transform.SetParent(spline.m_pathPoint[0]);
        Enter(springGo.AddComponent<Spring>());
        Assert.True(Player.m_flags.m_isOnSpring);
        Assert.True(CameraFollow.instace.m_isCloseFollow);
        Wait(0.4f);
        Assert.True(Player.transform.position.y > p.y + 1);
        Wait(1);
        Assert.False(Player.m_flags.m_isOnSpring);

        Balloon balloon = Item<Balloon>();
        balloon.m_handle = new GameObject("Handle").transform;
        balloon.m_handle.SetParent(balloon.transform);
        balloon.m_pathPoint = new[] { new GameObject("B1").transform };
        balloon.m_pathPoint[0].position = balloon.transform.position + new Vector3(0, 5, 10);
        Enter(balloon);
        Assert.True(Player.m_flags.m_isOnBallon);
        Assert.Same(balloon.m_handle, Player.transform.parent);
        Wait(3);
        Assert.False(Player.m_flags.m_isOnBallon);
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void J49_CrossPlaneAndWalkableWall()
    {
        StartFight(LevelType.Normal, 0);
        float y = Player.transform.position.y;
        CrossPlane plane = Item<CrossPlane>();
        plane.m_top = plane.transform;
        plane.transform.position = new Vector3(0, y + 0.1f, Player.transform.position.z);
        Touch(plane);
        Wait(0.1f);
        Assert.False(Player.m_flags.m_isOnCrossPlane);
        plane.transform.position = new Vector3(0, y - 0.1f, Player.transform.position.z);
        Wait(0.1f);
        Assert.True(Player.m_flags.m_isOnCrossPlane);
        plane.gameObject.SendMessage("OnTriggerExit", PlayerCollider);
        Assert.False(Player.m_flags.m_isOnCrossPlane);

        WalkableWall wall = Item<WalkableWall>();
        wall.m_bottom = wall.transform;
        wall.transform.position = new Vector3(0, Player.transform.position.y + 0.5f, Player.transform.position.z);
        Touch(wall);
        Assert.True(Player.m_flags.m_isOnWalkableWall);
        Assert.Equal(wall.transform.position.y, Player.transform.position.y, 2);
        Assert.Equal(1, GameManager.instance.GetAchievementNum(AchievementType.RunOnTheWall));
        wall.gameObject.SendMessage("OnTriggerExit", PlayerCollider);
        Assert.False(Player.m_flags.m_isOnWalkableWall);
    }

    [Fact]
    public void J50_TriggerWakesLightningBallThatHurts()
    {
        StartFight(LevelType.Normal, 0);
        LightningBallController ball = Item<LightningBallController>();
        ball.isOffsetY = true;
        ball.offsetY = 2;
        ball.gameObject.SetActive(false);
        TriggerParentController trigger = Item<TriggerParentController>();
        trigger.targetItem = ball;
        Enter(trigger);
        Assert.True(ball.gameObject.activeSelf);
        Assert.False(trigger.gameObject.activeSelf);
        float hp = Player.m_flags.m_hp;
        Wait(0.5f);
        Assert.Equal(Player.transform.position.y + 2, ball.transform.position.y, 1);
        Enter(ball);
        Assert.Equal(hp - (int)(20 * UImgr.instance.obtacleDifficulty), Player.m_flags.m_hp);
    }

    [Fact]
    public void J51_PetFollowsAndAttacksWithThePlayer()
    {
        PetDataMgr.instance.curPetId = 1;
        StartFight(LevelType.Normal, 0);
        PetController pet = Player.currentPet;
        Assert.StartsWith("Pet1", pet.name);
        Assert.Equal(PlayerDataMgr.instance.GetCurPlayerMaxHp() + PetDataMgr.instance.GetPetMaxHp(1), Player.m_flags.m_maxHp);
        Wait(2);
        Assert.True((pet.transform.position - Player.transform.position).magnitude < 5);
        Do("FightUIPanelMgr.SetAttack");
        Wait(0.2f);
        Assert.Equal(BiontState.Attack, pet.GetComponent<PetStateController>().curState);
    }
}
