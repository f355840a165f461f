/*
 * Drives the in-run HUD: the score, coin and mount readouts, warning banners, the dash bonus
 * counter, transition overlays and the jump, attack, skill and package buttons. The static
 * instance, set in Awake, is the live copy. While enabled it subscribes to GameManager's score,
 * mount-energy and mount-HP events, and it unsubscribes when disabled. Start records the bar
 * widths and warning positions that later refresh methods scale or move from, sets the panel up
 * for endless or starred levels, and starts the game. The visual effects are DOTween animations
 * that reset their target's position, alpha or active state, either on completion or at the next
 * start, so they can be replayed. A few tweens and waits ignore Time.timeScale, so they still run
 * while the game is paused at 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 该类管理游戏中进行游戏的主界面
/// </summary>
public class FightUIPanelMgr : UIPanelBase
{
    //获取该街面实例
    public static FightUIPanelMgr instance;

    //----------------------------成就部分
    /// <summary>
    /// 成就描述文本
    /// </summary>
    public Text achievementDiscription;

    /// <summary>
    /// 成就进度图
    /// </summary>
    public RectTransform achievementSchdule;
    /// <summary>
    /// 成就进度条最初的宽度
    /// </summary>
    [HideInInspector]
    public float originAchiSchduleWidth;
    /// <summary>
    /// 成就进度条宽度
    /// </summary>
    [HideInInspector]
    public float achievementSchduleImgWidth;
    //---------------------------------------

    /// <summary>
    /// 得分数
    /// </summary>
    public Text gameScore;
    /// <summary>
    /// 增加分数面板
    /// </summary>
    public GameObject addScroePanel;
    /// <summary>
    /// 最后一杀预制
    /// </summary>
    public GameObject lastKillPanel;

    /// <summary>
    /// 冲刺得分面板
    /// </summary>
    public GameObject overWallPanel;

    /// <summary>
    /// 成就面板
    /// </summary>
    public GameObject achievementPanel;

    /// <summary>
    /// 是否在冲刺状态
    /// </summary>
    private bool isOverWalling;
    /// <summary>
    /// 冲刺中的临时获得分
    /// </summary>
    private float tempOverWallScore;
    /// <summary>
    /// 冲刺得分分量的图片组
    /// </summary>
    public Image[] overWallScoreImgs;
    /// <summary>
    /// 冲刺得分父物体
    /// </summary>
    public Transform overWallScoreNumber;
    /// <summary>
    /// 冲刺中加分的速度
    /// </summary>
    public float overWallAddScoreSpeed = 5;
    /// <summary>
    /// 冲刺中是否开始冲刺，是的话需进行特效
    /// </summary>
    private bool beginOverWall;

    /// <summary>
    /// 金币拖尾特效
    /// </summary>
    public GameObject coinTrailEffect;
    /// <summary>
    /// 金币拖尾特效轨迹点
    /// </summary>
    private Vector3[] coinTrailEffectTrack=new Vector3[3];
    /// <summary>
    /// 金币头顶特效追踪点的Xoffset值
    /// </summary>
    public float xOffset = 2;
    /// <summary>
    /// 金币头顶特效追踪点的Yoffset值
    /// </summary>
    public float yOffset = 2;
    /// <summary>
    /// 金币显示坐标
    /// </summary>
    public Transform coinShowTran;
    /// <summary>
    /// 战斗界面右上角显示获取的通关金币数
    /// </summary>
    public Text gotCoinText;

    #region 对白相关
    /// <summary>
    /// 对话面板集合，数组中[0]，[1]，[2]，[3]，依次为火猪，小飞猪，小恐龙，狼的对话面板
    /// </summary>
    public GameObject[] dialogs;
    #endregion

    #region 坐骑控制UI相关
    /// <summary>
    /// 坐骑面板
    /// </summary>
    public GameObject mountPanel;

    /// <summary>
    /// 坐骑图片
    /// </summary>
    public Image mountImg;
    /// <summary>
    /// 坐骑名图片
    /// </summary>
    public Image mountNameImg;

    /// <summary>
    /// 坐骑血量控制面板
    /// </summary>
    public GameObject mountBloodPanel;
    /// <summary>
    /// 坐骑能量控制面板
    /// </summary>
    public GameObject mountEnergyPanel;

    /// <summary>
    /// 坐骑能量值进度条
    /// </summary>
    public RectTransform mountEnergySchdule;
    /// <summary>
    /// Shows the mount energy ratio as a truncated whole percentage followed by "%", written by
    /// SetRefreshMountEnergy.
    /// </summary>
    public Text mountEnergyPercent;
    /// <summary>
    /// 坐骑能量值进度条初始的宽度
    /// </summary>
    private float originEnergySchduleWidth;

    /// <summary>
    /// 坐骑血量值进度条
    /// </summary>
    public RectTransform mountHpSchdule;
    /// <summary>
    /// 坐骑血量数
    /// </summary>
    public Text mountHpText;
    /// <summary>
    /// 坐骑血量最初的宽度
    /// </summary>
    private float originMountHpWidth;

    #endregion

    /// <summary>
    /// 空中道具出现时的警报标志集合，必须数量是两个，分别在玩家前方》》0，和后方》》1
    /// </summary>
    public GameObject[] airPropWarning;

    /// <summary>
    /// 空中道具预制
    /// </summary>
    public GameObject airPropPrefab;

    /// <summary>
    /// 玩家技能图片
    /// </summary>
    public Image playerSkillImg;

    /// <summary>
    /// Bosshp面板
    /// </summary>
    public GameObject bossHpPanel;


    /// <summary>
    /// 过渡图片，用于进入传送门，离开传送门的时候
    /// </summary>
    public GameObject fightUIPanelBackImg;

	/// <summary>
	/// 左右警报图片出现的初始位置
	/// </summary>
	private Vector3 rightWarningImgPos, leftWarningImgPos;

    /// <summary>
    /// 召唤坐骑警告
    /// </summary>
    public Image callMountWarning;
    /// <summary>
    /// 进入奖励小关卡警告
    /// </summary>
    public Image enterAwardLevelWarning;
    /// <summary>
    /// Boss出现警告
    /// </summary>
    public Image[] bossAppearWarning;
    /// <summary>
    /// 完美击杀警告
    /// </summary>
    public Image perfectKillWarning;
    /// <summary>
    /// 成就小面板消失特效
    /// </summary>
    public GameObject achievementDisappEffect;

    /// <summary>
    /// 技能按钮
    /// </summary>
    public Transform btnSkill;
    /// <summary>
    /// Button layout preference kept in LPlayerUtils under "operationDefaultDirect": a stored 0
    /// reads as true (the default layout), and any other stored value reads as false (jump and
    /// attack swapped). Start, SetAppearEveryPart and SetDisappearEveryPart read it to decide where
    /// the two buttons sit and which way they slide.
    /// </summary>
    public bool operationDefaultDirect
    {
        get
        {
            // The fallback of 0 makes a player with nothing saved get the default layout.
            int direct = LPlayerUtils.GetInt("operationDefaultDirect", 0);
            if (direct == 0) return true;
            else return false;
        }
        set
        {
            // Writing true stores 0 and writing false stores 1, so a value written here reads back
            // as the same bool.
            int direct = value ? 0 : 1;
            LPlayerUtils.Save("operationDefaultDirect", direct);
        }

    }
        

    /// <summary>
    /// 技能按钮显示、消失的位置的起始点，终止点,0显示，1消失
    /// </summary>
    public Transform[] btnSkillTargetTrans;

    /// <summary>
    /// 显示玩家技能图片面板
    /// </summary>
    public GameObject playerSkillImgShowPanel;
    /// <summary>
    /// 显示玩家技能图片数组
    /// </summary>
    public GameObject[] playerSkillShowImgsPar;

    /// <summary>
    /// 玩家受伤图片
    /// </summary>
    public Image playerHurtImg;

    /// <summary>
    /// 速度线图片
    /// </summary>
    public Image speedLineImg;

    /// <summary>
    /// 各星星得分面板
    /// </summary>
    public GameObject scoreOfStarPanel;
    /// <summary>
    /// 各星星分数数组,0,1,2依次为一星，二星，三星
    /// </summary>
    public Text[] scoreOfEachStar;

    /// <summary>
    /// Container for the best-score readout, shown only in endless levels.
    /// </summary>
    public GameObject theHighestScorePanel;
    /// <summary>
    /// Filled once in Start from UImgr's stored best score and not refreshed during the run.
    /// </summary>
    public Text theHighestScore;

    /// <summary>
    /// 新Boss关卡提示说明面板
    /// </summary>
    public GameObject bossIntroductionPanel;

    /// <summary>
    /// HUD groups slid in and out by SetAppearEveryPart and SetDisappearEveryPart, which index
    /// elements 0 to 3. Start also raises element 2 to the top of the draw order, so the array
    /// needs at least four entries.
    /// </summary>
    public Transform[] allParts;

    /// <summary>
    /// Holder slid 500 units left by SetShowEnterPackageTran and pushed 500 units right by
    /// SetDisappearEnterPackageTran.
    /// </summary>
    public Transform enterPackageTran;

    /// <summary>
    /// Role-change button whose visibility is decided by SetJudgeShowBtnEnterPackagePanelBtn, or
    /// forced on for the two special level ids in Start.
    /// </summary>
    public Transform btnChangeRole;

    /// <summary>
    /// Package button, shown only when the VIP check passes and at least one of package slots 0 to
    /// 3 is still missing.
    /// </summary>
    public Transform btnEnterPackagePanel;

    /// <summary>
    /// Jump button. Its local position is swapped with btnAttack for the alternate layout and slid
    /// horizontally by the appear and disappear methods.
    /// </summary>
    public Transform btnJump;

    /// <summary>
    /// Attack button, moved in mirror image to btnJump.
    /// </summary>
    public Transform btnAttack;
    /// <summary>
    /// 最后一杀短动画
    /// </summary>
    private LastKillPanel lastKill;
    /// <summary>
    /// 关卡难度进度提示图片，从一星到三星
    /// </summary>
    public Transform[] stageimgs;

    /// <summary>
    /// 关卡难度进度提示图片的父物体
    /// </summary>
    public Transform stageImgParent;
    /// <summary>
    /// 关卡难度提示图片最初的位置
    /// </summary>
    [HideInInspector]
    public Vector3 originStageImgsPos;

    /// <summary>
    /// Image components that DelayDisappearImg fetches on each run, so its fade-completion callback
    /// can restore their alpha.
    /// </summary>
    private Image tranimage,stageimage;

    /// <summary>
    /// 当前路段的位置
    /// </summary>
    public Text currentRoadIndex;

    /// <summary>
    /// 唤出连击报警时的标志
    /// </summary>
    private bool isShowingPerfectWarning;

    /// <summary>
    /// 激活该面板
    /// </summary>
    public static void SetOpenSelf()
    {
        // The first open goes through UImgr's open path. Later opens re-show the existing object.
        if (instance == null)
            UImgr.SetOpenSelf(UImgr.instance.uipanels.fightUIPanel);
        else
            UImgr.SetShowPanel(instance.gameObject);
        // The lines from here on dereference instance, so it must already be assigned by Awake at
        // this point.
        UImgr.SetOpenOtherThings(instance);
        GameHelper.SetActiveSafely(instance.gameObject, true);
        // The fight guide is shown only when UImgr is not running its UI guide.
        if (!UImgr.instance.isNeedUIGuide)
            GuideMgr.Instance.ShowFightGuide(instance.gameObject);
    }

    /// <summary>
    /// Deactivating the panel triggers OnDisable, which removes the GameManager listeners.
    /// SetBackToMainCity hands this method to UImgr as its callback.
    /// </summary>
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(instance.gameObject, false);
    }

    /// <summary>
    /// Every new copy overwrites the static reference, so instance always points at the most
    /// recently awakened panel.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // Each OnEnable registration is matched by a removal in OnDisable, so a hidden panel gets
        // no updates and re-enabling does not add the listener twice.
        GameManager.instance.AddScoreListener(SetRefreshScore);
        GameManager.instance.AddMountEnergyListener(SetRefreshMountEnergy);
        GameManager.instance.AddMountHpListener(SetRefreshMountHp);
    }

    private void OnDisable()
    {
        GameManager.instance.RemoveScoreListener(SetRefreshScore);
        GameManager.instance.RemoveMountEnergyListener(SetRefreshMountEnergy);
        GameManager.instance.RemoveMountHpListener(SetRefreshMountHp);
    }

    void Start()
    {
        // Enabled so the jump, attack and skill buttons can be pressed at the same time.
        Input.multiTouchEnabled = true;
        // With the alternate layout the two buttons swap places once here. The slide directions in
        // the appear and disappear methods assume this swap has been done.
        if (!operationDefaultDirect) SetExchangeBtnPos();
        // Outside demo mode the start is pushed to a coroutine, so SetBeginGame runs after this
        // Start call has returned and after the rest of this method's setup.
        if (!UImgr.instance.isDemo)
            StartCoroutine(SetDelayBeginGame());//设置游戏开始
        else
            GameManager.instance.SetBeginGame();
        
        //如果是boss关卡，则禁掉技能按钮
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss)
            SetDisappearSkillBtn();
        // These two level ids lose the skill button and the package holder. The role-change button
        // is forced on and the package button off.
        if (UImgr.instance.curLevelId==25|| UImgr.instance.curLevelId == 26)//教学关没有技能按钮
        {
            SetDisappearSkillBtn();
            SetDisappearEnterPackageTran();
            GameHelper.SetActiveSafely(btnChangeRole.gameObject, true);
            GameHelper.SetActiveSafely(btnEnterPackagePanel.gameObject, false);
        }
        else
        {
            // Every other level defers to the VIP and package-ownership check for the two buttons.
            SetJudgeShowBtnEnterPackagePanelBtn();
        }
        // The achievement bar's starting width is recorded for later scaling.
        originAchiSchduleWidth = achievementSchdule.rect.width;
        //初始化动态左右警报图片的位置
        rightWarningImgPos = airPropWarning[1].transform.position;
        // airPropWarning[1] is read at its placed position for the right-side x, then shifted 1200
        // local units left and read again for the left-side x. SetShowAriPropWarning uses only
        // these two x values, and the object is left at the shifted spot.
        airPropWarning[1].transform.localPosition = new Vector3((airPropWarning[1].transform.localPosition.x - 1200), airPropWarning[1].transform.localPosition.y, airPropWarning[1].transform.localPosition.z);
        // This is taken after the shift, so it is the world position 1200 local units to the left
        // of rightWarningImgPos.
        leftWarningImgPos = airPropWarning[1].transform.position;

        //设置显示玩家血量信息
        if (RoleInfoPanelMgr.instance != null)
        {
            //初始化角色控制面板ui
            RoleInfoPanelMgr.instance.SetPlayerImg(GameManager.instance.Player.m_testRoleID);
            // The role panel starts with current HP equal to max HP, both cast to int.
            RoleInfoPanelMgr.instance.SetShowRoleInfo(GameManager.instance.Player.m_testRoleID, (int)GameManager.instance.Player.m_flags.m_maxHp, (int)GameManager.instance.Player.m_flags.m_maxHp);
        }

        //玩家技能图片
        SetPlayerSkillImg(PlayerDataMgr.instance.curPlayerId);




        //刚进入关卡时
        if (GameManager.instance.Player.m_testMountID > -1)
        {
            // A negative m_testMountID means no mount at entry, so the mount sprites are left
            // untouched.
            SetIntiMountInfo(GameManager.instance.Player.m_testMountID);
        }
        // SetRefreshMountEnergy and SetRefreshMountHp scale from these widths, so their bars are
        // meaningful only after Start has recorded them.
        originEnergySchduleWidth = mountEnergySchdule.rect.width;
        originMountHpWidth = mountHpSchdule.rect.width;


        // Endless runs show achievements and the best score. All other level types show the three
        // star thresholds for the current level id instead.
        if (UImgr.instance.currentLevelType == LevelType.Endless)
        {
            GameHelper.SetActiveSafely(scoreOfStarPanel, false);
            GameHelper.SetActiveSafely(achievementPanel, true);
            GameHelper.SetActiveSafely(theHighestScorePanel, true);
            theHighestScore.text = UImgr.instance.theHighestScore.ToString();
            // Asks the achievement manager for an achievement to track during this run.
            AchievementDataMgr.instance.GetOneAchievement();
        }
        else
        {
            GameHelper.SetActiveSafely(achievementPanel, false);
            GameHelper.SetActiveSafely(scoreOfStarPanel, true);
            GameHelper.SetActiveSafely(theHighestScorePanel, false);
            // Index 0, 1 and 2 take the first, second and third star standards of the same level
            // record.
            scoreOfEachStar[0].text = LevelStarDataMgr.instance.GetLevelStarStandar(UImgr.instance.curLevelId).firstStarStandar.ToString();
            scoreOfEachStar[1].text = LevelStarDataMgr.instance.GetLevelStarStandar(UImgr.instance.curLevelId).secondStarStandar.ToString();
            scoreOfEachStar[2].text = LevelStarDataMgr.instance.GetLevelStarStandar(UImgr.instance.curLevelId).thirdStarStandar.ToString();
        }

        // The last sibling draws on top of the other children in a uGUI hierarchy, so this group
        // renders over the rest of the panel.
        allParts[2].SetSiblingIndex(this.transform.childCount - 1);

        // The coin and score texts start at "0". SetAddCoin then shows the running total kept in
        // UImgr.
        gotCoinText.text = "0";
        gameScore.text = "0";
    }


    /// <summary>
    /// A wait of zero seconds still yields, so SetBeginGame runs in a later frame rather than
    /// during Start.
    /// </summary>
    IEnumerator SetDelayBeginGame()
    {
        yield return new WaitForSeconds(0);
        GameManager.instance.SetBeginGame();
    }

    /// <summary>
    /// 设置刷新分数
    /// </summary>
    /// <param name="score"></param>
    public  void SetRefreshScore(int score)
    {
        // Callback for GameManager's score event. It receives the total score, not the amount
        // added.
        gameScore.text = score.ToString();
    }

    /// <summary>
    /// 设置添加分数
    /// </summary>
    /// <param name="temppos"></param>
    public  void SetAddScore(Vector3 temppos,int score)
    {
        // The screen position is turned into a point in the UI camera's world, and z is zeroed so
        // the popup sits on the panel's plane.
        Vector3 v = UImgr.instance.uiCamera.ScreenToWorldPoint(temppos);
        Vector3 v1 = new Vector3(v.x, v.y, 0);
        // The popup comes from UIObjectPool and is parented to this panel.
        GameObject go = UIObjectPool.instance.GetObjectByName(addScroePanel, transform, true, false,v1,true);
        // The scale is forced back to one whatever state the pooled object comes back in.
        go.GetComponent<RectTransform>().localScale =Vector3.one;
        AddScorePanel scorepanel = go.GetComponent<AddScorePanel>();
        // The popup gets the score and the same converted position that was used to place it.
        scorepanel.SetAddScore(score, v1);
    }

    /// <summary>
    /// 设置显示最后一杀面板
    /// </summary>
    public  void SetShowLastKillPanel()
    {
        // In demo mode the last-kill panel is never shown.
        if (!UImgr.instance.isDemo)
        {
            GameHelper.SetActiveSafely(lastKillPanel, true);

            // The LastKillPanel component is fetched lazily on first use and cached in lastKill.
            // Both branches end with the same SetShowSkillNum call.
            if (lastKill == null)
            {
                lastKill = lastKillPanel.GetComponent<LastKillPanel>();
                lastKill.SetShowSkillNum();
            }
            else
            {
                lastKill.SetShowSkillNum();
            }
        }
    }

    /// <summary>
    /// 设置消失并归零最后一杀面板
    /// </summary>
    public  void SetResetLastKillPanel()
    {
        // This runs only while the panel is active, so calling it while the panel is hidden does
        // nothing.
        if (lastKillPanel.activeSelf)
        {
            if (lastKill == null)
            {
                lastKill = lastKillPanel.GetComponent<LastKillPanel>();
                lastKill.SetDisappearKillPanel();
            }
            else
            {
                lastKill.SetDisappearKillPanel();
            }
        }
    }

    /// <summary>
    /// 设置关卡职业进度提示图片
    /// </summary>
    public  void SetShowStateImg(int skillNum)
    {
        // Only exact multiples of 5 show an image. 5, 10, 15 and 20 map to indices 0 to 3, and 25,
        // 30 and higher all stay on index 3. For example 12 gives 12 % 5 = 2 and returns, and 0
        // fails both tests because 0 / 5 is not above 0.
        const int segment = 5;
        int stageIndex = -1;
        if (skillNum / segment > 0 && skillNum / segment <= 4 && skillNum % segment == 0)
        {
            stageIndex = (skillNum / segment) - 1;
        }
        else if (skillNum / segment > 4 && skillNum % segment == 0)
            stageIndex = 3;

        // With no matching stage there is nothing to show or hide, so the current image is left as
        // it is.
        if (stageIndex == -1)
            return;


        // Every image except the chosen one is hidden. If stageimgs has fewer than four entries,
        // index 3 never matches and the call only hides the others.
        for (int i = 0; i < stageimgs.Length; i++)
        {
            if (i == stageIndex)
            {
                // An image that is already showing is not restarted, so a repeat call for the same
                // stage leaves its running slide and fade alone.
                if (!stageimgs[i].gameObject.activeSelf)
                {
                Transform tran = stageimgs[i];
                    GameHelper.SetActiveSafely(stageImgParent.gameObject, true);
                    GameHelper.SetActiveSafely(tran.gameObject, true);
                    // The parent is snapped back to its recorded start before each slide, so every
                    // show travels the same 420 units left over 0.3 s.
                    stageImgParent.localPosition = originStageImgsPos;
				stageImgParent.DOLocalMoveX((originStageImgsPos.x -420), 0.3f).SetEase(Ease.InOutElastic).OnComplete(() =>
				{
					// Unity cannot start a coroutine on an inactive GameObject, so the fade-out is
					// skipped if the panel was hidden while the slide ran.
					if (!gameObject.activeSelf)
						return;
					StartCoroutine(DelayDisappearImg(tran, originStageImgsPos));
				});
			}
            }
            else
                GameHelper.SetActiveSafely(stageimgs[i].gameObject, false);
        }
    }

    /// <summary>
    /// Waits 2 s of scaled time, then fades the stage image and its parent to 0 over 0.5 s. On
    /// completion it puts both alphas back to 1 and moves the parent back to v3, so the next
    /// SetShowStateImg call starts fully visible from the original spot.
    /// </summary>
    IEnumerator DelayDisappearImg(Transform trans,Vector3 v3)
    {
        yield return new WaitForSeconds(2.0f);
        tranimage = trans.GetComponent<Image>();
        stageimage = stageImgParent.GetComponent<Image>();
        tranimage.DOFade(0, 0.5f);
		stageimage.DOFade(0, 0.5f).OnComplete(()=> {
			stageimage.color = new Color(1, 1, 1, 1);
			tranimage.color=new Color(1, 1, 1, 1);
			stageImgParent.localPosition = v3;
			GameHelper.SetActiveSafely(stageImgParent.gameObject, false);
			GameHelper.SetActiveSafely(trans.gameObject, false);
		});
		;
    }
    //设置开始冲刺
    public  void SetBeginOverWall()
    {
        
        // This is the string form of StopCoroutine, so it only matches the hide coroutine that
        // SetEndOverWall starts by name. A dash that starts within 1 s of the last one ending
        // keeps its panel visible.
        StopCoroutine("SetDelayDisapperaScorePanel");
        isOverWalling = true;
        beginOverWall = true;
        // Every dash starts its bonus at 100, and SetShowOverWallScore increases it from there.
        tempOverWallScore = 100;
        GameHelper.SetActiveSafely(overWallPanel, true);
        for (int i = 0; i < overWallScoreImgs.Length; i++)
        {
            // The digit images are hidden until SetShowOverWallScore turns on the ones the current
            // value needs.
            GameHelper.SetActiveSafely(overWallScoreImgs[i].gameObject, false);
        }
        // The loop runs once per frame until SetEndOverWall clears isOverWalling.
        StartCoroutine(SetOverWallFunc());
    }

    //设置结束冲刺
    public  void SetEndOverWall()
    {
        // Clearing the flag lets SetOverWallFunc leave its loop on the next frame.
        isOverWalling = false;
        // This kills the endless pulse tween started in SetShowOverWallScore and restores normal
        // scale.
        overWallScoreNumber.DOKill();
        overWallScoreNumber.transform.localScale = Vector3.one;
        // The bonus is truncated, so 187.9 adds 187 points.
        GameManager.instance.AddScore((int)tempOverWallScore);
        // Started by name so that SetBeginOverWall can cancel it with the matching string form.
        StartCoroutine("SetDelayDisapperaScorePanel");

    }

    IEnumerator SetDelayDisapperaScorePanel()
    {
        yield return new WaitForSeconds(1f);
        GameHelper.SetActiveSafely(overWallPanel, false);
    }

    //用协程控制其开始冲刺
    private IEnumerator SetOverWallFunc()
    {
        // isOverWalling is checked before each frame's update, so the loop stops one frame after
        // SetEndOverWall.
        while (isOverWalling)
        {
            SetShowOverWallScore();
            yield return null;
        }
    }

    //设置显示冲刺得到钱的图片
    private void SetShowOverWallScore()
    {
        int previousScore = (int)tempOverWallScore;
        // The bonus grows by overWallAddScoreSpeed points per second. At the default 5 and 60 fps,
        // each frame adds about 0.083, so the whole number steps up roughly every 12 frames.
        tempOverWallScore += overWallAddScoreSpeed * Time.deltaTime;
        int currentScore = (int)tempOverWallScore;
        // The pulse starts only once per dash, on the first frame the whole-number value changes.
        // beginOverWall is reset in SetBeginOverWall.
        if (beginOverWall && currentScore != previousScore)
        {
            beginOverWall = false;
            // A loop count of -1 means the 0.1 s scale-to-2 restarts forever, until DOKill in
            // SetEndOverWall.
            overWallScoreNumber.DOScale(2f, 0.1f).SetLoops(-1, LoopType.Restart);
        }
        // The images hold digits from least significant: [0] ones, [1] tens, [2] hundreds. The
        // sprite name is "00" followed by the digit, so 347 sets "007", "004" and "003". At 1000
        // and above no branch matches, and the images keep their last value.
        if (currentScore < 10)
        {
            GameHelper.SetActiveSafely(overWallScoreImgs[0].gameObject, true);
            GameHelper.SetSprite(overWallScoreImgs[0],  "00" + currentScore);
        }
        else if (currentScore < 100)
        {
            GameHelper.SetActiveSafely(overWallScoreImgs[0].gameObject, true);

            GameHelper.SetSprite(overWallScoreImgs[0], "00" + ((currentScore) % 10));

            GameHelper.SetActiveSafely(overWallScoreImgs[1].gameObject, true);
            GameHelper.SetSprite(overWallScoreImgs[1], "00" + (currentScore) / 10);
        }
        else if (currentScore < 1000)
        {
            GameHelper.SetActiveSafely(overWallScoreImgs[0].gameObject, true);

            // (currentScore % 100) % 10 equals currentScore % 10, the ones digit.
            GameHelper.SetSprite(overWallScoreImgs[0], "00" + (((currentScore) % 100) % 10));

            GameHelper.SetActiveSafely(overWallScoreImgs[1].gameObject, true);
            GameHelper.SetSprite(overWallScoreImgs[1], "00" + ((currentScore) % 100) / 10);

            GameHelper.SetActiveSafely(overWallScoreImgs[2].gameObject, true);
            GameHelper.SetSprite(overWallScoreImgs[2], "00" + (currentScore) / 100);
        }
    }

    //通知在头顶生成拖尾特效
    public  void SetAttachGreenBox(Vector3 pos)
    {
        // The start point is the screen position converted through the UI camera with z flattened
        // to 0.
        Vector3 v = UImgr.instance.uiCamera.ScreenToWorldPoint(pos);
        v = new Vector3(v.x, v.y, 0);
        coinTrailEffectTrack[0] = v;
        // The middle point is offset by xOffset left and yOffset up, plus a random vertical jitter
        // in [-0.5, 0.5]. With v = (1, 1), the default offsets of 2 and a jitter of 0.3, it
        // becomes (-1, 3.3, 0).
        float temprandom = UnityEngine.Random.Range(-1f, 1f) * 0.5f;
        coinTrailEffectTrack[1] = new Vector3(v.x - xOffset, v.y + yOffset+temprandom, v.z);
        // The path ends at the coin readout's current world position.
        coinTrailEffectTrack[2] = coinShowTran.position;

        // The pooled effect is spawned with no parent at the start point.
        GameObject go = UIObjectPool.instance.GetObjectByName(coinTrailEffect, null, true, false, v,false) ;
        GameHelper.SetActiveSafely(go, true);
        // A Catmull-Rom curve through the three points gives a smooth 0.7 s arc from the pickup to
        // the coin readout.
        go.transform.DOPath(coinTrailEffectTrack, 0.7f, PathType.CatmullRom, PathMode.Full3D);
    }

    /// <summary>
    /// 设置加钱
    /// </summary>
    /// <param name="addnum"></param>
    public  void SetAddCoin(int addnum)
    {
        // Negative amounts are ignored, so this can only increase the total.
        if (addnum < 0)
            return;

        if (instance != null)
        {
            // The running coin total lives in UImgr rather than on this panel, and the text shows
            // that total.
            UImgr.instance.gotCoinThinsLevel += addnum;
            gotCoinText.text = UImgr.instance.gotCoinThinsLevel.ToString();
        }
    }

    #region 坐骑能量值加载
    /// <summary>
    /// 设置刷新得到坐骑能量
    /// </summary>
    /// <param name="currentenergy"></param>
    /// <param name="maxenergy"></param>
    public  void SetRefreshMountEnergy(float currentenergy, float maxenergy)
    {
        // Energy and HP share mountPanel. Showing energy hides the HP panel, and SetRefreshMountHp
        // does the reverse.
        GameHelper.SetActiveSafely(mountPanel, true);
        GameHelper.SetActiveSafely(mountBloodPanel, false);
        GameHelper.SetActiveSafely(mountEnergyPanel, true);
        // Bar width is the recorded full width times the energy ratio. With a full width of 200
        // and 30 of 120 energy, the bar becomes 50 wide and the text reads 25%.
        float tempenergy = originEnergySchduleWidth * (currentenergy / maxenergy);
        mountEnergySchdule.sizeDelta = new Vector2(tempenergy, mountEnergySchdule.rect.height);

        // The percentage is truncated, so a ratio of 0.999 shows 99%.
        int percent =(int)((currentenergy / maxenergy) * 100);
        mountEnergyPercent.text = percent+"%";
    }

    /// <summary>
    /// 关闭坐骑能量面板
    /// </summary>
    public void SetCloseMountEnergyPanel()
    {
        // Closing the energy view switches mountPanel back to the HP view.
        GameHelper.SetActiveSafely(mountEnergyPanel, false);
        GameHelper.SetActiveSafely(mountBloodPanel, true);
    }

    #endregion

    #region 坐骑血量值加载
    /// <summary>
    /// 设置刷新坐骑血量
    /// </summary>
    /// <param name="currentmounthp"></param>
    /// <param name="maxmounthp"></param>
    public  void SetRefreshMountHp(float currentmounthp, float maxmounthp)
    {
        GameHelper.SetActiveSafely(mountPanel, true);
        GameHelper.SetActiveSafely(mountEnergyPanel, false);
        GameHelper.SetActiveSafely(mountBloodPanel, true);
        // Same scaling as the energy bar, using originMountHpWidth.
        float tempmounthp = originMountHpWidth * (currentmounthp / maxmounthp);
        mountHpSchdule.sizeDelta = new Vector2(tempmounthp, mountHpSchdule.rect.height);
        // A trial mount shows the trial label instead of the HP number. Otherwise HP is shown
        // truncated to an int.
        mountHpText.text = GameManager.instance.Player.m_flags.m_isTrialMount ? "试用中" : ((int)currentmounthp).ToString();
    }

    /// <summary>
    /// 刷新坐骑试用血量
    /// </summary>
    /// <param name="trialmountid"></param>
    public void SetTrialMountHp(int trialmountid)
    {
        GameHelper.SetActiveSafely(mountPanel, true);
        GameHelper.SetActiveSafely(mountEnergyPanel, false);
        GameHelper.SetActiveSafely(mountBloodPanel, true);
        // A trial mount always shows a full-width bar, whatever its HP.
        mountHpSchdule.sizeDelta = new Vector2(originMountHpWidth, mountHpSchdule.rect.height);
        mountHpText.text = "试用中";
        SetIntiMountInfo(trialmountid);
    }

    #endregion

    /// <summary>
    /// 设置坐骑初始信息
    /// </summary>
    /// <param name="mountid"></param>
    public  void SetIntiMountInfo(int mountid)
    {
        // Only the two sprites are set here. The caller decides whether mountPanel is visible.
        GameHelper.SetSprite(mountNameImg, MountDataMgr.instance.GetMountName(mountid));
        GameHelper.SetSprite(mountImg, MountDataMgr.instance.GetMountSprite(mountid));
    }

    /// <summary>
    /// 设置坐骑消失初始信息
    /// </summary>
    public  void SetDisAppearMountInfo()
    {
        GameHelper.SetActiveSafely(mountPanel, false);
    }

    /// <summary>
    /// 进入传送门传送入到新的位置
    /// </summary>
    /// <param name="difficulty"></param>
    public  IEnumerator SetEnterTransportDoor(int difficulty)
    {
        yield return new WaitForSeconds(2.8f);

        if (UImgr.instance.currentLevelType == LevelType.Endless && GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss)
        {
            // The nested coroutines run on this panel, so hiding it stops road loading partway.
            yield return StartCoroutine (GroundManager.instance.SetLoadInitRoad(difficulty));
        }
        else if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.AwardLevel)
        {
            yield return StartCoroutine(GroundManager.instance.SetLoadAwardRoad(difficulty));
        }
    }

    /// <summary>
    /// 离开传送门传送入到新的位置
    /// </summary>
    /// <param name="difficulty"></param>
    public IEnumerator SetLeaveTransportDoor(int difficulty)
    {
        // The overlay is made the last sibling so it covers every other child while it fades to
        // full over 0.3 s.
        GameHelper.SetActiveSafely(fightUIPanelBackImg, true);
        fightUIPanelBackImg.transform.SetSiblingIndex(this.transform.childCount - 1);
        fightUIPanelBackImg.GetComponent<Image>().DOFade(1, 0.3f);
        yield return new WaitForSeconds(1);
        // The fade-out starts before the road load below, so loading happens while the overlay
        // fades away.
        fightUIPanelBackImg.GetComponent<Image>().DOFade(0, 0.3f).OnComplete(() => {
            GameHelper.SetActiveSafely(fightUIPanelBackImg, false);
        });
        // Any endless run except AwardLevel reloads the initial road. Everything else, including
        // non-endless levels, loads the award road.
        if (UImgr.instance.currentLevelType == LevelType.Endless && GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.AwardLevel)
        {
            yield return StartCoroutine(GroundManager.instance.SetLoadInitRoad(difficulty));
        }
        else
        {
            yield return StartCoroutine(GroundManager.instance.SetLoadAwardRoad(difficulty));
        }
    }

	/// <summary>
	/// 出现空中道具时的警报动画
	/// </summary>
	/// <param name="isright"></param>
	/// <returns></returns>
	public IEnumerator SetShowAriPropWarning(float posy, bool isright = true)
	{
		// A fresh warning comes from the pool under the same parent as the scene-placed warnings.
		GameObject airwarning = UIObjectPool.instance.GetObjectByName(airPropPrefab, airPropWarning[0].transform.parent, true, true, Vector3.zero, true);
        airwarning.transform.localScale = Vector3.one;
        Transform warningimg1 = airwarning.transform;
		Transform warningimg2 = airwarning.transform.GetChild(0).transform;

		if (isright)
		{
			// The root takes the requested height. Its child is moved to the right-side or
			// left-side x recorded in Start, so the caller chooses the edge with isright.
			warningimg1.position = new Vector3(warningimg1.position.x, posy, warningimg1.position.z);
			warningimg2.position = new Vector3(rightWarningImgPos.x, posy, warningimg2.position.z);
		}
		else
		{
			warningimg1.position = new Vector3(warningimg1.position.x, posy, warningimg1.position.z);
			warningimg2.position = new Vector3(leftWarningImgPos.x, posy, warningimg2.position.z);
		}

        // The 1 s lifetime is measured in unscaled time, so the warning still clears while
        // Time.timeScale is 0.
        float life = Time.unscaledTime + 1.0f;
        while (Time.unscaledTime < life)
        {
            yield return null;
        }

        // Only the pooled root is deactivated. Its position changes are left on it.
        GameHelper.SetActiveSafely(warningimg1.gameObject, false);
	}

    #region 技能按钮部分
    /// <summary>
    /// 如果是boss模式或函数模式，点击技能按钮将不会起作用
    /// </summary>
    public void SetCastSkill()
    {
		// Each guard below returns silently or with a message. The skill starts only if all of
		// them pass.
		if (!UImgr.instance.SetBtnPublicFunc())
			return;

		if (GameManager.instance.sheildJumpBtn)
        {
            return;
        }
        if (!PlayerSkillCDController.instance.canCastSkill)
        {
            return;
        }
        // Skills are refused in boss levels and in the Boss or AwardLevel endless difficulties.
        if (UImgr.instance.currentLevelType==LevelType.Boss||GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss|| GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.AwardLevel)
        {
            MessageController.SetShowMessage("此模式下不能释放该技能", Color.red, "middle");
            return;
        }
        if (GameManager.instance.Player.m_flags.isWin)
            return;
        if (GameManager.instance.Player.m_flags.m_isOnSpring)
        {
            MessageController.SetShowMessage("弹簧上不能释放该技能", Color.red, "middle");
            return;
        }
        // Casting pauses the game by setting timeScale to 0. Nothing here restores it, so whatever
        // closes playerSkillImgShowPanel must set time running again.
        Time.timeScale = 0;
        GameHelper.SetActiveSafely(playerSkillImgShowPanel, true);
        // Setting canCastSkill to false here makes later presses fail the cooldown guard above
        // until the controller sets it back.
        PlayerSkillCDController.instance.canCastSkill = false;
        GameHelper.SetActiveSafely(PlayerSkillCDController.instance.cdText.gameObject, true);
        // The role-specific image is chosen by m_testRoleID, so the array needs an entry for every
        // role id.
        GameHelper.SetActiveSafely(playerSkillShowImgsPar[GameManager.instance.Player.m_testRoleID], true);
    }
    #endregion

    /// <summary>
    /// 设置跳跃
    /// </summary>
    public void SetJump()
    {
        // Without a boss, jumping is left entirely to GameManager.
        if (GameManager.instance.currentBoss == null)
        {
            GameManager.instance.Jump();
        }
        else
        {
            // In the special skill state the jumps are counted in jumpTimesOnSkillShootState
            // against m_maxJumpTimes. For example, with a max of 2, a floor jump sets the counter
            // to 1, one air jump raises it to 2, and a third press is ignored.
            if (GameManager.instance.Player.m_flags.isSpecialSkillState)
            {
                if (GameManager.instance.Player.m_physics.GetIsOnFloor())
                {
                    // Landing resets the skill-state counter before the jump is counted.
                    GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState = 0;
                    GameManager.instance.Player.m_physics.Jump();
                    GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState++;
                }
                else
                {
                    if (GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState >= GameManager.instance.Player.m_flags.m_maxJumpTimes)
                    {
                        return;
                    }
                    // The first air jump in skill state also spawns a pooled effect at the player,
                    // recycled after 0.5 s.
                    if (GameManager.instance.Player.m_flags.m_jumpTimes == 0)
                    {
                        GameManager.instance.Player.m_physics.Jump();
                        GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState++;

                        GameObject go = PoolManager.Instance.GetItemByAssetPath("Effect/ErDuanTiaoMount");
                        GameHelper.SetActiveSafely(go, true);
                        go.transform.position = GameManager.instance.Player.transform.position;

                        EffectRecy effectRecy = go.GetComponent<EffectRecy>();
                        effectRecy.SetTime(0.5f);
                    }
                    else
                    {
                        // If regular jumps were already used, the counter continues from
                        // m_jumpTimes, so the two kinds of jump share one limit.
                        GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState = GameManager.instance.Player.m_flags.m_jumpTimes;
                        if (GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState >= GameManager.instance.Player.m_flags.m_maxJumpTimes)
                        {
                            return;
                        }
                        GameManager.instance.Player.m_physics.Jump();
                        GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState++;
                    }
                }
            }
            else
            {
                if (GameManager.instance.Player.m_physics.GetIsOnFloor())
                {
                    GameManager.instance.Jump();
                }
                else
                {
                    if (GameManager.instance.Player.m_flags.m_jumpTimes == 0)
                    {
                        // Leaving the skill state while airborne carries the skill-state jump
                        // count into m_jumpTimes, so the air jumps already used still count toward
                        // the limit.
                        GameManager.instance.Player.m_flags.m_jumpTimes = GameManager.instance.Player.m_flags.jumpTimesOnSkillShootState;
                        GameManager.instance.Jump();
                    }
                    else
                    {
                        GameManager.instance.Jump();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置攻击
    /// </summary>
    public void SetAttack()
    {
        GameManager.instance.Attack();
    }

    #region 战斗界面与页面的跳转按钮
    /// <summary>
    /// 主页按钮
    /// </summary>
    public void SetToWhetherContinuePanel()
    {
        // This does nothing while the guide has disabled controls or the shared button check
        // fails.
        if (GuideMgr.Instance._disControl)
            return;
		if (!UImgr.instance.SetBtnPublicFunc())
			return;

		// The game is paused before the prompt opens. SetBackToGame resumes it.
		Time.timeScale = 0;
        // A tip panel that is already open is hidden before the question is shown.
        if (TipPanel.instance != null)
        {
            if (TipPanel.instance.gameObject.activeSelf)
            {
                GameHelper.SetActiveSafely(TipPanel.instance.gameObject, false);
            }
        }
        // SetBackToMainCity and SetBackToGame are passed as the prompt's two callbacks.
        TipPanel.SetOpenSelf(SetBackToMainCity, SetBackToGame, ConstString.whetherBackToMainCity);
    }

    /// <summary>
    /// 返回继续玩
    /// </summary>
    private void SetBackToGame()
    {
        Time.timeScale = 1;
    }

    //返回主菜单
    public  void SetBackToMainCity()
    {
        // The pool is cleared and camera tweens are killed before leaving, and SetExitSelf is
        // handed to UImgr to hide this panel.
        PoolManager.Instance.m_objPool.Clear();
        UImgr.instance.uiCamera.transform.DOKill();
        UImgr.instance.SetBackToMainCity(SetExitSelf);
    }
    #endregion

    #region 玩家技能部分
    /// <summary>
    /// The sprite name is "PlayerSkill" followed by the id, so id 2 loads "PlayerSkill2".
    /// </summary>
    public  void SetPlayerSkillImg(int playerid)
    {
        GameHelper.SetSprite(playerSkillImg, "PlayerSkill" + playerid);
    }
    #endregion

    public void SetActiveFightUIBackImg(bool isactive)
    {
        GameHelper.SetActiveSafely(fightUIPanelBackImg, isactive);
    }
    #region 各种主界面的报警
    /// <summary>
    /// 设置显示召唤坐骑报警
    /// </summary>
    public IEnumerator SetShowCallMountWarning()
    {
        // The banner pops from scale 0 to 1 with an overshoot over 0.5 s, holds for 1 s of scaled
        // time, then fades over 1 s.
        GameHelper.SetActiveSafely(callMountWarning.gameObject, true);
        callMountWarning.transform.localScale = Vector3.zero;
        callMountWarning.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(1);
        callMountWarning.DOFade(0, 1f).OnComplete(() => {
            GameHelper.SetActiveSafely(callMountWarning.gameObject, false);
            // Alpha is restored after hiding, so the next call starts visible.
            callMountWarning.color = new Color(1, 1, 1, 1);
        });
    }

    /// <summary>
    /// 设置显示进入奖励关卡报警
    /// </summary>
    public IEnumerator SetShowEnterAwardLevelWarning()
    {
        // The start position is recorded so it can be restored after the banner has left the
        // screen.
        Vector3 originpos = enterAwardLevelWarning.transform.localPosition;

        GameHelper.SetActiveSafely(enterAwardLevelWarning.gameObject, true);
        // Three chained moves: 875 units in 0.3 s, a slow 100-unit drift over 0.8 s, and a
        // 975-unit exit in 0.3 s, a total of 1950 units. Each step reads the position at the
        // moment it starts.
        enterAwardLevelWarning.transform.DOLocalMoveX((enterAwardLevelWarning.transform.localPosition.x + 875), 0.3f).OnComplete(() =>
        {
            enterAwardLevelWarning.transform.DOLocalMoveX((enterAwardLevelWarning.transform.localPosition.x + 100), 0.8f).OnComplete(() =>
            {
                enterAwardLevelWarning.transform.DOLocalMoveX((enterAwardLevelWarning.transform.localPosition.x + 975), 0.3f).OnComplete(() =>
                {
                    GameHelper.SetActiveSafely(enterAwardLevelWarning.gameObject, false);
                    enterAwardLevelWarning.transform.localPosition = originpos;
                });
            });
        });
        // The coroutine ends after one frame, while the tween chain keeps running on its own.
        yield return null;
    }


    /// <summary>
    /// 设置Boss出现报警
    /// </summary>
    public void SetBossAppearFunc()
    {
        // The sound plays at once, and the banner animation runs as a coroutine on this panel.
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundAppearBoss], MusicType.Sound, false);
        StartCoroutine(SetShowBossAppearWarning());
    }

    /// <summary>
    /// bossAppearWarning[0] drops 340 units in 0.5 s, holds for 2 s of scaled time, then fades out
    /// and is reset to its recorded position and full alpha. The array needs two entries because
    /// SetShowCallNewMount uses [1].
    /// </summary>
    public IEnumerator SetShowBossAppearWarning()
    {
        Vector3 imgpos1 = Vector3.zero;
        GameHelper.SetActiveSafely(bossAppearWarning[0].gameObject, true);
        imgpos1 = bossAppearWarning[0].transform.localPosition;
        bossAppearWarning[0].transform.DOLocalMoveY(bossAppearWarning[0].transform.localPosition.y - 340, 0.5f);
        yield return new WaitForSeconds(2);
        bossAppearWarning[0].DOFade(0, 0.5f).OnComplete(() => {
            GameHelper.SetActiveSafely(bossAppearWarning[0].gameObject, false);
            bossAppearWarning[0].transform.localPosition = imgpos1;
            bossAppearWarning[0].color = new Color(1, 1, 1, 1);
        });
    }

    /// <summary>
    /// 召唤坐骑的报警
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetShowCallNewMount()
    {
        // Same pattern as the boss warning, but element [1] slides 900 units right instead of
        // dropping.
        Vector3 imgpos2 = Vector3.zero;
        GameHelper.SetActiveSafely(bossAppearWarning[1].gameObject, true);
        imgpos2 = bossAppearWarning[1].transform.localPosition;
        bossAppearWarning[1].transform.DOLocalMoveX(bossAppearWarning[1].transform.localPosition.x + 900, 0.5f);
        yield return new WaitForSeconds(2);
        bossAppearWarning[1].DOFade(0, 0.5f).OnComplete(() => {
            GameHelper.SetActiveSafely(bossAppearWarning[1].gameObject, false);
            bossAppearWarning[1].transform.localPosition = imgpos2;
            bossAppearWarning[1].color = new Color(1, 1, 1, 1);
        });
    }

    /// <summary>
    /// 成就出现
    /// </summary>
    public void SetShowNewAchi()
    {
        // The panel rises 100 units over 0.3 s. SetDisappAchi moves it back down by the same 100,
        // so the two calls must alternate to keep the panel in place.
        achievementPanel.transform.DOLocalMoveY(achievementPanel.transform.localPosition.y + 100, 0.3f);
    }

    /// <summary>
    /// 新成就出现消失
    /// </summary>
    public void SetDisappAchi()
    {
        GameHelper.SetActiveSafely(achievementDisappEffect, false);
        // The drop back is an instant snap, not a tween.
        achievementPanel.transform.localPosition -= new Vector3(0, 100, 0);
    }


    public void SetShowSkillBtn()
    {
        // SetUpdate(true) lets the slide run while Time.timeScale is 0. Only x moves toward the
        // show target.
        btnSkill.DOLocalMoveX(btnSkillTargetTrans[0].localPosition.x, 0.3f).SetUpdate(true);
    }

    public void SetDisappearSkillBtn()
    {
        // Hiding snaps the button to the full local position of the hide target, with no
        // animation.
        btnSkill.transform.localPosition = new Vector3(btnSkillTargetTrans[1].localPosition.x, btnSkillTargetTrans[1].localPosition.y, btnSkillTargetTrans[1].localPosition.z);
    }

    /// <summary>
    /// 设置受到伤害
    /// </summary>
    public void SetShowHurtImg()
    {
        // Killing any running fade first lets a fresh hit restart the flash at full alpha instead
        // of stacking tweens.
        playerHurtImg.DOKill();
        GameHelper.SetActiveSafely(playerHurtImg.gameObject, true);
        playerHurtImg.color = new Color(1, 1, 1, 1);
        // InQuart keeps the flash strong at first and then drops it off quickly over 1 s.
        playerHurtImg.DOFade(0, 1f).SetEase(Ease.InQuart).OnComplete(() => {
            GameHelper.SetActiveSafely(playerHurtImg.gameObject, false);
        });
    }
    /// <summary>
    /// Shows the boss introduction panel. Nothing in this file hides it again.
    /// </summary>
    public void SetShowBossIntroduction()
    {
        GameHelper.SetActiveSafely(bossIntroductionPanel, true);
    }

    #endregion

    /// <summary>
    /// 设置刷新路段
    /// </summary>
    /// <param name="roadindex"></param>
    public void SetRefreshRoadIndex(string roadindex)
    {
        // The readout is activated on the first update and then keeps the latest string.
        GameHelper.SetActiveSafely(currentRoadIndex.gameObject, true);
        currentRoadIndex.text = roadindex;
    }

    public IEnumerator SetDelayShowThisPanel()
    {
        // The wait is 1 s of scaled time, so it stalls while the game is paused.
        yield return new WaitForSeconds(1);
        SetAppearEveryPart();
    }

    public void SetAppearEveryPart()
    {
        // The overlay stays on during the 0.5 s slide and is turned off when part 3 finishes.
        GameHelper.SetActiveSafely(fightUIPanelBackImg, true);
        // Parts 0 and 1 move down and up by 500, and parts 2 and 3 right and left.
        // SetDisappearEveryPart reverses each move, so the two calls must alternate or the parts
        // drift by 500 each time.
        allParts[0].DOLocalMoveY(allParts[0].localPosition.y - 500, 0.5f);
        allParts[1].DOLocalMoveY(allParts[1].localPosition.y + 500, 0.5f);
        allParts[2].DOLocalMoveX(allParts[2].localPosition.x + 500, 0.5f);
        allParts[3].DOLocalMoveX(allParts[3].localPosition.x - 500, 0.5f).OnComplete(() => {
            GameHelper.SetActiveSafely(fightUIPanelBackImg, false);
        });
        // The swapped layout puts the buttons on opposite sides, so their slide directions are
        // mirrored.
        if (operationDefaultDirect)
        {
            btnJump.DOLocalMoveX(btnJump.localPosition.x + 500, 0.5f);
            btnAttack.DOLocalMoveX(btnAttack.localPosition.x - 500, 0.5f);
        }
        else
        {
            btnJump.DOLocalMoveX(btnJump.localPosition.x - 500, 0.5f);
            btnAttack.DOLocalMoveX(btnAttack.localPosition.x + 500, 0.5f);
        }
    }

    /// <summary>
    /// Mirror of SetAppearEveryPart: the same 500-unit moves in the opposite directions, with the
    /// overlay on until part 3 finishes.
    /// </summary>
    public void SetDisappearEveryPart()
    {
        GameHelper.SetActiveSafely(fightUIPanelBackImg, true);
        allParts[0].DOLocalMoveY(allParts[0].localPosition.y + 500, 0.5f);
        allParts[1].DOLocalMoveY(allParts[1].localPosition.y - 500, 0.5f);
        allParts[2].DOLocalMoveX(allParts[2].localPosition.x - 500, 0.5f);
        allParts[3].DOLocalMoveX(allParts[3].localPosition.x + 500, 0.5f).OnComplete(() => {
            GameHelper.SetActiveSafely(fightUIPanelBackImg, false);
        });
        if (operationDefaultDirect)
        {
            btnJump.DOLocalMoveX(btnJump.localPosition.x - 500, 0.5f);
            btnAttack.DOLocalMoveX(btnAttack.localPosition.x + 500, 0.5f);
        }
        else
        {
            btnJump.DOLocalMoveX(btnJump.localPosition.x + 500, 0.5f);
            btnAttack.DOLocalMoveX(btnAttack.localPosition.x - 500, 0.5f);
        }
    }

    public void SetShowSpeedLine()
    {
        // Visibility is toggled here and in SetDisappearSpeedLine.
        GameHelper.SetActiveSafely(speedLineImg.gameObject, true);
    }

    public void SetDisappearSpeedLine()
    {
        GameHelper.SetActiveSafely(speedLineImg.gameObject, false);
    }

    public void SetExchangeBtnPos()
    {
        // Swaps the two buttons' local positions. Calling it twice restores the original layout.
        Vector3 tempPos =btnJump.transform.localPosition;
        btnJump.transform.localPosition = btnAttack.transform.localPosition;
        btnAttack.transform.localPosition = tempPos;
    }

    #region buff中的 显示卡背包UI实现函数
    public void SetBtnChangeRoleFunc()
    {
		// This does nothing if the shared button check fails or jumping is blocked.
		if (!UImgr.instance.SetBtnPublicFunc())
			return;
		if (GameManager.instance.sheildJumpBtn)
        {
            return;
        }
        // On level id 26 the button hides itself and the overlay turns on instead of opening the
        // package panel.
        if (UImgr.instance.curLevelId == 26)
        {
            GameHelper.SetActiveSafely(btnChangeRole.gameObject, false);
            SetActiveFightUIBackImg(true);
        }
        else
        {
            // Otherwise the press is logged, the fight-time package flag is set, the game is
            // paused, and the package panel opens with argument 4.
            UImgr.instance.SetSendPageLog(false, ConstString.fightUIPanel, ConstString.fightUIPanel_ChangeRole, string.Empty);
            UImgr.instance.isOpenPackagePanelInFighting = true;
            Time.timeScale = 0;            
            PackagePanel.SetOpenSelf(4);
        }
    }

    public void SetShowEnterPackageTran()
    {
        // The holder slides 500 units left over 0.3 s, and the slide runs even while paused.
        enterPackageTran.DOLocalMoveX(enterPackageTran.transform.localPosition.x-500, 0.3f).SetUpdate(true);
    }

    public void SetDisappearEnterPackageTran()
    {
        Vector3 temppos = enterPackageTran.transform.localPosition;
        // Pushes the holder 500 units right at once, undoing SetShowEnterPackageTran. The two
        // calls must alternate.
        enterPackageTran.transform.localPosition = new Vector3(temppos.x + 500, temppos.y, temppos.z);
    }

	/// <summary>
	/// 判读是否显示按钮，用来更新换土豆的动作
	/// </summary>
	public void SetJudgeShowBtnEnterPackagePanelBtn()
	{
		// Nothing changes unless ShowBtUI reports isLooseUI. In that case both buttons keep their
		// current visibility.
		if (!ShowBtUI.instance.isLooseUI) { return; }
			//判读是否购买了全开玩家图片
			if (PackageDataMgr.instance.SetJudgeIsBuyVip())
			{
				//隐藏换角色按钮
				GameHelper.SetActiveSafely(btnChangeRole.gameObject, false);
				//判读是否所有的开关全被打开
				if (PackageDataMgr.instance.SetJudgePackageIsHave(0) && PackageDataMgr.instance.SetJudgePackageIsHave(1) && PackageDataMgr.instance.SetJudgePackageIsHave(2) && PackageDataMgr.instance.SetJudgePackageIsHave(3))
				{
					// With the VIP purchase, the package button shows only while at least one of
					// slots 0 to 3 is still missing.
					GameHelper.SetActiveSafely(btnEnterPackagePanel.gameObject, false);
				}
				else
				{
					GameHelper.SetActiveSafely(btnEnterPackagePanel.gameObject, true);
				}
			}
			else
			{
				// Without the VIP purchase, only the role-change button shows.
				GameHelper.SetActiveSafely(btnChangeRole.gameObject, true);
				GameHelper.SetActiveSafely(btnEnterPackagePanel.gameObject, false);
			}
	}

	/// <summary>
	/// 设置点击换土豆按钮事件(替换召唤兽的触摸事件函数)
	/// </summary>
	public void SetEnterPackagePanle()
	{
		// This does nothing if the shared button check fails or jumping is blocked.
		if (!UImgr.instance.SetBtnPublicFunc())
			return;
		if (GameManager.instance.sheildJumpBtn)
        {
            return;
        }
		UImgr.instance.SetSendPageLog(false, ConstString.fightUIPanel, ConstString.fightUIPanel_changeEquipment, string.Empty);
		// Up to four independent draws from slots 0 to 3. The first slot not yet owned pauses the
		// game and opens the package panel on it. Draws can repeat, so four draws can all land on
		// owned slots even when a free one exists, and then nothing opens.
		for (int i = 0; i < 4; i++)
        {
            int random = Random.Range(0, 4);
            if (PackageDataMgr.instance.SetJudgePackageIsHave(random))
            {
                continue;
            }
            else
            {
                Time.timeScale = 0;
                UImgr.instance.isOpenPackagePanelInFighting = true;
                PackagePanel.SetOpenSelf(random);
                break;
            }
        }
    }


    #endregion
    /// <summary>
    /// 显示完美击杀警告
    /// </summary>
    public void SetShowPerfectKillWarning()
    {
        // While a warning is already playing, further calls are ignored until the fade-out
        // completes.
        if (isShowingPerfectWarning)
            return;

        isShowingPerfectWarning = true;
        StartCoroutine(SetDelayShowPerfectKillWarning());
    }

    /// <summary>
    /// 设置击杀Boss时的警告，为了防止早击杀boss时造成连击报警
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetDelayShowPerfectKillWarning()
    {
        // The flag is set here too, so starting the coroutine directly also blocks overlapping
        // calls.
        isShowingPerfectWarning = true;
        // Killing earlier tweens and resetting alpha and the 3x scale gives each showing the same
        // starting state.
        perfectKillWarning.transform.DOKill();
        GameHelper.SetActiveSafely(perfectKillWarning.gameObject, true);
        perfectKillWarning.color = new Color(1, 1, 1, 1);
        perfectKillWarning.transform.localScale = new Vector3(3, 3, 3);
        // The shrink runs even while paused. The 1 s hold uses scaled time, so a pause delays the
        // fade and keeps the flag set.
        perfectKillWarning.transform.DOScale(1f, 0.3f).SetUpdate(true).SetEase(Ease.OutElastic);
        yield return new WaitForSeconds(1);
        perfectKillWarning.DOFade(0, 0.5f).OnComplete(() =>
        {
            GameHelper.SetActiveSafely(perfectKillWarning.gameObject, false);
            // The flag clears only after the 0.5 s fade has finished, which allows the next
            // warning.
            isShowingPerfectWarning = false;
        });
    }
}
