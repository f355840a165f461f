/*
 * Runs the end-of-level result screen. Start calls SetInit, which adds this level's coins and
 * computes the final score with mount, pet, wing and prop bonuses. Start then advances the
 * unlocked-level count. In Endless mode it shows the score at once. Otherwise it sends a play log,
 * updates guide state, animates the stars and then shows the score. SetShowAccountData fills in
 * the bonus breakdown. Outside demo mode it runs SetShowAccountRank, which writes the rank
 * progress back to RankDataMgr frame by frame and may open a gift panel before the Continue button
 * appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

//单机结算界面
public class SuccessPanel : UIPanelBase
{
	public static SuccessPanel instance; //自己的全局变量
	public GameObject accountStarPanel; //目标完成关卡星星显示
	public GameObject fightAccountPanel; //无尽模式显示装饰
	public GameObject scorePanel; //显示当前分数
	public GameObject btnContinue; //继续按钮
    public GameObject theHighestScoreSymble; //最高记录字样
    public Text gotCoinText; //关卡总共获取的钱
    public Text petAdditionText; //宠物增益
    public Text mountAdditionText; //坐骑增益
    public Text wingAdditionText; //翅膀增益
    public Text propAdditionText; //道具增益
    public GameObject rankPanel; //段位显示面板
    public RectTransform rankSchduleImg; //进度条
    public Text rankSchduleText; //进度条文字
    public GameObject accountDataPanel; //结算数据展示面板
	/// <summary>
	/// Used as a divisor: the rank experience to add, divided by this, gives the per-frame step.
	/// </summary>
	public float rankIncreaseFrame = 100; //动画播放帧数
	private int score; //最终积分
	/// <summary>
	/// Full bar width captured in SetInit before any resize, so the bar width equals exp / needed ×
	/// this value.
	/// </summary>
	private float tempRankSchduleImgWidth;
	
	/// <summary>
	/// Indexed by RankDataMgr.curRankLevel, so it needs an entry for every non-final rank level.
	/// </summary>
	public GameObject[] curRankImgs; //当前段位
	public GameObject[] nextRankImgs; //下一段位
	public GameObject finalRankImg; //终极大师段位图片.
	
	public Transform flagImg2; //升级提示两个
	public Transform flagImg1; //升级提示一个
	/// <summary>
	/// Which stage flag should fire next. SetShowAccountRank recomputes it, and
	/// SetShowRankStageFlag bumps it each time a flag fires.
	/// </summary>
	private int rankStage = 3; //段位级别
	public GameObject[] stars; //关卡星星目标显示
	public float showStarIntervalTime = 0.5f; //关卡星星显示间隔时间
	public float starDoScaleTime = 0.15f; //单个星星展开动画时间

    public GameObject btnVideo;
    private int mountaddiscore;
    private int petaddiscore;
    private int wingaddiscore;
    private int propaddiscore;
    private int gotCoinThisLevel;
    /// <summary>
    /// Experience needed for the level after curRankLevel. Cached for the flag checks during the
    /// animation.
    /// </summary>
    private int nextRankExp; //下一个段位所需经验.

	// Use this for initialization
	void Awake ()
	{
		instance = this;
        // The video reward button is decided once, on creation, from the ad type's availability.
        if (SDKManager.instance.GetADType(PushType.krp))
        {
            btnVideo.SetActive(true);
        }
        else
        {
            btnVideo.SetActive(false);
        }
	}

    void OnEnable()
    {
        SDKManager.instance.OpenScreenAdvertisement(4);
    }

    public void GetVideoAward()
    {
        SDKManager.instance.OnVideoGiftPackgeClick(-3, VideoCallBack,VideoFailueCallBack);
    }

    public void VideoCallBack()
    {
        GainThingPanel.SetOpenSelf(1, 10);
        // On a successful video, the reward panel is shown and 10 of item 1 is added.
        LItemManager.Instance.AddItem(1, 10);
    }

    public void VideoFailueCallBack()
    {
        // The daily-limit result code gets its own message; every other failure gets the generic
        // load-failure text.
        switch (SDKManager.instance.adResType)
        {
            case AdPlayResultCode.AD_PLAY_RESULT_CODE_FULL_OF_TODAY:
                MessageController.SetShowMessage("视频已达上限，明日再来！", Color.red, "middle");
                break;
            default:
                MessageController.SetShowMessage("视频加载失败！", Color.red, "middle");
                break;
        }
    }

	// Use this for initialization
	void Start ()
	{
		// Must run first: the star and score display below read the score it computes.
		SetInit ();
		// Advances progress only when the level just cleared is the newest one. Example:
		// curLevelId 5 and passLevelNum 5 gives 6, while replaying level 3 leaves it at 5.
		if (UImgr.instance.curLevelId == UImgr.instance.passLevelNum) {
			UImgr.instance.passLevelNum++;
			UImgr.instance.SetPassLevelNum();
		}
        if (UImgr.instance.currentLevelType == LevelType.Endless)
        {
			GameHelper.SetActiveSafely(fightAccountPanel,true);
			SetShowScroe();
        }
        else
        {
            LAldenia.Instance.logSender.sendPlayLog(true, GameManager.instance.reviveTimes, GameManager.instance.GetRunDistance(), GameManager.instance.GetScore(), (int)GameManager.instance.gameLastTime, UImgr.instance.gotCoinThinsLevel);
            if (!UImgr.instance.unlockAllLevel)
            {
                // Guide progress is tracked through item 4's count. The first step moves the guide
                // to SecondStep and adds one item 4.
                if (UImgr.instance.guideIndex == GuideIndex.FirstStep)
                {
                    if (GuideMgr.Instance != null)
                    {
                        GuideMgr.Instance.CurStageGuideComplet();
                    }
                    UImgr.instance.guideIndex = GuideIndex.SecondStep;
                    LItemManager.Instance.AddItem(4, 1);
                }
                else if (UImgr.instance.guideIndex == GuideIndex.SecondStep)
                {
                    // Example: count 3 after clearing level 2 completes the guide, sets it to None
                    // and removes 26 of item 4.
                    if (LItemManager.Instance.GetItem(4).Count - 1 == UImgr.instance.curLevelId)
                    {
                        if (GuideMgr.Instance != null)
                        {
                            GuideMgr.Instance.CurStageGuideComplet();
                        }
                        UImgr.instance.guideIndex = GuideIndex.None;
                        LItemManager.Instance.AddItem(4, -26);
                    }
                }
                else
                {
                    // Count 1 with level 0 completes the stage guide and turns the UI guide off.
                    // Count 3 with level 2 turns it on.
                    if (LItemManager.Instance.GetItem(4).Count == 1 && (LItemManager.Instance.GetItem(4).Count - 1 == UImgr.instance.curLevelId))
                    {
                        if (GuideMgr.Instance != null)
                        {
                            GuideMgr.Instance.CurStageGuideComplet();
                        }
                        UImgr.instance.isNeedUIGuide = false;
                    }
                    if (LItemManager.Instance.GetItem(4).Count == 3 && (LItemManager.Instance.GetItem(4).Count - 1 == UImgr.instance.curLevelId))
                    {
                        UImgr.instance.isNeedUIGuide = true;
                    }
                    // Item 4 grows by one only when the cleared level equals count - 1. Example:
                    // count 3 with level 2 becomes 4; replaying level 1 adds nothing.
                    if (LItemManager.Instance.GetItem(4).Count - 1 == UImgr.instance.curLevelId)
                    {
                        LItemManager.Instance.AddItem(4, 1);
                    }
                }
            }
			GameHelper.SetActiveSafely(accountStarPanel,true);
			StartCoroutine(SetShowStar());
        }
	}

	void SetInit()
	{
		GameManager.instance.gameOver = true;
        // Marks the game over and blocks Esc while the result screen is shown.
        UImgr.instance.canExecuteEsc = false;
		MusicMgr.instance.audioSource[0].Stop ();
		MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundWinPanel],MusicType.Sound,false);
        // Coins = base × (1 + mount + pet + wing coin additions), truncated. Example: 100 × (1 +
        // 0.1 + 0.2 + 0.05) = 135. The result is added to item 2.
        gotCoinThisLevel = (int)(UImgr.instance.gotCoinThinsLevel * (1 + MountDataMgr.instance.GetMountCoinAddi(GameManager.instance.Player.m_testMountID) + PetDataMgr.instance.GetPetCoinAddi(GameManager.instance.Player.m_testPetID) + WingDataMgr.instance.GetWingCoinAddi(WingDataMgr.instance.curWingId)));
        LItemManager.Instance.AddItem(2, gotCoinThisLevel);
		float mountaddiscoreau = (MountDataMgr.instance.GetMountScoreAddition (GameManager.instance.Player.m_testMountID));
		float petaddiscoreau = (PetDataMgr.instance.GetPetScoreAddition(GameManager.instance.Player.m_testPetID));
		float wingaddiscoreau = (WingDataMgr.instance.GetWingScoreAddition(GameManager.instance.Player.m_testWingId));
        // Each bonus is the base score times its own addition, truncated separately. Example: base
        // 1000 with mount 0.15 gives 150.
        mountaddiscore = (int)(GameManager.instance.GetScore() * mountaddiscoreau);
        petaddiscore = (int)(GameManager.instance.GetScore() * petaddiscoreau);
        wingaddiscore = (int)(GameManager.instance.GetScore() * wingaddiscoreau);
        propaddiscore = (int)(GameManager.instance.GetScore() * GameManager.instance.scoreAdditionProp);
		// Final score is the base plus all four bonuses. Stars, the score counter and rank gain
		// all use this value.
		score = GameManager.instance.GetScore() + mountaddiscore + petaddiscore + wingaddiscore + propaddiscore;
        tempRankSchduleImgWidth = rankSchduleImg.rect.width;
        GameHelper.SetActiveSafely(btnContinue, false);
		GameHelper.SetActiveSafely(scorePanel,false);
        if (!UImgr.instance.isDemo)
        {
			if (!RankDataMgr.instance.GetIsFinalRank()) {
				GameHelper.SetActiveSafely(rankPanel,true);
				GameHelper.SetActiveSafely(curRankImgs[RankDataMgr.instance.curRankLevel],true);
				GameHelper.SetActiveSafely(nextRankImgs[RankDataMgr.instance.curRankLevel],true);
				rankSchduleText.text = RankDataMgr.instance.curRankExp.ToString () + "/" + RankDataMgr.instance.rankExp[RankDataMgr.instance.curRankLevel + 1].ToString ();
				// Example: 300 exp of 1200 needed on a 400-wide bar gives width 100.
				rankSchduleImg.sizeDelta = new Vector2 ((float)RankDataMgr.instance.curRankExp / (float)RankDataMgr.instance.rankExp [RankDataMgr.instance.curRankLevel + 1] * tempRankSchduleImgWidth, rankSchduleImg.rect.height);
			} else {
				GameHelper.SetActiveSafely(rankPanel,false);
				GameHelper.SetActiveSafely(finalRankImg,true);
			}
        }
	}

	//激活自己界面
	public static void SetOpenSelf()
	{
		// The fight UI is closed first. This panel registers no escape action, consistent with Esc
		// being disabled in SetInit.
		FightUIPanelMgr.instance.SetExitSelf();
		if (instance == null) {
			UImgr.SetOpenSelf (UImgr.instance.uipanels.successPanel);
		} else {
			UImgr.SetShowPanel (instance.gameObject);
		}
	}

	//退出自己界面
	public void SetExitSelf()
	{
		GameHelper.SetActiveSafely(gameObject, false);
	}

	//判断关卡星星数量并记录
	void SetJudgeStarNum()
	{
		int levelId = UImgr.instance.curLevelId;
		// Score below the second threshold gives 1 star, below the third gives 2, otherwise 3. The
		// level's stored best is only ever raised.
		if (score < LevelStarDataMgr.instance.GetLevelStarStandar (levelId).secondStarStandar) {
			LevelStarDataMgr.thisLevelStarNum = 1;
		} else if (score >= LevelStarDataMgr.instance.GetLevelStarStandar (levelId).secondStarStandar && score < LevelStarDataMgr.instance.GetLevelStarStandar (levelId).thirdStarStandar) {
			LevelStarDataMgr.thisLevelStarNum = 2;
		} else {
			LevelStarDataMgr.thisLevelStarNum = 3;
		}
		if (LevelStarDataMgr.thisLevelStarNum > LevelStarDataMgr.instance.curLevelStarNum) {
			LevelStarDataMgr.instance.curLevelStarNum = LevelStarDataMgr.thisLevelStarNum;
		}
	}

	IEnumerator SetDelayShowStar()
	{
		// Reveals stars one at a time, each scaling to one over starDoScaleTime, with
		// showStarIntervalTime between them. stars needs at least three entries.
		for (int i = 0; i < LevelStarDataMgr.thisLevelStarNum; i++) {
			GameHelper.SetActiveSafely(stars[i],true);
			stars [i].transform.DOScale (Vector3.one, starDoScaleTime);
			yield return new WaitForSeconds(showStarIntervalTime);
		}
	}

	public IEnumerator SetShowStar()
	{
		SetJudgeStarNum ();
		// Waits for every star before showing the score.
		yield return StartCoroutine (SetDelayShowStar());
		SetShowScroe();
	}

	public void SetShowScroe()
	{
		GameHelper.SetActiveSafely(scorePanel,true);
		// The score panel is expected to carry a NumberController, which gets the final score as
		// its target.
		scorePanel.GetComponent<NumberController>().SetTargetNumber(score);
	}

    public void SetShowAccountData()
    {
		GameHelper.SetActiveSafely(accountDataPanel,true);
        if (UImgr.instance.currentLevelType == LevelType.Endless)
        {
            // The best score is only tracked in Endless mode, and only a strictly higher score
            // replaces it.
            if (score > UImgr.instance.theHighestScore)
            {
                UImgr.instance.theHighestScore = score;
				GameHelper.SetActiveSafely(theHighestScoreSymble,true);
                theHighestScoreSymble.transform.DOScale(1, 0.30f).SetEase(Ease.OutElastic);
            }
        }
        gotCoinText.text = gotCoinThisLevel.ToString();
        mountAdditionText.text = mountaddiscore.ToString();
        petAdditionText.text = petaddiscore.ToString();
        wingAdditionText.text = wingaddiscore.ToString();
        propAdditionText.text = propaddiscore.ToString();
        if (!UImgr.instance.isDemo)
        {
            StartCoroutine(SetShowAccountRank());
        }
        else
        {
			// In demo mode the rank animation is skipped and Continue appears at once.
			GameHelper.SetActiveSafely(btnContinue,true);
        }
    }

	//展示段位晋升标识
	void SetShowRankStageFlag()
	{
		// The bar is split into RankDataMgr.rankStage equal segments, using integer division.
		// Example: 900 needed over 3 stages gives 300 per segment; 300 exp yields 1, so when
		// rankStage is 1, flagImg2 pulses and rankStage becomes 2. The bump stops each flag from
		// firing again.
		if ((RankDataMgr.instance.curRankExp / (nextRankExp/RankDataMgr.rankStage)) == 1 && rankStage == 1) {
			rankStage++;
			SetFlageImgDoScale(flagImg2);
		}else if ((RankDataMgr.instance.curRankExp / (nextRankExp/RankDataMgr.rankStage)) == 2 && rankStage == 2) {
			rankStage++;
			SetFlageImgDoScale(flagImg1);
		} else if ((RankDataMgr.instance.curRankExp / (nextRankExp / RankDataMgr.rankStage)) == 3 && rankStage == 3) {
			rankStage++;
            SetFlageImgDoScale(nextRankImgs[RankDataMgr.instance.curRankLevel].transform);
		}

	}
    //段位变化
    public IEnumerator SetShowAccountRank()
    {
        bool isupgrading = false; //当下是否发生升级
        bool isincreasing = true; //是否该停止段位增加
        int temprankstage = RankDataMgr.instance.curRankStage;
        int tempcurrankexp = RankDataMgr.instance.curRankExp;
		if (!RankDataMgr.instance.GetIsFinalRank ()) {

		nextRankExp = RankDataMgr.instance.rankExp[RankDataMgr.instance.curRankLevel + 1];
		// Example: 450 exp with 300-wide segments gives stage 2, so the next flag fires on
		// entering the third segment.
		rankStage = (tempcurrankexp) / (nextRankExp/RankDataMgr.rankStage) + 1;
		// The experience to animate is the score, capped at the level's requirement.
		float needincreaseexp = nextRankExp >= score ? score : nextRankExp; //需要增长段位经验
        int increasespeed = (int)(needincreaseexp / rankIncreaseFrame); //每次增加速度
        // Example: score 500 with 900 needed gives 500 / 100 = 5, raised to the minimum step of 8.
        if (increasespeed < 8)
        {
            increasespeed = 8;
        }
        while (isincreasing)
        {
            RankDataMgr.instance.curRankExp += increasespeed;
            // Hitting the requirement clamps exp to it, marks an upgrade and ends the loop.
            if (RankDataMgr.instance.curRankExp >= nextRankExp) //当前可升级
            {
                RankDataMgr.instance.curRankExp = nextRankExp;
                isupgrading = true;
                isincreasing = false;
                RankDataMgr.instance.curRankStage = RankDataMgr.rankStage;
            }
            // Separately, reaching start + score clamps exp there and ends the loop. Whichever
            // limit comes first decides the outcome.
            if (RankDataMgr.instance.curRankExp >= tempcurrankexp + score) //当前段位增长完成
            {
                RankDataMgr.instance.curRankExp = tempcurrankexp + score;
                isincreasing = false;
            }
            
            rankSchduleText.text = RankDataMgr.instance.curRankExp.ToString() + "/" + RankDataMgr.instance.rankExp[RankDataMgr.instance.curRankLevel + 1].ToString();
			rankSchduleImg.sizeDelta = new Vector2((float)RankDataMgr.instance.curRankExp/(float)nextRankExp * tempRankSchduleImgWidth,rankSchduleImg.rect.height);
			SetShowRankStageFlag();
            // One step per rendered frame, so the bar fills over roughly rankIncreaseFrame frames
            // unless the minimum step shortens it.
            yield return new WaitForEndOfFrame();
        }
        if (isupgrading) //当前是否成功升到下一段位
        {
            // On upgrade, the rank level rises and exp restarts at 0 for the new level.
            RankDataMgr.instance.curRankLevel++;
            RankDataMgr.instance.curRankExp = 0;
            RankDataMgr.instance.rankUpgradeType = RankUpgradType.RankUpgrade;
        }
        else
        {
			// Example: 3 stages, 300-wide segments and a total of 650 give 3 - 2 = 1. A stage
			// different from the one saved at the start is reported as StageUpgrade.
			RankDataMgr.instance.curRankStage = RankDataMgr.rankStage - (score + tempcurrankexp) / (nextRankExp/RankDataMgr.rankStage);
            if (RankDataMgr.instance.curRankStage != temprankstage)
            {
                RankDataMgr.instance.rankUpgradeType = RankUpgradType.StageUpgrade;
            }
            else
            {
                RankDataMgr.instance.rankUpgradeType = RankUpgradType.None;
            }
        }
		}
        // Auto gift panels are tried only once the guide is finished. This also runs when the
        // final rank skipped the animation.
        if (UImgr.instance.guideIndex == GuideIndex.None)
        {
            UImgr.instance.tempGiftPanelPath = GiftPath.Path_SuccessPanel;
            SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath);
        }
		GameHelper.SetActiveSafely(btnContinue,true);
    }
    //展开段位晋升标志
    void SetFlageImgDoScale(Transform trans)
    {
        // Scales to 2× over 0.2 s and back once: two yoyo loops.
        trans.DOScale(new Vector3(2, 2, 1), 0.20f).SetLoops(2,LoopType.Yoyo);
    }

	//继续游戏
    public void SetBtnContinue()
    {
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundConfirm],MusicType.Sound,false);
        SetExitSelf();
        // Continue hides this screen and moves on to TreasureOpenPanel.
        TreasureOpenPanel.SetOpenSelf();
    }

    public void SetAutoEnterVipPanel()
    {
        PackagePanel.SetOpenSelf(4);
    }

    public void SetEnterToPackagePanel()
    {
        // Picks a random package type from 0–3 that is not yet owned. Owned types are removed from
        // the pool, so there are no repeat draws. If all four are owned, nothing opens.
        int tempType = -1;
        List<int> tempPackageList = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            tempPackageList.Add(i);
        }
        for (int i = 0; i < 4; i++)
        {
            int randomPackageType = UnityEngine.Random.Range(0, tempPackageList.Count);
            if (PackageDataMgr.instance.SetJudgePackageIsHave(tempPackageList[randomPackageType]))
            {
                tempPackageList.RemoveAt(randomPackageType);
            }
            else
            {
                tempType = tempPackageList[randomPackageType];
                break;
            }
        }
        if (tempType == -1)
        {
            return;
        }
        PackagePanel.SetOpenSelf(tempType);
    }

    public void SetAutoEnterOneYuanPanel()
    {
        OneYuanPanel.SetOpenSelf(null);
    }

    public bool SetJudgeAutoEnterGiftPanel(GiftPath panelpath)
    {
        // Asks ShowGiftBox up to three times for a gift type. The first one that applies opens its
        // panel and sets tempType, which ends the loop on the next pass. A None type clears the
        // shown-gift indexes and stops. Returns true only if a panel opened.
        int tempType = -1;
        for (int i = 0; i < 3; i++)
        {
            if (tempType != -1)
            {
                break;
            }
            GiftType giftType = ShowGiftBox.instance.GetGiftAutoShow(panelpath);
            if (giftType != GiftType.None)
            {
                // Set for any non-None type, even one skipped below because it is already owned.
                UImgr.instance.autoEnterPackagePanel = true;
                switch (giftType)
                {
                    case GiftType.VipGift:
                        if (!PackageDataMgr.instance.SetJudgeIsBuyVip())
                        {
                            tempType = (int)giftType;
                            SetAutoEnterVipPanel();
                        }
                        break;
                    case GiftType.PackageGift:
                        // The package gift applies unless all four package types 0–3 are owned.
                        if (!(PackageDataMgr.instance.SetJudgePackageIsHave(3) && PackageDataMgr.instance.SetJudgePackageIsHave(2) && PackageDataMgr.instance.SetJudgePackageIsHave(1) && PackageDataMgr.instance.SetJudgePackageIsHave(0)))
                        {
                            tempType = (int)giftType;
                            SetEnterToPackagePanel();
                        }
                        break;
                    case GiftType.OneYuanGift:
                        // The one-yuan gift applies only while item 506's count is zero or less.
                        if (!(LItemManager.Instance.GetItem(506).Count > 0))
                        {
                            tempType = (int)giftType;
                            SetAutoEnterOneYuanPanel();
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                ShowGiftBox.instance.hadShowGiftIndexs.Clear();
                break;
            }

        }
        return tempType != -1;
    }
}
