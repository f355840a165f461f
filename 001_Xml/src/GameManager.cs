/*
 * Runs the fight scene. Start builds the run when a fight is on: the level's roads, the player on
 * the first road's birth point, the main camera behind it; once the loading screen has opened the
 * HUD (hidden), it shows it, and the HUD's Start calls SetBeginGame. From then on it counts the time, the distance (10 points a metre) and the score,
 * reports challenge counts to AchievementDataMgr, forwards the HUD's jump and attack to the player,
 * offers the revive when the player's hp reaches 0, brings the boss in after the boss warning, and
 * takes the player into and out of the award level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    #region 玩家与镜头
    public PlayerControl Player;
    /// <summary>
    /// 战斗中的角色ID
    /// </summary>
    public int m_playerID;
    public CameraFollow m_mainCameraFollow;
    #endregion

    #region 战斗状态
    public EndlessModeDifficulty endlessModeDifficulty = EndlessModeDifficulty.Easy;
    /// <summary>
    /// 进入Boss模式前的难度，离开Boss后在简单与困难间切换
    /// </summary>
    public EndlessModeDifficulty oldDifficulty = EndlessModeDifficulty.Easy;
    [HideInInspector]
    public bool gameOver;
    [HideInInspector]
    public bool sheildJumpBtn;
    [HideInInspector]
    public bool isInBossState;
    [HideInInspector]
    public bool isInAwardLevel;
    /// <summary>
    /// 游戏开始前为true，SetBeginGame后为false
    /// </summary>
    [HideInInspector]
    public bool stateBeforeBeginGame = true;
    [HideInInspector]
    public bool beginBossMode;
    [HideInInspector]
    public bool isInGayBossTransformstate;
    public bool isFirstMeetGayBoss = true;
    public bool isFirstMeetIceObtacle = true;
    [HideInInspector]
    public bool isExistGoblin;
    /// <summary>
    /// 奖励关是否选用有哥布林的路段
    /// </summary>
    public bool isBornGoblin;
    [HideInInspector]
    public bool outFromAwardLevel;
    [HideInInspector]
    public int reviveTimes;
    [HideInInspector]
    public int enterBossModeNum;
    /// <summary>
    /// 无尽模式中每隔多少路段出现Boss传送门
    /// </summary>
    public int roadNumNeedToEnterBossMode = 10;
    /// <summary>
    /// 本局游戏时间（秒）
    /// </summary>
    [HideInInspector]
    public float gameLastTime;
    /// <summary>
    /// 道具的分数加成比例
    /// </summary>
    public float scoreAdditionProp;
    [HideInInspector]
    public List<int> tempBossAppearIndex = new List<int>();
    /// <summary>
    /// 无尽模式中可出现的Boss（BossType）
    /// </summary>
    public int[] bossAppearIndex = { (int)BossType.GayBoss };
    /// <summary>
    /// Boss预制，以BossType为下标
    /// </summary>
    public GameObject[] bossPrefabs;
    /// <summary>
    /// Boss出现警报后多久出现Boss
    /// </summary>
    public float bossAppearDelay = 2.5f;
    [HideInInspector]
    public Vector3 oldPlayerPos;
    [HideInInspector]
    public GameObject currentBoss;
    [HideInInspector]
    public GameObject curGoblin;
    public GameObject AwardLevelObj;
    public GameObject killBossDialogTheLastCharacter;
    [HideInInspector]
    public List<GameObject> exitTransportDoors = new List<GameObject>();

    /// <summary>
    /// 当前GayBoss出场镜头的最后位置
    /// </summary>
    public Transform gayBossTheLastTran
    {
        get { return currentBoss.GetComponent<GayBossController>().gayBossTheLastTran; }
    }
    #endregion

    private int m_score;
    private float m_runDistance;
    /// <summary>
    /// Sized AchievementType.None + 1 so that every enum value up to None is a valid index.
    /// GetAchievementNum and AddAchievemetnNum index this array directly with (int)type.
    /// </summary>
    private int[] m_achievementNums = new int[(int)AchievementType.None + 1];
    /// <summary>
    /// Multicast delegate. SetAddScoreValue calls it with the running total, not with the amount
    /// just added.
    /// </summary>
    private Callback_Void_I m_scoreListener;
    /// <summary>
    /// Kept here because the combined list is assigned, not added, to the current mount's
    /// m_hpCallBack. Each add or remove rebuilds the mount's callback from this list.
    /// </summary>
    private Callback_Void_FF m_mountHpListener;
    /// <summary>
    /// Set when entering the award level and restored when leaving it, so the run returns to the
    /// difficulty it had before.
    /// </summary>
    private EndlessModeDifficulty difficultyBeforeAwardLevel;
    /// <summary>
    /// Keeps Update from starting a new revive coroutine on every frame while hp stays at or below
    /// 0. It is cleared on any frame with hp above 0, so a later death can show the panel again.
    /// </summary>
    private bool isShowRevive;

    void Awake()
    {
        // The last GameManager to wake becomes the shared instance. Other scripts, such as
        // PetController, reach the fight through it.
        instance = this;
    }

    void Start()
    {
        //战斗只在战斗场景中创建，主城的Managers不创建
        if (UImgr.isInFighting && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != UImgr.mainCitySceneName)
        {
            // Runs at most once per GameManager, because Start is its only caller.
            SetInitFight();
        }
    }

    /// <summary>
    /// 创建路段和玩家（战斗界面在加载界面关闭后由LoadingPanelMgr.loadingCallBack打开）
    /// </summary>
    void SetInitFight()
    {
        // 教学关（25、26）用0号英雄，与PlayerControl显示的模型一致
        int levelId = UImgr.instance.GetCurLevelId();
        // Levels 25 and 26 always fight with hero 0, whatever hero is selected.
        m_playerID = levelId == 25 || levelId == 26 ? 0 : PlayerDataMgr.instance.curPlayerId;
        for (int i = 0; i < bossAppearIndex.Length; i++)
        {
            // Copies the configured boss list into the working list. The list is appended to, not
            // cleared first.
            tempBossAppearIndex.Add(bossAppearIndex[i]);
        }
        // Level data is loaded and the roads are built before the player is placed, because
        // placement reads currentRoad.
        GroundManager.Instance.LoadLevelInfo();
        GroundManager.Instance.CreateAllRoad();
        Player.Initialize();
        // With no birth point, the player keeps its scene position.
        if (GroundManager.Instance.currentRoad.birthTran != null)
        {
            Player.transform.position = GroundManager.Instance.currentRoad.birthTran.position;
        }
        // Start position of the run. It is taken again when a boss spawns and when leaving the
        // award level in endless mode.
        oldPlayerPos = Player.transform.position;
        // Called after the player has moved, so the camera snaps behind the new position rather
        // than the scene position.
        m_mainCameraFollow.Refollow();
    }

    void Update()
    {
        // Nothing is counted before SetBeginGame clears stateBeforeBeginGame, after game over, or
        // after a win.
        if (!UImgr.isInFighting || stateBeforeBeginGame || gameOver || Player.m_flags.isWin)
        {
            return;
        }
        // While the player is dead, time and distance stand still. The revive panel is scheduled
        // only once per death.
        if (Player.m_flags.m_hp <= 0)
        {
            if (!isShowRevive)
            {
                isShowRevive = true;
                StartCoroutine(SetDelayShowRevivePanel());
            }
            return;
        }
        isShowRevive = false;
        gameLastTime += Time.deltaTime;

        // Score is given only when a whole metre is crossed, and the fraction carries over.
        // Example: distance 9.8, speed 8, deltaTime 0.05 adds 0.4 to reach 10.2. Then oldmeter is
        // 9, the new whole value is 10, so meter is 1 and one metre's worth of NormalDistance
        // points is added.
        int oldmeter = (int)m_runDistance;
        m_runDistance += Player.GetMoveSpeed() * Time.deltaTime;
        int meter = (int)m_runDistance - oldmeter;
        if (meter > 0)
        {
            // Goes through SetAddScoreValue rather than AddScore, so distance points raise no
            // floating popup at the player.
            SetAddScoreValue(meter * (int)TypeScoreValue.NormalDistance);
            AddAchievemetnNum(AchievementType.RunDistance, meter);
        }
    }

    IEnumerator SetDelayShowRevivePanel()
    {
        // Waits one second, then checks hp again. If the player has regained hp in that time, no
        // panel opens.
        yield return new WaitForSeconds(1f);
        if (Player.m_flags.m_hp <= 0)
        {
            RevivePanel.SetOpenSelf();
        }
    }

    public static bool GetIsPlayer(Collider other)
    {
        // Compares the collider's layer index with the index looked up by the Player layer name.
        return other.gameObject.layer == LayerMask.NameToLayer(Layers.Player);
    }

    #region 分数与金币
    public int GetScore()
    {
        return m_score;
    }

    /// <summary>
    /// 跑过的距离（米）
    /// </summary>
    public float GetRunDistance()
    {
        return m_runDistance;
    }

    /// <summary>
    /// 加分，并在玩家处显示所加的分数
    /// </summary>
    public void AddScore(int score)
    {
        // The floating number needs both the HUD and a main camera to find the player's screen
        // point. The score itself is added either way.
        if (FightUIPanelMgr.instance != null && Camera.main != null)
        {
            FightUIPanelMgr.instance.SetAddScore(Camera.main.WorldToScreenPoint(Player.transform.position), score);
        }
        SetAddScoreValue(score);
    }

    void SetAddScoreValue(int score)
    {
        // Notifies listeners after the total has changed.
        m_score += score;
        if (m_scoreListener != null)
        {
            m_scoreListener(m_score);
        }
    }

    /// <summary>
    /// Coins do not touch m_score. They only show on the HUD and count toward the ReceiveCoin
    /// challenge.
    /// </summary>
    public void AddCoin(int coin)
    {
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetAddCoin(coin);
        }
        AddAchievemetnNum(AchievementType.ReceiveCoin, coin);
    }

    public int GetAchievementNum(AchievementType type)
    {
        return m_achievementNums[(int)type];
    }

    /// <summary>
    /// 记录成就次数并通知成就管理
    /// </summary>
    public void AddAchievemetnNum(AchievementType type, int num)
    {
        // The running total, not the increment, is passed to SetRefresh.
        m_achievementNums[(int)type] += num;
        if (AchievementDataMgr.instance != null)
        {
            AchievementDataMgr.instance.SetRefresh(type, m_achievementNums[(int)type]);
        }
    }
    #endregion

    #region 监听
    public void AddScoreListener(Callback_Void_I listener)
    {
        // Standard delegate combine. Adding the same listener twice makes it fire twice, and each
        // remove takes away one occurrence.
        m_scoreListener += listener;
    }

    public void RemoveScoreListener(Callback_Void_I listener)
    {
        m_scoreListener -= listener;
    }

    public void AddMountEnergyListener(Callback_Void_FF listener)
    {
        // Attached straight to the player's callback; nothing is stored here. These listeners
        // follow the player object, not the mount.
        Player.m_mounteneryChangeCallback += listener;
    }

    public void RemoveMountEnergyListener(Callback_Void_FF listener)
    {
        Player.m_mounteneryChangeCallback -= listener;
    }

    /// <summary>
    /// 坐骑血量监听，挂到当前坐骑上，换坐骑后由GameActor.EquipMount再次添加
    /// </summary>
    public void AddMountHpListener(Callback_Void_FF listener)
    {
        // Removing first means repeated adds of the same listener do not stack into duplicate
        // calls.
        m_mountHpListener -= listener;
        m_mountHpListener += listener;
        if (Player.m_mount != null)
        {
            Player.m_mount.m_hpCallBack = m_mountHpListener;
        }
    }

    public void RemoveMountHpListener(Callback_Void_FF listener)
    {
        // After removing, the mount's callback is reassigned so it also drops the listener. If the
        // list empties, the mount's callback becomes null.
        m_mountHpListener -= listener;
        if (Player.m_mount != null)
        {
            Player.m_mount.m_hpCallBack = m_mountHpListener;
        }
    }
    #endregion

    #region 操作
    public void SetBeginGame()
    {
        stateBeforeBeginGame = false;
        // A boss level with no boss chosen falls back to GayBoss. It plays the boss music and
        // starts the warning and spawn sequence; other levels get the theme music.
        if (UImgr.instance.currentLevelType == LevelType.Boss)
        {
            if (BossDataMgr.instance.currentBossType == BossType.None)
            {
                BossDataMgr.instance.currentBossType = BossType.GayBoss;
            }
            isInBossState = true;
            beginBossMode = true;
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.BGMFightBoss], MusicType.BGM);
            SetShowBossWarning();
        }
        else
        {
            SetPlayBGM();
        }
    }

    /// <summary>
    /// Both the player's own Jump and its state machine's Jump are called, in that order. Attack
    /// follows the same pattern.
    /// </summary>
    public void Jump()
    {
        Player.Jump();
        Player.m_stateMachine.Jump();
    }

    public void Attack()
    {
        Player.Attack();
        Player.m_stateMachine.Attack();
    }

    public void SetDelayDestroyObj(GameObject go, float time)
    {
        // The coroutine runs on GameManager. If this object is destroyed or deactivated before the
        // time passes, go is left in place.
        StartCoroutine(SetDestroyObj(go, time));
    }

    IEnumerator SetDestroyObj(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(go);
    }

    /// <summary>
    /// 试用角色的提示
    /// </summary>
    public void SetGuideTrialRoleInfo(Vector3 pos)
    {
        TrailRolePanel.SetOpenSelf();
    }

    /// <summary>
    /// 技能动画结束时的技能音效（阿里与娜瓦有）
    /// </summary>
    public void SetPlayRoleSkillMusic()
    {
        // Only m_testRoleID 0 and 1 have a skill sound; other ids play nothing.
        if (Player.m_testRoleID == 0)
        {
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundAlySkill], MusicType.Sound);
        }
        else if (Player.m_testRoleID == 1)
        {
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundNawaSkill], MusicType.Sound);
        }
    }

    /// <summary>
    /// 按场景主题播放战斗背景音乐
    /// </summary>
    public void SetPlayBGM()
    {
        // The theme value is used directly as an index into audioClipsFight. Any theme past
        // BGMFightThird falls back to BGMFightOne, so a theme equal to BGMFightThird + 1 plays
        // BGMFightOne.
        int theme = (int)GroundManager.instance.m_themeType;
        if (theme > (int)MusicClipFight.BGMFightThird)
        {
            theme = (int)MusicClipFight.BGMFightOne;
        }
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[theme], MusicType.BGM);
    }
    #endregion

    #region 传送门与镜头
    public void SetShowEnterTransportEffect()
    {
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetShowSpeedLine();
        }
    }

    /// <summary>
    /// 进入传送门时镜头只显示玩家
    /// </summary>
    public void SetCameraCullingWhenEnterAwardLevel()
    {
        // The mask has a single bit set, so only objects on the Player layer are rendered.
        m_mainCameraFollow.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer(Layers.Player);
    }

    /// <summary>
    /// 传送表现的第一步：镜头挂到玩家的传送节点上
    /// </summary>
    public void SetCameraFirstStepInTransportShowState()
    {
        // Following stops before the camera is parented, so the follow logic does not move it away
        // from the transport point's zero local pose.
        m_mainCameraFollow.StopFollow();
        m_mainCameraFollow.transform.SetParent(Player.transportShowFirstPoint);
        m_mainCameraFollow.transform.localPosition = Vector3.zero;
        m_mainCameraFollow.transform.localRotation = Quaternion.identity;
    }

    public void SetResetCameraCullingWhenEnterBossLevel()
    {
        // -1 sets every bit, so all layers render again. The camera is then unparented and made to
        // follow the player again, undoing both of the steps above.
        m_mainCameraFollow.GetComponent<Camera>().cullingMask = -1;
        m_mainCameraFollow.transform.SetParent(null);
        m_mainCameraFollow.Refollow();
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetDisappearSpeedLine();
        }
    }

    /// <summary>
    /// Boss出现警报，之后Boss出场
    /// </summary>
    public void SetShowBossWarning()
    {
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetBossAppearFunc();
        }
        StartCoroutine(SetBornBoss());
    }

    IEnumerator SetBornBoss()
    {
        // Waits bossAppearDelay seconds. A boss type past the end of bossPrefabs, or an empty
        // slot, logs an error and spawns nothing.
        yield return new WaitForSeconds(bossAppearDelay);
        int bosstype = (int)BossDataMgr.instance.currentBossType;
        GameObject prefab = bosstype < bossPrefabs.Length ? bossPrefabs[bosstype] : null;
        if (prefab == null)
        {
            Debug.LogError("没有Boss预制：" + BossDataMgr.instance.currentBossType);
            yield break;
        }
        // Records where the player stood when the boss came in.
        oldPlayerPos = Player.transform.position;
        currentBoss = Instantiate(prefab) as GameObject;
        // The boss camera takes over and the main follow camera is switched off until something
        // turns it back on.
        GameHelper.SetActiveSafely(BossCameraController.instance.gameObject, true);
        GameHelper.SetActiveSafely(m_mainCameraFollow.gameObject, false);
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetShowBossIntroduction();
        }
        // Waits one frame so the boss's Start has run before its state is changed to Show.
        yield return null;   //Boss的Start已运行（Idle），开始出场
        currentBoss.GetComponent<BaseBossController>().esController.SetChangeState(BiontState.Show);
    }

    /// <summary>
    /// 进入或离开奖励关（奖励传送门，或三号角色的技能）
    /// </summary>
    public void SetTriggerTransportDoor_Award()
    {
        // Without the HUD the call does nothing, neither entering nor leaving, because both paths
        // run HUD coroutines.
        if (FightUIPanelMgr.instance == null)
        {
            return;
        }
        // The call toggles: if not in the award level it enters and saves the current difficulty;
        // otherwise it leaves and restores that difficulty.
        if (endlessModeDifficulty != EndlessModeDifficulty.AwardLevel)
        {
            difficultyBeforeAwardLevel = endlessModeDifficulty;
            endlessModeDifficulty = EndlessModeDifficulty.AwardLevel;
            isInAwardLevel = true;
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundEnterAwardLevel], MusicType.Sound);
            StartCoroutine(FightUIPanelMgr.instance.SetShowEnterAwardLevelWarning());
            StartCoroutine(SetEnterAwardLevel());
        }
        else
        {
            endlessModeDifficulty = difficultyBeforeAwardLevel;
            isInAwardLevel = false;
            // True only in endless mode, which is also the only mode where SetLeaveAwardLevel
            // moves the player back.
            outFromAwardLevel = UImgr.instance.currentLevelType == LevelType.Endless;
            Player.m_flags.canCDInSkillState = true;
            StartCoroutine(SetLeaveAwardLevel());
        }
    }

    IEnumerator SetLeaveAwardLevel()
    {
        // Waits for the HUD's leave transition, passing the restored difficulty as an int, before
        // moving the player.
        yield return StartCoroutine(FightUIPanelMgr.instance.SetLeaveTransportDoor((int)endlessModeDifficulty));
        if (UImgr.instance.currentLevelType == LevelType.Endless)
        {
            //无尽模式回到新路段的出生点，同Boss传送门
            Player.transform.position = GroundManager.instance.currentRoad.birthTran.position;
            oldPlayerPos = Player.transform.position;
            Player.transform.forward = Vector3.forward;
            Player.m_rigid.useGravity = true;
        }
    }

    IEnumerator SetEnterAwardLevel()
    {
        // For the whole HUD transition, the jump button is blocked, the player is stopped and
        // gravity is off, so the player hangs in place.
        sheildJumpBtn = true;
        Player.m_physics.m_moveSpeed = 0;
        Player.m_rigid.useGravity = false;
        SetShowEnterTransportEffect();
        SetCameraCullingWhenEnterAwardLevel();
        // Waits for the HUD's enter transition; the lines after it run only once it has finished.
        yield return StartCoroutine(FightUIPanelMgr.instance.SetEnterTransportDoor((int)EndlessModeDifficulty.AwardLevel));
        SetResetCameraCullingWhenEnterBossLevel();
        Player.m_rigid.useGravity = true;
        // Speed is reset to m_originalMoveSpeed, not to whatever speed the player had before
        // entering.
        Player.m_physics.m_moveSpeed = Player.m_physics.m_originalMoveSpeed;
        sheildJumpBtn = false;
    }
    #endregion
}
