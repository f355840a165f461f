// Jobs J71-J78: data loaders and utilities, started after boot the way the game or a scene holds them.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises data loaders and small game utilities: the achievement, level-star, skill, road and
/// rank tables; the achievement draw pool; sprite lookup by name; numeral, array, random, angle,
/// transform and delay helpers; the guide manager singleton; swipes on hero select; texture,
/// rotation, particle, auto-hide and tween components; sort order and screen adapters; and the blur
/// manager. Components are added to inactive objects from Spawn, their fields set, and only then
/// activated, so their start-up code sees the set values. Wait advances the frames, and
/// Time.timeScale is changed to check what runs on scaled and unscaled time. Field reads private
/// members by reflection where a loader keeps its tables.
/// </summary>
public class UtilityTests : GameTest
{
    /// <summary>
    /// Looks up an instance field by name, public or not, and returns its value; with a misspelt
    /// name GetField returns null and the GetValue call throws NullReferenceException.
    /// </summary>
    static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    // A scene object: built inactive so its inspector values are in place before Awake/OnEnable, and kept
    // through the start scene's switch to "main" so the frames of the test reach it.
    static GameObject Spawn(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        Object.DontDestroyOnLoad(go);
        return go;
    }

    [Fact]
    public void J71_DataTables_LoadThroughTheGameLoaders()
    {
        // A tenth of a second lets boot load the tables before they are read.
        Wait(0.1f);
        List<Achievement> pool = AchievementDataMgr.instance.allAchievements;
        Assert.Equal(10, pool.Count);
        // Every achievement has at least two description lines and a positive target count.
        Assert.All(pool, a => Assert.True(a.description.Count >= 2 && a.count > 0));

        LevelStar first = LevelStarDataMgr.instance.GetLevelStarStandar(0);
        // Row 0 is level 1 with star thresholds 2000, 4000 and 6000, and row 26 is level 27, so
        // row n holds level n + 1.
        Assert.Equal(new[] { 1, 2000, 4000, 6000 }, new[] { first.levelId, first.firstStarStandar, first.secondStarStandar, first.thirdStarStandar });
        Assert.Equal(27, LevelStarDataMgr.instance.GetLevelStarStandar(26).levelId);

        PlayerSkill hero0 = PlayerSkillManager.Instance.GetPlayerSkill(0);
        // Skill timings are floats, compared to 4 decimal places.
        Assert.Equal(0.2f, hero0.groundeAttack[0].hitPoint[0], 4);
        Assert.Equal(0.15f, hero0.groundeAttack[0].effectStartTime[0], 4);
        // Heroes 0 to 3 each carry their own index in playerI.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(i, PlayerSkillManager.Instance.GetPlayerSkill(i).playerI));

        GroundManager ground = Spawn("GroundManager").AddComponent<GroundManager>();
        // LoadLevelInfo is called by hand on the still inactive GroundManager, filling the private
        // arrays read next.
        ground.LoadLevelInfo();
        LevelRoadInfo[] levels = (LevelRoadInfo[])Field(ground, "m_levelRoadInfo");
        Assert.Equal(new[] { 2, 3, 4, 5, 9 }, levels[0].roadIndexArr);
        RoadInfo[] themes = (RoadInfo[])Field(ground, "m_roadInfoArr");
        // Key 2 of the first theme's roadInfoDic lists 1201, 1202, 1301 and 1302.
        Assert.Equal(new[] { 1201, 1202, 1301, 1302 }, themes[0].roadInfoDic[2]);

        // The rank data starts at stage 3, which isn't the final rank.
        Assert.Equal(3, RankDataMgr.instance.curRankStage);
        Assert.False(RankDataMgr.instance.GetIsFinalRank());
    }

