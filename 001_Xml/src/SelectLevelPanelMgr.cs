/*
 * Drives the chapter-based level select. The chapter view is a strip of five 1280-unit-wide pages,
 * with five levels per chapter. Progress is the count of item 4: Start turns it into a starting
 * chapter and offsets the strip to that page, and SetNextState turns it into the level id.
 * Left/right buttons and swipes slide the strip one page with DOTween and refresh the arrow
 * buttons when the slide ends. Choosing a level copies the values staged by SetTempValue into
 * UImgr, then either loads the fight directly (demo) or opens the pre-game panel. Gift-pack
 * buttons are shown or hidden on every enable based on owned items and purchases.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelPanelMgr : UIPanelBase
{
    public static SelectLevelPanelMgr instance;

    int chapterNum = 5;
    int chapterWidth = 1280;

    public Transform chapterView;
    public GameObject btnLeft;
    public GameObject btnRight;

    /// <summary>
    /// The strip's page-0 position; page offsets are measured from it.
    /// </summary>
    Vector3 originChapterViewPos;
    public float moveTime = 0.5f;
    /// <summary>
    /// True while a slide tween is running; the arrow handlers ignore input until it clears.
    /// </summary>
    bool canMoveChapterView;
    int curChapterId;
    public GameObject btnVipGift;
    public GameObject btnOneYuanGift;

    public GameObject btnVideo;
    int tempLevelSpeed;
    LevelType tempLevelType;
    BossType tempBossType;
    int tempBossLevel;
    float tempmountenergytimes;

    int levelNumEachChapter = 5;
    public GameObject btnCoinGift;
    void Awake()
    {
        instance = this;
        originChapterViewPos = chapterView.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        int tempcount = LItemManager.Instance.GetItem(4).Count;
        curChapterId = SetCalcChapterId(tempcount);
        SetFixedChapterViewPos();
        SetAdjustChapterView();
        // The video button uses the same revive ad setting as the revive panel.
        if (SDKManager.instance.GetADType(PushType.Revive))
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
        SDKManager.instance.OpenScreenAdvertisement(7);
        // Gift buttons are re-evaluated on every enable, so a purchase made elsewhere hides its
        // button the next time the panel shows.
        SetJudgeShowBtnPackage();
    }
    public void GetVideoAward()
    {
        SDKManager.instance.OnVideoGiftPackgeClick(-3, VideoCallBack, VideoFailueCallBack);
    }

    public void VideoCallBack()
    {
        // The gain panel is opened before the 10 of item 1 are actually added.
        GainThingPanel.SetOpenSelf(1, 10, false);
        LItemManager.Instance.AddItem(1, 10);
    }

    public void VideoFailueCallBack()
    {
        AdPlayResultCode resultCode = SDKManager.instance.adResType;
        switch (resultCode)
        {
            case AdPlayResultCode.AD_PLAY_RESULT_CODE_FULL_OF_TODAY:
                MessageController.SetShowMessage("视频已达上限，明日再来！", Color.red);
                break;
            default:
                MessageController.SetShowMessage("视频加载失败！", Color.red);
                break;
        }
    }

    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.selectLevelPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        // The list check keeps the panel from being added twice to tempOpenPanelList when it is
        // reopened.
        if (!UImgr.instance.tempOpenPanelList.Contains(instance.gameObject))
        {
            UImgr.instance.tempOpenPanelList.Add(instance.gameObject);
        }
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        UImgr.SetOpenOtherThings(instance);
    }

    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(this.gameObject);
    }

    public void SetTempValue(int levelspeed, LevelType leveltype, BossType bosstype, int bosslevel, float mountenergytimes)
    {
        tempLevelSpeed = levelspeed;
        tempLevelType = leveltype;
        tempBossType = bosstype;
        tempBossLevel = bosslevel;
        tempmountenergytimes = mountenergytimes;
    }

    public void SetNextState()
    {
        UImgr.instance.SetSendPageLog(true, ConstString.selectLevelPanel, ConstString.preGamePanel);
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundStartGame], MusicType.Sound);
        // The level id is the count of item 4 minus one, kept within 0 and 24 (5 chapters × 5
        // levels − 1): a count of 30 gives 24, and a count of 0 gives 0, as the chapter code does.
        UImgr.instance.curLevelId = LItemManager.Instance.GetItem(4).Count - 1;
        if (UImgr.instance.curLevelId < 0)
        {
            UImgr.instance.curLevelId = 0;
        }
        if (UImgr.instance.curLevelId > chapterNum * levelNumEachChapter - 1)
        {
            UImgr.instance.curLevelId = chapterNum * levelNumEachChapter - 1;
        }
        // These values come from SetTempValue, so it has to be called before this method;
        // otherwise the field defaults are copied.
        UImgr.instance.mountMaxEnergyTimes = tempmountenergytimes;
        UImgr.instance.curLevelSpeed = tempLevelSpeed;
        UImgr.instance.currentLevelType = tempLevelType;
        BossDataMgr.instance.currentBossType = tempBossType;
        UImgr.instance.bossLevel = tempBossLevel;
        if (UImgr.instance.isDemo)
        {
            SetToNextScene();
        }
        else
        {
            PreGamePanelMgr.SetOpenSelf();
        }
    }

    public void SetToNextScene()
    {
        GC.Collect();
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundStartGame], MusicType.Sound);
        UImgr.instance.gotCoinThinsLevel = 0;
        UImgr.isInFighting = true;
        LevelAwardDataMgr.instance.SetInitAwardInfo();
        // The callback is set before the loading panel opens, so the fight UI opens once loading
        // finishes.
        LoadingPanelMgr.loadingCallBack = FightUIPanelMgr.SetOpenSelf;
        // This overwrites the boss type that SetNextState copied from the staged values.
        BossDataMgr.instance.currentBossType = BossType.None;
        LoadingPanelMgr.SetOpenSelf("test");

        SetExitSelf();
        // The panel exits before UImgr clears its panels and prefabs.
        UImgr.instance.SetClearLimbPanels();
        UImgr.instance.SetClearPrefabs();
    }

    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();
    }

    int SetCalcChapterId(int count)
    {
        int chapterId;
        // An exact multiple of five stays on the chapter just completed. Counts of 10 and 11 give
        // chapters 1 and 2, a count of 0 gives -1, which is clamped to 0, and a count of 40 gives
        // 7, which is clamped to 4.
        if (count % levelNumEachChapter == 0)
        {
            chapterId = count / levelNumEachChapter - 1;
        }
        else
        {
            chapterId = count / levelNumEachChapter;
        }
        if (chapterId < 0)
        {
            chapterId = 0;
        }
        if (chapterId > chapterNum - 1)
        {
            chapterId = chapterNum - 1;
        }
        return chapterId;
    }

    void SetFixedChapterViewPos()
    {
        float x = originChapterViewPos.x;
        // Chapter n sits n page widths to the left of page 0: chapter 2 puts the strip at origin −
        // 2560.
        float destx = x - chapterWidth * curChapterId;
        chapterView.localPosition = new Vector3(destx, chapterView.localPosition.y, chapterView.localPosition.z);
    }

    public void SetBtnLeft()
    {
        if (canMoveChapterView)
        {
            return;
        }
        if (curChapterId == 0)
        {
            return;
        }
        curChapterId -= 1;
        float curposx = chapterView.localPosition.x;
        // The move is relative to the current position, so it relies on each earlier slide having
        // finished exactly one page away; the busy flag prevents overlapping slides.
        float destposx = curposx + chapterWidth;
        SetMoveChapterView(destposx);
    }

    public void SetBtnRight()
    {
        if (canMoveChapterView)
        {
            return;
        }
        if (curChapterId == chapterNum - 1)
        {
            return;
        }
        curChapterId += 1;
        float tempcurposx = chapterView.localPosition.x;
        float tempdestposx = tempcurposx - chapterWidth;
        SetMoveChapterView(tempdestposx);
    }

    void SetMoveChapterView(float destposx)
    {
        canMoveChapterView = true;
        chapterView.DOLocalMoveX(destposx, moveTime).SetEase(Ease.Linear).OnComplete(delegate
        {
            canMoveChapterView = false;
            // The arrows are refreshed only after the slide finishes, so they stay as they were
            // during the motion.
            SetAdjustChapterView();
        });
    }
    void SetAdjustChapterView()
    {
        if (curChapterId == chapterNum - 1)
        {
            GameHelper.SetActiveSafely(btnLeft, true);
            GameHelper.SetActiveSafely(btnRight, false);
        }
        else if (curChapterId == 0)
        {
            GameHelper.SetActiveSafely(btnLeft, false);
            GameHelper.SetActiveSafely(btnRight, true);
        }
        else
        {
            GameHelper.SetActiveSafely(btnRight, true);
            GameHelper.SetActiveSafely(btnLeft, true);
        }
    }

    /// <summary>
    /// A rightward swipe reveals the previous chapter, the same as the left button, and a leftward
    /// swipe maps to the right button.
    /// </summary>
    public void SetSlideRight()
    {
        SetBtnLeft();
    }
    public void SetSlideLeft()
    {
        SetBtnRight();
    }

    public void SetEnterPackagePanel(int packageid)
    {
        UImgr.instance.SetSendPageLog(false, ConstString.selectLevelPanel, ConstString.selectLevelPanel_VipGift);
        PackagePanel.SetOpenSelf(packageid);
    }

    public void SetEnterOneYuanGiftpanel()
    {
        UImgr.instance.SetSendPageLog(false, ConstString.selectLevelPanel, ConstString.selectLevelPanel_OneYuanGift);
        OneYuanPanel.SetOpenSelf(SetDisappearBtnOneYuan);
    }

    void SetDisappearBtnOneYuan()
    {
        GameHelper.SetActiveSafely(btnOneYuanGift , false);
    }

    public void SetJudgeShowBtnPackage()
    {
        if (LItemManager.Instance.GetItem(506).Count > 0)
        {
            GameHelper.SetActiveSafely(btnOneYuanGift , false);
        }
        else
        {
            GameHelper.SetActiveSafely(btnOneYuanGift , true);
        }
        if (PackageDataMgr.instance.SetJudgeIsBuyVip())
        {
            GameHelper.SetActiveSafely(btnVipGift , false);
        }
        else
        {
            GameHelper.SetActiveSafely(btnVipGift , true);
        }
        var paySDK = LPayment.Instance.paySDK;
        // The coin gift is offered only when the pay SDK reports IsCMCard and item 508 has not
        // been obtained.
        if (paySDK.IsCMCard && LItemManager.Instance.GetItem(508).Count <= 0)
        {
            GameHelper.SetActiveSafely(btnCoinGift , true);
        }
        else
        {
            GameHelper.SetActiveSafely(btnCoinGift , false);
        }
    }

    public void SetEnterPennyPanel()
    {
        UImgr.instance.SetSendPageLog(false, ConstString.selectLevelPanel, ConstString.selectLevelPanel_PennyGift);
        PennyPanel.SetOpenSelf(SetDisAppearBtnCoinGift);
    }

    /// <summary>
    /// Passed to PennyPanel as its callback, this hides the coin gift button without waiting for
    /// the next enable.
    /// </summary>
    void SetDisAppearBtnCoinGift()
    {
        GameHelper.SetActiveSafely(btnCoinGift , false);
    }
}
