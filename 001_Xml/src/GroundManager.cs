/*
 * Builds and maintains a runner-style track out of road segment prefabs loaded from Resources
 * under "Road/{theme}/Road_{theme}_{id}". LoadLevelInfo parses two XML assets into a per-level
 * table and a per-theme table of difficulty to segment IDs, and it must run before CreateAllRoad
 * in non-test modes. CreateAllRoad places the first segment at the origin, either directly or
 * through SetLoadInitRoad for endless and boss runs. After that, FixedUpdate calls CreateNewRoad
 * whenever too few segments lie ahead, and LoadNewRoad takes IDs from m_roadNumList, loads them
 * asynchronously and chains each new segment onto the previous one's EndPoint. EnterRoad tracks
 * the player's segment, spawns transport doors and destroys old segments, while SetLoadAwardRoad
 * swaps to an award track and back, using the old* fields and temp lists as saved state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using DG.Tweening;
using Mono.Xml;
using UnityEngine;

public class GroundManager : MonoBehaviour
{
    #region 单件

    /// <summary>
    /// Backing field, assigned in Awake; the Instance getter only searches the scene if this is
    /// still null.
    /// </summary>
    public static GroundManager instance;

    /// <summary>
    /// Lazy accessor: when no instance is set yet, it looks up the "Managers/GroundManager" object
    /// and takes its GroundManager component.
    /// </summary>
    public static GroundManager Instance
    {
        get
        {
            if (instance == null) instance = GameObject.Find("Managers/GroundManager").GetComponent<GroundManager>();
            return instance;
        }
    }

    #endregion

    public GameObject m_bossRoad;

    #region 字段

    #region 测试需要字段

    /// <summary>
    /// Theme used in every resource path; the inspector sets it in test mode, and level data or a
    /// random pick sets it otherwise.
    /// </summary>
    [HideInInspector] public ThemeType m_themeType;

    [HideInInspector] public bool m_isTestMode; // 是否为测试模式

    /// <summary>
    /// In test mode, true draws IDs from the range m_minRoadIndex (inclusive) to m_maxRoadIndex
    /// (exclusive); false draws them from m_testOrder.
    /// </summary>
    [HideInInspector] public bool m_isRangeMode = true; // 是否为随机范围模式

    [HideInInspector] public bool m_isOrderMode; // 是否为顺序模式

    [HideInInspector] public int m_minRoadIndex; // 最小值

    [HideInInspector] public int m_maxRoadIndex; // 最大值

    public int[] m_testOrder; // 若非范围随机，存储的是顺序顺序

    /// <summary>
    /// Cursor for order mode in CreateNewRoad; it wraps back to the start when it leaves the valid
    /// range.
    /// </summary>
    private int m_orderIndex;

    #endregion

    /// <summary>
    /// Newest segment created so far; LoadNewRoad attaches the next segment at its EndPoint, and
    /// EnterRoad places transport doors there.
    /// </summary>
    public Ground m_preRoad; // 上一块地面

    /// <summary>
    /// First segment of the current track; its birthTran is where SetLoadAwardRoad spawns the
    /// player.
    /// </summary>
    public Ground currentRoad;

    /// <summary>
    /// Full ID pool of the current endless or boss round; m_roadNumList is refilled from it
    /// whenever it runs empty.
    /// </summary>
    private List<int> endlessRoadNumbers = new List<int>();
    /// <summary>
    /// IDs still waiting to be loaded; normal levels take them from the front, other modes mostly
    /// pick at random.
    /// </summary>
    public List<int> m_roadNumList = new List<int>(); // 表ID列表
    /// <summary>
    /// Lets only one LoadNewRoad run at a time; CreateNewRoad starts a load only while this is
    /// true.
    /// </summary>
    private bool m_isLoadOver = true; // 是否载入新路段完成
    /// <summary>
    /// Live segments in creation order, so their RoadIndex values rise; EnterRoad removes entries
    /// from the front.
    /// </summary>
    private List<Ground> m_roadList = new List<Ground>(); // 地面列表
    /// <summary>
    /// Holds a copy of a normal level's pending IDs while an award level is played, so
    /// SetLoadAwardRoad can restore them.
    /// </summary>
    private List<int> tempRoadNumList = new List<int>();
    private List<Ground> tempRoadList = new List<Ground>();

    /// <summary>
    /// The first endless initialisation starts with segment ID 1 instead of picking from the pool.
    /// </summary>
    public bool isFirstLoadScene = true;
    /// <summary>
    /// Makes the first LoadNewRoad of a boss level take list element 0 rather than a random
    /// element.
    /// </summary>
    public bool isBossLevelFirstRoad = true;

    #endregion

    /// <summary>
    /// Filled at position levelID - 1 by LoadLevelInfo.
    /// </summary>
    private LevelRoadInfo[] m_levelRoadInfo; // 关卡路段数据
    /// <summary>
    /// Indexed by theme ID; each entry maps a difficulty value to its segment IDs.
    /// </summary>
    private RoadInfo[] m_roadInfoArr; // 路段数据
    public int m_currentLevelID; // 当前关卡ID

    /// <summary>
    /// RoadIndex of the segment the player is on, set by EnterRoad; FixedUpdate compares
    /// m_lastRoadIndex with it.
    /// </summary>
    private int m_currentRoadIndex; // 第几个路段

    public int CurrentRoadIndex
    {
        get { return m_currentRoadIndex; }
        set { m_currentRoadIndex = value; }
    }

    /// <summary>
    /// RoadIndex of the newest created segment. Its gap to the current index is how many segments
    /// lie ahead.
    /// </summary>
    private int m_lastRoadIndex; // 上一个路段序号

    /// <summary>
    /// Test mode only: counts the IDs queued so far, so CreateNewRoad keeps the queue 10 ahead of
    /// the current segment.
    /// </summary>
    private int m_tempRoadIndex;

    private void Awake()
    {
        // Setting the singleton here means Instance normally never has to fall back to
        // GameObject.Find.
        instance = this;
    }

    #region xml文件解析

    /// <summary>
    /// Parses LevelRoadInfo and RoadInfo with a single SecurityParser, which is reused for both
    /// files. Each file's children are read with SearchForTextOfTag, and int.Parse throws if a
    /// tag's text is not numeric.
    /// </summary>
    public void LoadLevelInfo()
    {
        SecurityParser sp = new SecurityParser();
        string path = "data/LevelRoadInfo";
        sp.LoadXml(Resources.Load(path).ToString());
        SecurityElement levelRoadRoot = sp.ToXml();

        // The array is sized by the number of level elements, so a levelId outside 1..Count throws
        // IndexOutOfRangeException at the store below.
        m_levelRoadInfo = new LevelRoadInfo[levelRoadRoot.Children.Count];

        foreach (SecurityElement levelElement in levelRoadRoot.Children)
        {
            // 关卡路段信息
            LevelRoadInfo lri = new LevelRoadInfo();
            lri.levelID = int.Parse(levelElement.SearchForTextOfTag("levelId"));
            lri.themeID = int.Parse(levelElement.SearchForTextOfTag("theme"));
            // The roadIndex text is a ';'-separated list, and ToIntArr turns it into the int array
            // of segment IDs.
            lri.roadIndexArr = levelElement.SearchForTextOfTag("roadIndex").ToIntArr(';');

            // Shifted by one, so levelId 1 is stored in slot 0.
            m_levelRoadInfo[lri.levelID - 1] = lri;
        }

        string roadInfoPath = "data/RoadInfo";
        sp.LoadXml(Resources.Load(roadInfoPath).ToString());
        SecurityElement roadInfoRoot = sp.ToXml();

        // Theme IDs are used directly as indices, so they must run from 0 to the number of theme
        // elements minus 1.
        m_roadInfoArr = new RoadInfo[roadInfoRoot.Children.Count];

        foreach (SecurityElement themeElement in roadInfoRoot.Children)
        {
            RoadInfo ri = new RoadInfo();
            ri.themeID = int.Parse(themeElement.SearchForTextOfTag("theme"));

            // Each child of "details" holds one difficulty value and its own list of segment IDs.
            SecurityElement detailsElement = themeElement.SearchForChildByTag("details");
            foreach (SecurityElement detail in detailsElement.Children)
            {
                int difficultyValue = int.Parse(detail.SearchForTextOfTag("difficulty"));
                int[] roadIndexArr = detail.SearchForTextOfTag("roadIndex").ToIntArr(';');

                // When a difficulty appears twice in the same theme, the first list is kept and
                // the later one is only logged.
                if (!ri.roadInfoDic.ContainsKey(difficultyValue))
                {
                    ri.roadInfoDic.Add(difficultyValue, roadIndexArr);
                }
                else
                {
                    Debug.LogError(string.Format("{0}场景，难度{1}路段信息重复",
                                    (ThemeType) ri.themeID,
                                    difficultyValue));
                }
            }

            m_roadInfoArr[ri.themeID] = ri;
        }
    }

    #endregion

    /// <summary>
    ///     创建第一批路段及初始化路段ID长度
    /// </summary>
    public void CreateAllRoad()
    {
        // Test mode ignores the level tables and builds a single segment from m_themeType.
        if (m_isTestMode) // 屏蔽配档表，自己控制
        {
            // Because roadIndex is fixed at 0, the placement block below is the one that runs.
            int roadIndex = 0; // 第几个路段，暂时只计算一个

            UnityEngine.Object resObj;
            // When the UI manager exists and no fight is running, segment 8 of the theme is used;
            // otherwise segment 1 is used.
            if (UImgr.instance != null && !UImgr.isInFighting)
            {
                resObj = Resources.Load("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + "8");
                if (resObj == null)
                {
                    Debug.LogError("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + "8");
                    return;
                }
            }
            else
            {
                resObj = Resources.Load("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + "1");
                if (resObj == null)
                {
                    Debug.LogError("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + "1");
                    return;
                }
            }

            // Sky and fog are only switched while fighting.
            if (UImgr.isInFighting)
            {
                BackGroundCameraController.instance.SetChangeNormalSkyBox(m_themeType);
                SetChangeFogColor((int) m_themeType);
            }

            GameObject go = Instantiate(resObj) as GameObject;
            if (roadIndex == 0)
            {
                // The first segment sits at the origin, and every later segment is chained from it
                // through EndPoint.
                go.transform.position = new Vector3(0, 0, 0);
                go.transform.rotation = Quaternion.identity;
                m_preRoad = go.GetComponent<Ground>();

                currentRoad = go.GetComponent<Ground>();
                m_preRoad.RoadIndex = roadIndex;

                // When birthTran is not assigned, the child named "BirthPos" is used as the spawn
                // point instead.
                if (currentRoad.birthTran == null)
                {
                    currentRoad.birthTran = currentRoad.transform.FindChild("BirthPos");
                }
                m_roadList.Add(m_preRoad);
            }

            // With m_lastRoadIndex at 0 the gap is zero, so FixedUpdate immediately calls
            // CreateNewRoad, which in test mode fills the ID queue.
            m_lastRoadIndex = 0;
        }
        else
        {
            if (UImgr.instance != null && UImgr.instance.currentLevelType == LevelType.Normal)
            {
                // 普通模式
                m_currentLevelID = UImgr.instance.GetCurLevelId(); // 获得当前关卡ID

                m_lastRoadIndex = 0;
                m_currentRoadIndex = 0;

                // The level table supplies the theme, which then drives skybox, fog and resource
                // paths.
                int themeid = m_levelRoadInfo[m_currentLevelID].themeID;

                m_themeType = (ThemeType) themeid; // 设置场景
                BackGroundCameraController.instance.SetChangeNormalSkyBox(m_themeType);

                SetChangeFogColor((int) m_themeType);

                // A normal level always starts with segment 1 of its theme; the level's roadIndex
                // list becomes the queue for the following segments.
                UnityEngine.Object resObj =
                    Resources.Load("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + "1");
                if (resObj == null)
                {
                    Debug.LogError("不存在" + "Road_" + m_themeType + "_" + 1 + "，请查看场景主题及路段标号");
                }
                GameObject go = Instantiate(resObj) as GameObject;

                go.transform.position = new Vector3(0, 0, 0);
                go.transform.rotation = Quaternion.identity;
                m_preRoad = go.GetComponent<Ground>();
                currentRoad = go.GetComponent<Ground>();
                m_preRoad.RoadIndex = m_lastRoadIndex;

                if (currentRoad.birthTran == null)
                {
                    currentRoad.birthTran = currentRoad.transform.FindChild("BirthPos");
                }
                m_roadList.Add(m_preRoad);

                // The IDs are copied in table order, because LoadNewRoad consumes normal-level IDs
                // from the front.
                for (int i = 0; i < m_levelRoadInfo[m_currentLevelID].roadIndexArr.Length; i++)
                {
                    m_roadNumList.Add(m_levelRoadInfo[m_currentLevelID].roadIndexArr[i]);
                }
            }
            else
            {
                // 无尽模式
                if (UImgr.instance != null && UImgr.instance.currentLevelType == LevelType.Boss)
                {
                    GameManager.instance.endlessModeDifficulty = EndlessModeDifficulty.Boss;
                    // Boss runs use the Boss difficulty key in the theme table, and endless runs
                    // start at Easy.
                    StartCoroutine(SetLoadInitRoad((int) EndlessModeDifficulty.Boss));
                }
                else if (UImgr.instance != null && UImgr.instance.currentLevelType == LevelType.Endless)
                {
                    UImgr.instance.mountMaxEnergyTimes = 1;
                    StartCoroutine(SetLoadInitRoad((int) EndlessModeDifficulty.Easy));
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds an endless or boss track from scratch. Everything before the single yield runs
    /// inside the StartCoroutine call, so the new segment already exists when the caller regains
    /// control.
    /// </summary>
    public IEnumerator SetLoadInitRoad(int difficulty)
    {
        // Coming back from an award level continues the saved numbering. If the saved index is a
        // non-zero multiple of roadNumNeedToEnterBossMode, it is stepped back one: with 5 and a
        // saved 10, the index becomes 9, so the next segment gets RoadIndex 10 again and EnterRoad
        // treats it as a door index.
        if (GameManager.instance.outFromAwardLevel)
        {
            GameManager.instance.outFromAwardLevel = false;
            if (oldCurrentRoadIndex != 0 && oldCurrentRoadIndex%GameManager.instance.roadNumNeedToEnterBossMode == 0)
            {
                m_currentRoadIndex = oldCurrentRoadIndex - 1;
                m_lastRoadIndex = m_currentRoadIndex;
            }
            else
            {
                m_currentRoadIndex = oldCurrentRoadIndex;
                m_lastRoadIndex = m_currentRoadIndex;
            }
        }
        else
        {
            m_currentRoadIndex = 0;
            m_lastRoadIndex = 0;
        }
        // All existing segments are destroyed before the lists are cleared, so no object is left
        // in the scene without a list entry.
        for (int i = 0; i < m_roadList.Count; i++)
        {
            Destroy(m_roadList[i].gameObject);
        }
        // 选取新一轮路段
        endlessRoadNumbers.Clear();
        m_roadNumList.Clear();
        m_roadList.Clear();

        // Picks theme 0, 1 or 2, since the int overload of Random.Range excludes its maximum; boss
        // runs force theme 0.
        int rand = UnityEngine.Random.Range(0, 3);
        if (difficulty == (int) EndlessModeDifficulty.Boss)
        {
            rand = 0;
        }

        // Non-boss runs reset the background camera rotation and set the normal skybox and fog.
        // Boss runs only switch to the boss skybox and leave the fog as it is.
        if (difficulty != (int) EndlessModeDifficulty.Boss)
        {
            BackGroundCameraController.instance.transform.localEulerAngles = Vector3.zero;
            BackGroundCameraController.instance.SetChangeNormalSkyBox((ThemeType) rand);
            SetChangeFogColor(rand);
        }
        else
        {
            BackGroundCameraController.instance.SetChangeBossSkyBox((ThemeType) rand);
        }
        if (difficulty == (int) EndlessModeDifficulty.Boss)
        {
            // ID 6 is put at the front of the boss queue, where the first-segment pick and
            // LoadNewRoad's first boss pick take element 0. It is not added to endlessRoadNumbers,
            // so refills never bring it back.
            m_roadNumList.Add(6);
            // Cow and wolf bosses get the IDs above 1300 and the others get the IDs below 1300; an
            // ID of exactly 1300 is in neither set.
            if (BossDataMgr.instance.currentBossType == BossType.CowBoss ||
                BossDataMgr.instance.currentBossType == BossType.WolfBoss)
            {
                for (int i = 0; i < m_roadInfoArr[rand].roadInfoDic[difficulty].Length; i++)
                {
                    if (m_roadInfoArr[rand].roadInfoDic[difficulty][i] > 1300)
                    {
                        endlessRoadNumbers.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
                        m_roadNumList.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
                    }
                }
            }
            else if (BossDataMgr.instance.currentBossType == BossType.GayBoss ||
                     BossDataMgr.instance.currentBossType == BossType.None)
            {
                for (int i = 0; i < m_roadInfoArr[rand].roadInfoDic[difficulty].Length; i++)
                {
                    if (m_roadInfoArr[rand].roadInfoDic[difficulty][i] < 1300)
                    {
                        endlessRoadNumbers.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
                        m_roadNumList.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
                    }
                }
            }
        }
        else
        {
            // Non-boss difficulties take every ID listed for that difficulty.
            for (int i = 0; i < m_roadInfoArr[rand].roadInfoDic[difficulty].Length; i++)
            {
                endlessRoadNumbers.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
                m_roadNumList.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
            }
        }
        m_themeType = (ThemeType) rand;

        // The first segment ID is chosen here. The very first load uses ID 1 without using up the
        // queue, a boss run takes element 0, and otherwise a random element is removed; an emptied
        // queue is refilled from the pool.
        int roadindex = 0;
        if (isFirstLoadScene)
        {
            roadindex = 1;
            isFirstLoadScene = false;
        }
        else if (difficulty == (int) EndlessModeDifficulty.Boss)
        {
            int rand2 = 0;
            roadindex = m_roadNumList[rand2];
            m_roadNumList.RemoveAt(rand2);
            if (m_roadNumList.Count == 0)
            {
                for (int i = 0; i < endlessRoadNumbers.Count; i++)
                {
                    m_roadNumList.Add(endlessRoadNumbers[i]);
                }
            }
        }
        else
        {
            int rand2 = UnityEngine.Random.Range(0, m_roadNumList.Count);
            roadindex = m_roadNumList[rand2];
            m_roadNumList.RemoveAt(rand2);
            if (m_roadNumList.Count == 0)
            {
                for (int i = 0; i < endlessRoadNumbers.Count; i++)
                {
                    m_roadNumList.Add(endlessRoadNumbers[i]);
                }
            }
        }

        UnityEngine.Object resObj =
            Resources.Load("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + roadindex);
        if (resObj == null)
        {
            Debug.LogError("不存在" + "Road_" + m_themeType + "_" + roadindex + "，请查看场景主题及路段标号");
        }

        GameObject road = Instantiate(resObj) as GameObject;

        road.transform.position = new Vector3(0, 0, 0);
        road.transform.rotation = Quaternion.identity;
        m_preRoad = road.GetComponent<Ground>();

        currentRoad = road.GetComponent<Ground>();

        if (UImgr.instance.showCurRoadIndex && FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetRefreshRoadIndex(currentRoad.gameObject.name);
        }
        // Numbering continues from m_lastRoadIndex, which may be a value restored above, so later
        // segments keep counting from it.
        m_preRoad.RoadIndex = m_lastRoadIndex;

        if (currentRoad.birthTran == null)
        {
            currentRoad.birthTran = currentRoad.transform.FindChild("BirthPos");
        }
        m_roadList.Add(m_preRoad);
        yield return null;
    }

    /// <summary>
    /// Behaves as a toggle read from endlessModeDifficulty: when it is AwardLevel, the current
    /// track is saved and an award track is built; otherwise the saved track is restored. The
    /// caller must set the difficulty before starting this coroutine.
    /// </summary>
    public IEnumerator SetLoadAwardRoad(int difficulty)
    {
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.AwardLevel)
        {
            // 记录当前路段
            if (UImgr.instance.currentLevelType == LevelType.Endless)
            {
                for (int i = 0; i < m_roadList.Count; i++)
                {
                    Destroy(m_roadList[i].gameObject);
                }
            }
            else if (UImgr.instance.currentLevelType == LevelType.Normal)
            {
                tempRoadList.Clear();
                tempRoadNumList.Clear();
                for (int i = 0; i < m_roadNumList.Count; i++)
                {
                    tempRoadNumList.Add(m_roadNumList[i]);
                }
                for (int i = 0; i < m_roadList.Count; i++)
                {
                    tempRoadList.Add(m_roadList[i]);
                }

                GameManager.instance.oldPlayerPos = GameManager.instance.Player.transform.position;

                oldPreRoad = m_preRoad;
                oldCurrentRoad = currentRoad;
                oldThemeType = m_themeType;
            }

            // Saved in both modes; SetLoadInitRoad reads oldCurrentRoadIndex once
            // outFromAwardLevel is set.
            oldCurrentRoadIndex = m_currentRoadIndex;
            oldLastRoadIndex = m_lastRoadIndex;

            // 选取新一轮路段
            m_roadNumList.Clear();
            m_roadList.Clear();
            m_currentRoadIndex = 0;
            int rand = UnityEngine.Random.Range(0, 3);
            // The random pick is overwritten, so award tracks use theme 0.
            rand = 0;

            // When isBornGoblin is set, IDs above 1110 are used, otherwise IDs up to 1110, so each
            // ID falls into exactly one of the two sets.
            if (GameManager.instance.isBornGoblin)
            {
                for (int i = 0; i < m_roadInfoArr[rand].roadInfoDic[difficulty].Length; i++)
                {
                    if (m_roadInfoArr[rand].roadInfoDic[difficulty][i] > 1110)
                    {
                        m_roadNumList.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_roadInfoArr[rand].roadInfoDic[difficulty].Length; i++)
                {
                    if (m_roadInfoArr[rand].roadInfoDic[difficulty][i] <= 1110)
                    {
                        m_roadNumList.Add(m_roadInfoArr[rand].roadInfoDic[difficulty][i]);
                    }
                }
            }

            m_themeType = (ThemeType) rand;

            m_lastRoadIndex = 0;
            // The award queue is never refilled from endlessRoadNumbers, both here and in
            // LoadNewRoad, so it shrinks with each segment.
            int rand2 = UnityEngine.Random.Range(0, m_roadNumList.Count);
            int roadindex = m_roadNumList[rand2];
            m_roadNumList.RemoveAt(rand2);

            UnityEngine.Object resObj =
                Resources.Load("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + roadindex);
            if (resObj == null)
            {
                Debug.LogError("不存在" + "Road_" + m_themeType + "_" + roadindex + "，请查看场景主题及路段标号");
            }

            GameObject road = Instantiate(resObj) as GameObject;

            // Placed 200 units above the origin, where the other starting segments are put.
            road.transform.position = new Vector3(0, 200, 0);
            road.transform.rotation = Quaternion.identity;
            m_preRoad = road.GetComponent<Ground>();
            currentRoad = road.GetComponent<Ground>();
            m_preRoad.RoadIndex = m_lastRoadIndex;

            if (UImgr.instance.showCurRoadIndex && FightUIPanelMgr.instance != null)
            {
                FightUIPanelMgr.instance.SetRefreshRoadIndex(currentRoad.gameObject.name);
            }

            if (currentRoad.birthTran == null)
            {
                currentRoad.birthTran = currentRoad.transform.FindChild("BirthPos");
            }

            m_roadList.Add(m_preRoad);
        }
        else
        {
            // Restore path: the award segments are destroyed, then the saved lists and references
            // are copied back.
            for (int i = 0; i < m_roadList.Count; i++)
            {
                Destroy(m_roadList[i].gameObject);
            }
            m_roadNumList.Clear();
            m_roadList.Clear();
            for (int i = 0; i < tempRoadNumList.Count; i++)
            {
                m_roadNumList.Add(tempRoadNumList[i]);
            }
            for (int i = 0; i < tempRoadList.Count; i++)
            {
                m_roadList.Add(tempRoadList[i]);
            }

            m_currentRoadIndex = oldCurrentRoadIndex;
            m_lastRoadIndex = oldLastRoadIndex;

            m_preRoad = oldPreRoad;
            currentRoad = oldCurrentRoad;
            m_themeType = oldThemeType;
            m_preRoad.RoadIndex = m_lastRoadIndex;

            // The label shows the name of the restored segment whose RoadIndex matches the
            // restored current index.
            if (UImgr.instance.showCurRoadIndex && FightUIPanelMgr.instance != null)
            {
                for (int i = 0; i < m_roadList.Count; i++)
                {
                    if (m_roadList[i].RoadIndex == m_currentRoadIndex)
                    {
                        FightUIPanelMgr.instance.SetRefreshRoadIndex(m_roadList[i].gameObject.name);
                        break;
                    }
                }
            }
        }

        // In an award level the player spawns at birthTran facing +z. Otherwise the player first
        // goes back to the saved position, because GetRelivePoint searches ahead of the player's
        // current z.
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.AwardLevel)
        {
            if (currentRoad.birthTran == null)
            {
                currentRoad.birthTran = currentRoad.transform.FindChild("BirthPos");
            }
            Transform birthPoint = instance.currentRoad.birthTran;
            GameManager.instance.Player.transform.position = birthPoint.position;
            GameManager.instance.Player.transform.forward = Vector3.forward;
        }
        else
        {
            GameManager.instance.Player.transform.position = GameManager.instance.oldPlayerPos;

            Vector3 pos = GetRelivePoint();
            GameManager.instance.Player.transform.position = pos;
        }

        // The camera is re-attached after the player has been moved.
        CameraFollow.instace.Refollow();
        yield return null;
    }

    /// <summary>
    ///     前方剩余路段不足时，创建新路段
    /// </summary>
    private void FixedUpdate()
    {
        // In normal-level fights the track is kept at least 10 segments ahead (for example last 12
        // and current 3 gives 9, which triggers a new segment); everywhere else only 1 is kept
        // ahead. FixedUpdate may call this repeatedly, but m_isLoadOver keeps it to one load at a
        // time.
        if (UImgr.isInFighting && UImgr.instance.currentLevelType == LevelType.Normal &&
            GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.AwardLevel)
        {
            if (m_lastRoadIndex - CurrentRoadIndex < 10)
            {
                CreateNewRoad();
            }
        }
        else
        {
            if (m_lastRoadIndex - CurrentRoadIndex < 1)
            {
                CreateNewRoad();
            }
        }
    }

    /// <summary>
    ///     进入当前路段。
    /// </summary>
    public void EnterRoad(int index)
    {
        // Called with the RoadIndex of the segment just entered; the debug label shows that
        // segment's name.
        if (UImgr.instance.showCurRoadIndex && FightUIPanelMgr.instance != null)
        {
            for (int i = 0; i < m_roadList.Count; i++)
            {
                if (m_roadList[i].RoadIndex == index)
                {
                    FightUIPanelMgr.instance.SetRefreshRoadIndex(m_roadList[i].gameObject.name);
                    break;
                }
            }
        }

        CurrentRoadIndex = index;

        // In endless fights outside boss and award modes, entering a non-zero multiple of
        // roadNumNeedToEnterBossMode (for example 5 or 10 when it is 5) spawns an exit door 1.5 up
        // and 2 back from the newest segment's end.
        if (UImgr.instance != null && UImgr.isInFighting && UImgr.instance.currentLevelType == LevelType.Endless &&
            (GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.Boss) &&
            (GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.AwardLevel)
            && CurrentRoadIndex != 0 && (CurrentRoadIndex%GameManager.instance.roadNumNeedToEnterBossMode == 0))
        {
            Vector3 roadEndPoint = m_preRoad.EndPoint.position + new Vector3(0, 1.5f, -2);
            SetBornTransportDoor(roadEndPoint);
        }
        // In an award level, entering segment 2 spawns an award door at the newest segment's end,
        // and an existing goblin is given that door.
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.AwardLevel)
        {
            if (GameManager.instance.curGoblin == null && CurrentRoadIndex == 2)
            {
                Vector3 roadEndPoint = m_preRoad.EndPoint.position;
                GameObject awardDoor = SetBornTransportDoor_Award(roadEndPoint);

                if (GameManager.instance.curGoblin != null)
                {
                    GameManager.instance.curGoblin.GetComponent<GoblinNewController>().
                        SetTransportAwardDoor(awardDoor);
                }
            }
            else if (GameManager.instance.curGoblin != null && CurrentRoadIndex == 2)
            {
                Vector3 roadEndPoint = m_preRoad.EndPoint.position;
                GameObject awardDoor = SetBornTransportDoor_Award(roadEndPoint);
                if (GameManager.instance.curGoblin != null)
                {
                    GameManager.instance.curGoblin.GetComponent<GoblinNewController>().
                        SetTransportAwardDoor(awardDoor);
                }
            }
        }

        // Keeps the current segment and the one behind it. With current 5 and a list starting at
        // 2, segments 2 and 3 are destroyed and 4 stays.
        while (CurrentRoadIndex - m_roadList[0].RoadIndex > 1)
        {
            Ground road = m_roadList[0];
            m_roadList.RemoveAt(0);
            Destroy(road.gameObject);
        }

        // After trimming, the list usually starts one behind the current segment, so element 2 is
        // the next segment, which LoadNewRoad may have hidden in normal levels.
        if (m_roadList.Count > 2)
        {
            m_roadList[2].gameObject.SetActiveSafely(true);
        }
    }

    /// <summary>
    ///     创建新路段。
    /// </summary>
    public void CreateNewRoad()
    {
        // Locks on this instance while the queue is topped up and a load is started.
        lock (this)
        {
            if (m_isTestMode)
            {
                while (m_tempRoadIndex - m_currentRoadIndex < 10)
                {
                    if (m_isRangeMode)
                    {
                        if (m_isOrderMode)
                        {
                            // Order through the range, wrapping back to the minimum: min 3 and max
                            // 6 gives 3, 4, 5, 3, and so on.
                            if (m_orderIndex < m_minRoadIndex || m_orderIndex >= m_maxRoadIndex)
                            {
                                m_orderIndex = m_minRoadIndex;
                            }
                            m_roadNumList.Add(m_orderIndex);
                            m_orderIndex++;
                        }
                        else
                        {
                            m_roadNumList.Add(UnityEngine.Random.Range(m_minRoadIndex, m_maxRoadIndex));
                        }
                    }
                    else
                    {
                        if (m_isOrderMode)
                        {
                            // Order through m_testOrder; the cursor is reset to 0 whenever it is 0
                            // or less, or past the end.
                            if (m_orderIndex <= 0 || m_orderIndex >= m_testOrder.Length)
                            {
                                m_orderIndex = 0;
                            }

                            m_roadNumList.Add(m_testOrder[m_orderIndex]);
                            m_orderIndex++;
                        }
                        else
                        {
                            m_roadNumList.Add(m_testOrder[UnityEngine.Random.Range(0, m_testOrder.Length)]);
                        }
                    }
                    m_tempRoadIndex++;
                }
            }

            // Nothing starts while a load is running or the queue is empty; FixedUpdate asks again
            // on a later step.
            if (m_isLoadOver && m_roadNumList.Count > 0)
            {
                StartCoroutine(LoadNewRoad());
            }
        }
    }

    /// <summary>
    /// Removes one ID from the queue, loads its prefab asynchronously and appends the segment after
    /// m_preRoad. m_isLoadOver is false for the whole duration of the load.
    /// </summary>
    private IEnumerator LoadNewRoad()
    {
        m_isLoadOver = false;

        ResourceRequest request;

        // Normal levels take the queue front, so segments follow the level table order; award
        // tracks pick at random.
        if (UImgr.instance != null && UImgr.instance.currentLevelType == LevelType.Normal)
        {
            if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.AwardLevel)
            {
                int rand = UnityEngine.Random.Range(0, m_roadNumList.Count);
                request =
                    Resources.LoadAsync("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" +
                                        m_roadNumList[rand]);
                m_roadNumList.RemoveAt(rand);
            }
            else
            {
                request =
                    Resources.LoadAsync("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" +
                                        m_roadNumList[0]);
                m_roadNumList.RemoveAt(0);
            }
        }
        else
        {
            // Endless and boss runs pick a random element, except the first boss segment, which
            // takes element 0. An emptied queue is refilled from the pool unless an award level is
            // running.
            int rand = 0;
            if (UImgr.instance != null && UImgr.instance.currentLevelType == LevelType.Boss && isBossLevelFirstRoad)
            {
                isBossLevelFirstRoad = false;
                rand = 0;
            }
            else
            {
                rand = UnityEngine.Random.Range(0, m_roadNumList.Count);
            }

            request =
                Resources.LoadAsync("Road/" + m_themeType + "/" + "Road_" + m_themeType + "_" + m_roadNumList[rand]);
            m_roadNumList.RemoveAt(rand);
            if (m_roadNumList.Count == 0 && GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.AwardLevel)
            {
                for (int i = 0; i < endlessRoadNumbers.Count; i++)
                {
                    m_roadNumList.Add(endlessRoadNumbers[i]);
                }
            }
        }

        // Polls once per frame, at end of frame, until the async request finishes.
        while (!request.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        // When the asset is missing, the gate is reopened; the ID has already been removed, so the
        // next call moves on to another ID.
        if (request.asset == null)
        {
            Debug.LogError("empty");
            m_isLoadOver = true;
            yield break;
        }

        GameObject road = Instantiate(request.asset) as GameObject;
        Ground tempGround = road.GetComponent<Ground>();
        // Copying EndPoint's rotation and position joins the segments seamlessly, including across
        // turns.
        road.transform.rotation = m_preRoad.EndPoint.rotation;
        road.transform.position = m_preRoad.EndPoint.position;

        m_roadList.Add(tempGround);
        // The pre-increment gives the new segment the next number and advances m_lastRoadIndex in
        // the same step.
        tempGround.RoadIndex = ++m_lastRoadIndex;
        m_preRoad = tempGround;
        m_isLoadOver = true;

        // During normal-level fights, new segments other than RoadIndex 1 start hidden, and
        // EnterRoad shows them one ahead of the player.
        if (UImgr.instance != null && UImgr.isInFighting && UImgr.instance.currentLevelType == LevelType.Normal &&
            (GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.AwardLevel) && m_lastRoadIndex != 1)
        {
            road.SetActiveSafely(false);
        }
    }

    /// <summary>
    /// Returns the player's own position when isOriginPosRevive is set. Otherwise it finds the
    /// segment whose RoadIndex equals the current index and returns its first relive point with a z
    /// greater than the player's. Failing that, it falls back to that segment's winPoint or
    /// EndPoint. If no segment matches, list element 0 is used.
    /// </summary>
    public Vector3 GetRelivePoint()
    {
        PlayerControl player = GameManager.instance.Player;
        if (isOriginPosRevive)
        {
            return player.transform.position;
        }

        int currentRoadListIndex = 0;
        for (int i = 0; i < m_roadList.Count; i++)
        {
            if (m_roadList[i].RoadIndex == CurrentRoadIndex)
            {
                currentRoadListIndex = i;
                if (m_roadList[i].m_relivePoint.Count > 0)
                {
                    for (int j = 0; j < m_roadList[i].m_relivePoint.Count; j++)
                    {
                        if (m_roadList[i].m_relivePoint[j].position.z > player.transform.position.z)
                        {
                            return m_roadList[i].m_relivePoint[j].position;
                        }
                    }
                }
            }
        }
        if (m_roadList[currentRoadListIndex].winPoint == null)
        {
            return m_roadList[currentRoadListIndex].EndPoint.position + new Vector3(0, 1, -4); // 此处抬高1米高，防止卡地
        }
        else
        {
            return m_roadList[currentRoadListIndex].winPoint.position + new Vector3(0, 1, -4); // 此处抬高1米高，防止卡地
        }
    }

    public void SetBornTransportDoor(Vector3 pos)
    {
        // The door is taken from UIObjectPool, turned to a 30° yaw and added to exitTransportDoors
        // only once, even when the pool returns the same object again.
        GameObject transport = UIObjectPool.instance.GetObjectByName(transportDoor, null, true, false, pos, true);
        transport.transform.eulerAngles = new Vector3(0, 30, 0);

        if (!GameManager.instance.exitTransportDoors.Contains(transport))
        {
            GameManager.instance.exitTransportDoors.Add(transport);
        }
    }

    public void SetBornTransportDoor_AutoBorn(Vector3 pos)
    {
        // Same pooled spawn at a 90° yaw; these doors are not registered in exitTransportDoors.
        GameObject transport = UIObjectPool.instance.GetObjectByName(transportDoor_AutoBorn, null, true, false, pos, true);
        transport.transform.eulerAngles = new Vector3(0, 90, 0);
    }

    public GameObject SetBornTransportDoor_Award(Vector3 pos)
    {
        // The door is returned so that EnterRoad can hand it to the goblin.
        GameObject transport = UIObjectPool.instance.GetObjectByName(transportDoor_Award, null, true, false, pos, true);
        transport.transform.eulerAngles = new Vector3(0, 90, 0);
        return transport;
    }

    /// <summary>
    /// Prefabs passed to UIObjectPool by name lookup in the three spawn methods.
    /// </summary>
    public GameObject transportDoor;
    public GameObject transportDoor_AutoBorn;
    public GameObject transportDoor_Award;

    // 设置场景切换换境
    public void SetChangeFogColor(int themetype)
    {
        // Sets fog colour and range for the three listed themes; any other value leaves the
        // current fog settings untouched.
        switch (themetype)
        {
            case (int) ThemeType.Future:
                RenderSettings.fogColor = new Color(0.36862746f, 0.68235296f, 1.0f, 1.0f);
                RenderSettings.fogStartDistance = 5;
                RenderSettings.fogEndDistance = 270;
                break;
            case (int) ThemeType.FlowerHouse:
                RenderSettings.fogColor = new Color(0.40784314f, 0.28627452f, 0.79607844f, 1.0f);
                RenderSettings.fogStartDistance = 5;
                RenderSettings.fogEndDistance = 72;
                break;
            case (int) ThemeType.Forest:
                RenderSettings.fogColor = new Color(0.25490198f, 0.73333335f, 0.85882354f, 1.0f);
                RenderSettings.fogStartDistance = 5;
                RenderSettings.fogEndDistance = 95;
                break;
        }
    }

    // 缓存上一个关卡的信息
    private int oldCurrentRoadIndex;
    /// <summary>
    /// Filled by SetLoadAwardRoad on entering an award level and read back on leaving it.
    /// </summary>
    private int oldLastRoadIndex;
    private Ground oldPreRoad;
    private Ground oldCurrentRoad;
    private ThemeType oldThemeType;
    /// <summary>
    /// When true, GetRelivePoint revives the player exactly where they are.
    /// </summary>
    public bool isOriginPosRevive = false;
}

#region 普通类型定义

/// <summary>
/// Serializable so Unity can store it inside components: it holds a lightmap tiling and offset
/// vector together with the index of the lightmap it refers to.
/// </summary>
[Serializable]
public class LightmapInfo
{
    public Vector4 lightmapTilingOffset;
    public int lightmapIndex;
}

#endregion