    [Fact]
    public void J71_DataTables_ReadTheSameOnAPhoneWhoseDecimalIsAComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // In de-DE the decimal separator is a comma, so the value 3.5 has to come out the same
        // whatever the current culture; the finally restores the culture for the tests that
        // follow.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(3.5f, PlayerSkillManager.Instance.GetPlayerSkill(0).groundeAttack[0].damageDistance);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void J71_ChallengePool_DrawsEachOnceThenRunsOutUntilRefilled()
    {
        Wait(0.1f);
        // The draw writes to FightUIPanelMgr's achievement text and panel, so a live GameManager
        // and those three fields are set up before the first draw.
        Spawn("GameManager").AddComponent<GameManager>().gameObject.SetActive(true);
        GameObject fight = new GameObject("FightUIPanelMgr");
        FightUIPanelMgr fightUI = fight.AddComponent<FightUIPanelMgr>();
        fightUI.achievementPanel = new GameObject("AchievementPanel");
        fightUI.achievementSchdule = new GameObject("Schdule").AddComponent<RectTransform>();
        fightUI.achievementDiscription = new GameObject("Discription").AddComponent<Text>();
        AchievementDataMgr mgr = AchievementDataMgr.instance;

        // SetInitInfo fills the pool; each of the N draws must give an id not drawn before, set
        // curAchievementId to it and start the HUD text with its first description line.
        mgr.SetInitInfo();
        HashSet<int> drawn = new HashSet<int>();
        for (int i = 0; i < mgr.allAchievements.Count; i++)
        {
            Achievement a = mgr.GetOneAchievement();
            Assert.True(drawn.Add(a.achievementId));
            Assert.Equal(a.achievementId, (int)AchievementDataMgr.curAchievementId);
            Assert.StartsWith(a.description[0], fightUI.achievementDiscription.text);
        }
        // Sorted, the drawn ids equal the table's ids in table order, so each achievement came out
        // exactly once.
        Assert.Equal(mgr.allAchievements.Select(a => a.achievementId), drawn.OrderBy(x => x));

        // With the pool empty the draw returns null, resets curAchievementId to None and hides the
        // panel; a second SetInitInfo refills the pool.
        Assert.Null(mgr.GetOneAchievement());
        Assert.Equal(AchievementType.None, AchievementDataMgr.curAchievementId);
        Assert.False(fightUI.achievementPanel.activeSelf);

        mgr.SetInitInfo();
        Assert.NotNull(mgr.GetOneAchievement());
    }

    [Fact]
    public void J73_SpritesByName_FoundOrNull()
    {
        GameObject go = Spawn("ImageMgr");
        ImageMgr images = go.AddComponent<ImageMgr>();
        Sprite coin = new Sprite { name = "icon_coin" };
        // The sprite array is set before activation so ImageMgr starts with it; SetSprite matches
        // sprites by name.
        images.imagesSprite = new[] { coin, new Sprite { name = "icon_star" } };
        go.SetActive(true);

        Image image = new GameObject("Icon").AddComponent<Image>();
        image.SetSprite("icon_coin");
        Assert.Same(coin, image.sprite);
        // An unknown name leaves the image with no sprite rather than keeping the previous one.
        image.SetSprite("no_such_sprite");
        Assert.Null(image.sprite);
    }

    [Fact]
    public void J73_StaticTools_NumeralsArraysRandomAndDelays()
    {
        // Two-digit and one-digit numbers convert; 100 gives an empty string.
        Assert.Equal("二十五", "25".SetStringToChinese());
        Assert.Equal("十", "10".SetStringToChinese());
        Assert.Equal("七", "7".SetStringToChinese());
        Assert.Equal("", "100".SetStringToChinese());
        Assert.Equal(new[] { 2, 3, 4 }, "2;3;4".ToIntArr(';'));
        Assert.Equal(new[] { 0.5f, 2f }, "0.5;2".ToFloatArr(';'));
        // GetAddRandom(1) gives 1, and in 50 draws GetAddRandom(5) stays within 5 to 14.
        Assert.Equal(1, Tool.GetAddRandom(1));
        for (int i = 0; i < 50; i++) Assert.InRange(Tool.GetAddRandom(5), 5, 14);
        // Degrees to radians and back returns 180 to 3 decimals.
        Assert.Equal(180f, Tool.GetRadianToAngle(Tool.GetAngleToRadian(180f)), 3);

        GameObject parent = Spawn("Parent");
        parent.transform.position = new Vector3(10, 0, 0);
        Transform child = new GameObject("Child").transform;
        child.SetParent(parent.transform);
        // SetPositionX sets the world x: 12 with the parent at x 10 leaves a local x of 2.
        child.SetPositionX(12);
        Assert.Equal(2f, child.localPosition.x, 4);
        // ChangeChildLayer reaches the child as well; the UI layer is layer 5.
        Tools.ChangeChildLayer(parent.transform, LayerMask.NameToLayer("UI"));
        Assert.Equal(5, child.gameObject.layer);

        parent.SetActive(true);
        // The parent is activated first so the new BasicScript can run coroutines.
        MonoBehaviour host = parent.AddComponent<BasicScript>();
        int scaled = 0, unscaled = 0;
        // Paused, the 0.5 s delay on scaled time hasn't fired after a second while the unscaled
        // one has; after ResumeGame the scaled one fires within another second.
        Tools.PauseGame();
        host.SetCoroutine(() => scaled++, 0.5f);
        host.SetCoroutine(() => unscaled++, 0.5f, true);
        Wait(1);
        Assert.Equal(new[] { 0, 1 }, new[] { scaled, unscaled });
        Tools.ResumeGame();
        Wait(1);
        Assert.Equal(1, scaled);
    }

    [Fact]
    public void J74_Singleton_HeroSelectMakesTheOneGuideManager()
    {
        Wait(4);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(1);
        // Entering hero select creates the guide manager, and the one found in the scene is the
        // same object as GuideMgr.Instance.
        Assert.Same(Object.FindObjectOfType<GuideMgr>(), GuideMgr.Instance);
    }

    [Fact]
    public void J77_Swipe_SwitchesTheHeroAndTurnsTheEquipmentPreview()
    {
        Play.HeroSelect(4);
        // A drag of 30 is too short to change hero; -200 moves to hero 1 like the right arrow, and
        // 200 back to hero 0.
        Do("drag 30");
        Assert.Equal(0, PlayerDataMgr.instance.curTempPlayerId);
        // Coins are added first, so that an unchanged level of item 1002 and an unchanged coin
        // count after the refused upgrade show nothing was spent.
        LItemManager.Instance.AddItem(2, 32000);
        Do("drag -200");    // as the right arrow
        Assert.Equal(1, PlayerDataMgr.instance.curTempPlayerId);
        Assert.True(AllRoleMgr.instance.players[1].activeSelf);
        // the hero isn't owned: no upgrade while the camera moves to it
        Assert.Throws<System.ArgumentException>(() => Do("PlayerPropertyPanelMgr.SetUpgradeProperty"));
        Assert.Equal(1, LItemManager.Instance.GetItem(1002).level);
        Assert.Equal(32000, LItemManager.Instance.GetItem(2).Count);
        Wait(1);
        Do("drag 200");
        Assert.Equal(0, PlayerDataMgr.instance.curTempPlayerId);

        Wait(1);
        // In the equipment preview the same drag turns cameraParent by 20 to 40 degrees, and a
        // second later it is back at its starting angle.
        Do("SelectRolePanelMgr.SetToStateMode");
        Wait(1);
        Transform preview = SceneAndCameraManager.instance.cameraParent;
        float before = preview.localEulerAngles.y;
        Do("drag 200");
        Assert.InRange(preview.localEulerAngles.y - before, 20f, 40f);    // turned, and turning back once let go
        Wait(1);
        Assert.Equal(before, preview.localEulerAngles.y, 2);
        // No exception was recorded while the swipes and camera moves ran.
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void J75_TextureOffset_ScalesTheTextureToOneFrame()
    {
        GameObject go = Spawn("Flipbook");
        Renderer r = go.AddComponent<MeshRenderer>();
        TextureOffset flip = go.AddComponent<TextureOffset>();
        // A 4 by 2 sheet: each frame is a quarter of the width and half the height, so the texture
        // scale becomes (0.25, 0.5).
        flip.SizeX = 4;
        flip.SizeY = 2;
        go.SetActive(true);
        Wait(0.4f);
        Assert.Equal(new Vector2(0.25f, 0.5f), r.material.GetTextureScale("_MainTex"));
    }

    [Fact]
    public void J75_SpinAndParticles_KeepGoingWhilePausedOnUnscaledTime()
    {
        GameObject go = Spawn("Spin");
        AutoRotate spin = go.AddComponent<AutoRotate>();
        // Both objects spin at 90 degrees a second around Y; only the second one has
        // m_isIgnoreTimeScale turned off.
        spin.m_speed = 90;
        spin.m_axis = new[] { Axis.Y };
        ParticleSystem ps = go.AddComponent<ParticleSystem>();
        go.AddComponent<ParticleUnScaledTime>();
        GameObject scaledGo = Spawn("ScaledSpin");
        AutoRotate scaledSpin = scaledGo.AddComponent<AutoRotate>();
        scaledSpin.m_speed = 90;
        scaledSpin.m_axis = new[] { Axis.Y };
        scaledSpin.m_isIgnoreTimeScale = false;
        go.SetActive(true);
        scaledGo.SetActive(true);

        // With time scale 0 for a second, the spin that ignores time scale turns about 90 degrees
        // (80 to 91 allows for frame steps), the scaled one stays at 0, and the particles on
        // unscaled time advance 1 s.
        Time.timeScale = 0;
        Wait(1);
        Assert.InRange(go.transform.eulerAngles.y, 80f, 91f);
        Assert.Equal(0f, scaledGo.transform.eulerAngles.y, 3);
        Assert.Equal(1f, ps.time, 2);
    }

    [Fact]
    public void J75_AutoHideAndTweensOnEnable_RestartOnEachEnable()
    {
        GameObject hideGo = Spawn("AutoHide");
        hideGo.AddComponent<AutoHide>();
        hideGo.SetActive(true);
        // Hidden between 1.5 and 2.2 s after enabling; enabled again, the timer restarts, so at
        // 1.5 s it is still shown.
        Wait(1.5f);
        Assert.True(hideGo.activeSelf);
        Wait(0.7f);
        Assert.False(hideGo.activeSelf);
        hideGo.SetActive(true);
        Wait(1.5f);
        Assert.True(hideGo.activeSelf);

        GameObject moveGo = Spawn("DoMove");
        moveGo.transform.localPosition = new Vector3(1, 0, 0);
        DoMoveControl move = moveGo.AddComponent<DoMoveControl>();
        // After a 0.5 s delay on unscaled time the object moves by addLocalMoveV3 even with time
        // scale 0: (1, 0, 0) plus (0, 10, 0) gives (1, 10, 0).
        move.addLocalMoveV3 = new Vector3(0, 10, 0);
        move.delayTime = 0.5f;
        move.isUnscaled = true;
        moveGo.SetActive(true);
        Time.timeScale = 0;
        Wait(2);
        Assert.Equal(new Vector3(1, 10, 0), moveGo.transform.localPosition);
        Time.timeScale = 1;
        // Disabling and enabling again returns it to its start position at once, before the move
        // replays.
        moveGo.SetActive(false);
        moveGo.SetActive(true);
        Assert.Equal(new Vector3(1, 0, 0), moveGo.transform.localPosition);

        GameObject scaleGo = Spawn("DoScale");
        DoScaleControl scale = scaleGo.AddComponent<DoScaleControl>();
        scale.initScaleV3 = Vector3.one;
        // Two 0.5 s steps, 1 to 2 then 2 to 3, done within the 1.5 s wait.
        scale.scaleAniConfig = new List<DoScaleControl.ScaleConfig>
        {
            new DoScaleControl.ScaleConfig { endScaleV3 = new Vector3(2, 2, 2), time = 0.5f, delayTime = 0 },
            new DoScaleControl.ScaleConfig { endScaleV3 = new Vector3(3, 3, 3), time = 0.5f, delayTime = 0 },
        };
        scaleGo.SetActive(true);
        Wait(1.5f);
        Assert.Equal(new Vector3(3, 3, 3), scaleGo.transform.localScale);
        // Re-enabling resets the scale to initScaleV3; disabling mid-tween stops it, so the scale
        // read then holds for the next second.
        scaleGo.SetActive(false);
        scaleGo.SetActive(true);
        Assert.Equal(Vector3.one, scaleGo.transform.localScale);
        Wait(0.2f);
        scaleGo.SetActive(false);
        Vector3 stopped = scaleGo.transform.localScale;
        Wait(1);
        Assert.Equal(stopped, scaleGo.transform.localScale);
    }

    [Fact]
    public void J75_SortOrderAndScreenAdapters_OnlyFourThreeScreensMove()
    {
        GameObject ui = Spawn("UiDepth");
        // order 7 makes the UI object carry a Canvas with overrideSorting on and sortingOrder 7;
        // with isUI false, order 3 goes to the child's renderer instead.
        ui.AddComponent<UiDepth>().order = 7;
        GameObject world = Spawn("WorldDepth");
        UiDepth worldDepth = world.AddComponent<UiDepth>();
        worldDepth.isUI = false;
        worldDepth.order = 3;
        GameObject child = new GameObject("Mesh");
        child.transform.SetParent(world.transform);
        Renderer childRenderer = child.AddComponent<MeshRenderer>();
        ui.SetActive(true);
        world.SetActive(true);
        Wait(0.05f);
        Canvas canvas = ui.GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        Assert.Equal(7, canvas.sortingOrder);
        Assert.Equal(3, childRenderer.sortingOrder);

        // At the starting screen width the adapters put Wide at the origin and turn start size 0.5
        // into 1; with screenWidth 960 a copy takes specialTran's (3, 4, 0) and keeps 0.5.
        Transform special = Spawn("Special").transform;
        special.localPosition = new Vector3(3, 4, 0);
        GameObject wide = Spawn("Wide");
        wide.AddComponent<AdjustPosScreen>().specialTran = special;
        ParticleSystem wideParticles = wide.AddComponent<ParticleSystem>();
        wide.AddComponent<AdjustParticleScreen>().startSize = 0.5f;
        wide.SetActive(true);
        Wait(0.05f);
        Assert.Equal(Vector3.zero, wide.transform.localPosition);
        Assert.Equal(1f, wideParticles.startSize);

        UImgr.instance.screenWidth = 960;
        // The copy of an active object runs its adapters again under the new width;
        // DontDestroyOnLoad keeps it the way Spawn does.
        GameObject narrow = (GameObject)Object.Instantiate(wide);
        Object.DontDestroyOnLoad(narrow);
        Wait(0.05f);
        Assert.Equal(special.localPosition, narrow.transform.localPosition);
        Assert.Equal(0.5f, narrow.GetComponent<ParticleSystem>().startSize);
    }

    [Fact]
    public void J76_BlurBehindUI_ShownAndClosedOnTheCameras()
    {
        // ShowBlurEffect gives each listed camera an enabled BlurBehind using the manager's
        // shader; CloseBlurEffect disables that component but leaves it on the camera.
        BlurMgr mgr = BlurMgr.Instance;
        Camera cam = Spawn("Camera").AddComponent<Camera>();
        cam.gameObject.SetActive(true);

        mgr.SetBlurCameras(new List<Camera> { cam });
        mgr.ShowBlurEffect();
        BlurBehind blur = cam.GetComponent<BlurBehind>();
        Assert.True(blur.enabled);
        Assert.Same(mgr._blurShader, blur.blurShader);
        mgr.CloseBlurEffect();
        Assert.False(blur.enabled);

        // CameraMgr supplies the camera; the visibility messages sent by hand make BlurUI reuse
        // the same BlurBehind, enabling it and then disabling it.
        CameraMgr cameraMgr = Spawn("CameraMgr").AddComponent<CameraMgr>();
        cameraMgr.myCamera = cam.gameObject;
        cameraMgr.gameObject.SetActive(true);
        GameObject panel = Spawn("BlurredPanel");
        panel.AddComponent<BlurUI>();
        panel.SetActive(true);
        panel.SendMessage("OnBecameVisible", null);
        Assert.Same(blur, cam.GetComponent<BlurBehind>());
        Assert.True(blur.enabled);
        panel.SendMessage("OnBecameInvisible", null);
        Assert.False(blur.enabled);
    }
}
