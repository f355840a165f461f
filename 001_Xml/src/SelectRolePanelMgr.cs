/*
 * Drives the role-selection screen. The player browses role models with the left and right buttons
 * or with swipes, sees the browsed role's total power and unlock price, and starts the level,
 * endless or training flow. An unowned role has to be bought before any of these flows starts.
 * Browsing moves PlayerDataMgr.curTempPlayerId, while curPlayerId follows it only onto owned roles
 * or after a successful purchase; the camera, the price widgets and the power digits all read
 * curTempPlayerId. SetOpenSelf is the entry point: it shows or creates the panel, registers it and
 * its Esc action with UImgr, and starts a coroutine that briefly shows a backdrop and then opens a
 * gift panel or the rank-upgrade panel, or aims the camera at the role. Purchases go through
 * UImgr's SDK wrapper and return through result callbacks, which commit the role and may store the
 * next panel on UImgr.autoToNextPanel.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each Awake overwrites the static instance, so the last panel to wake is the one the static
/// methods act on.
/// </summary>
public class SelectRolePanelMgr : UIPanelBase
{
    /// <summary>
    /// Set in Awake and read by the static SetOpenSelf and by SetExitSelf; it stays null until the
    /// panel has been created once.
    /// </summary>
    public static SelectRolePanelMgr instance;
    /// <summary>
    /// Cached in Awake, so PlayerDataMgr.instance must already exist when this panel wakes.
    /// </summary>
    private PlayerDataMgr playerDataMgr;
    public GameObject unlockBtn;
    public GameObject unlocakStrictImg;
    public GameObject unlocakLooseImg;
    public Image priceImg;
    public Text priceText;
    /// <summary>
    /// Digit images passed to UImgr.SetShowThingPrice together with priceImg and priceText.
    /// </summary>
    public Image[] priceNumbers;
    public GameObject playerPropertyPanel;
    public GameObject btnLeft;
    public GameObject btnRight;
    /// <summary>
    /// One image per digit of the total power; SetShowTotalPower indexes it by position in the
    /// digit list, so it needs at least as many entries as that list.
    /// </summary>
    public Image[] totalPowerImgs;
    public GameObject btnEndlessMode;
    public GameObject btnSelectLevelMode;
    public GameObject btnTrainModeSmall;
    public GameObject btnTrainModeBig;
    public GameObject btnVideo;

    public GameObject thisPanelBackImg;
    /// <summary>
    /// Swipe source; Awake binds its move actions to SetSlideLeft and SetSlideRight.
    /// </summary>
    public SlideEventTrigger slideEventTrigger;

    public GameObject btnVipGift;
    public GameObject btnPackageGift;
    public GameObject btnOneYuanGift;

    /// <summary>
    /// SetOpenSelf clears this before showing an existing instance and sets it afterwards, so
    /// OnEnable can tell an enable caused by that call from any other enable.
    /// </summary>
    private bool isOpenPanel;

    void Awake()
    {
        instance = this;
        playerDataMgr = PlayerDataMgr.instance;
        // Swipes reuse the same handlers as the arrow buttons.
        slideEventTrigger.setMoveAction(SetSlideLeft, SetSlideRight);
        // When UImgr has no scene manager recorded, the object named "Managers" is looked up,
        // stored and deactivated; later wakes find it already set and skip this.
        if (UImgr.instance.sceneManager == null)
        {
            UImgr.instance.sceneManager = GameObject.Find("Managers");
            GameHelper.SetActiveSafely(UImgr.instance.sceneManager, false);
        }
    }

    void Start()
    {
        // The first-click flag is consumed here, so the guide stage is completed only on the first
        // arrival after pressing start.
        if (UImgr.instance.isFirstClickStartGameBtn)
        {
            UImgr.instance.isFirstClickStartGameBtn = false;
            if (GuideMgr.Instance != null)
            {
                GuideMgr.Instance.CurStageGuideComplet();
            }
        }

        // The video button's visibility is decided once in Start and is not re-checked on later
        // enables.
        if (SDKManager.instance.GetADType(PushType.VideoAdRole))
        {
            btnVideo.SetActive(true);
        }
        else
        {
            btnVideo.SetActive(false);
        }
    }


    public void GetVideoAward()
    {
        // -1 is passed as the first argument; the reward and the failure handling live in the two
        // callbacks below.
        SDKManager.instance.OnVideoGiftPackgeClick(-1, VideoCallBack, VideoFailueCallBack);
    }
    public void VideoCallBack()
    {
        // On success both the gain popup and the inventory receive 10 of item 1; the popup is
        // opened with its last flag false.
        GainThingPanel.SetOpenSelf(1, 10, false);
        LItemManager.Instance.AddItem(1, 10);
        
    }
    public void VideoFailueCallBack()
    {
        // The reason is read from the SDK's last ad result; only the daily-limit code gets its own
        // message, and every other code shows the generic failure text.
        var videoRe = SDKManager.instance.adResType;
        if (videoRe == AdPlayResultCode.AD_PLAY_RESULT_CODE_FULL_OF_TODAY)
        {
            MessageController.SetShowMessage("视频已达上限，明日再来！", Color.red);
        }
        else
        {
            MessageController.SetShowMessage("视频加载失败！", Color.red);
        }
    }

    void OnEnable()
    {
       // A screen ad is requested, with argument 2, on every enable of the panel.
       SDKManager.instance.OpenScreenAdvertisement(2);

        SetJudgeShowBtnPackage();
        UImgr.instance.SetPlayRoleSolganFunc();
        // Registered on every enable and removed in OnDisable, so item-count events reach this
        // panel only while it is active.
        LGameEventDispatcher.addListener("LItemCountChangeEvent", OnItemCountChangeEvent);
        // With all levels unlocked, the endless, level-select and small train buttons show. With
        // no guide running, endless also needs more than 3 of item 4: a count of 4 shows it and 3
        // hides it. During any guide step only the big train button is visible.
        if (UImgr.instance.unlockAllLevel)
        {
            GameHelper.SetActiveSafely(btnEndlessMode, true);
            GameHelper.SetActiveSafely(btnSelectLevelMode, true);
            GameHelper.SetActiveSafely(btnTrainModeSmall, true);
            GameHelper.SetActiveSafely(btnTrainModeBig, false);
        }
        else if (UImgr.instance.guideIndex == GuideIndex.None)
        {
            if (LItemManager.Instance.GetItem(4).Count > 3)
            {
                GameHelper.SetActiveSafely(btnEndlessMode, true);
                GameHelper.SetActiveSafely(btnSelectLevelMode, true);
                GameHelper.SetActiveSafely(btnTrainModeSmall, true);
                GameHelper.SetActiveSafely(btnTrainModeBig, false);
            }
            else
            {
                GameHelper.SetActiveSafely(btnEndlessMode, false);
                GameHelper.SetActiveSafely(btnSelectLevelMode, true);
                GameHelper.SetActiveSafely(btnTrainModeSmall, true);
                GameHelper.SetActiveSafely(btnTrainModeBig, false);
            }
        }
        else
        {
            GameHelper.SetActiveSafely(btnEndlessMode, false);
            GameHelper.SetActiveSafely(btnSelectLevelMode, false);
            GameHelper.SetActiveSafely(btnTrainModeSmall, false);
            GameHelper.SetActiveSafely(btnTrainModeBig, true);
        }

        // Browsing restarts from the player's current role each time the panel is enabled, so any
        // unowned role left selected earlier is dropped.
        playerDataMgr.curTempPlayerId = playerDataMgr.curPlayerId;
        SetShowTotalPower();
        if (AllRoleMgr.instance != null)
        {
            GameHelper.SetActiveSafely(AllRoleMgr.instance.gameObject, true);
        }

        // Skipped on a return from a fight and during SetOpenSelf's own show step; in both cases
        // DoSomeThingAfterBackFromFight deals with the camera instead.
        if (!UImgr.isBackFromFight && isOpenPanel)
        {
            StartCoroutine(SetInitCam());
        }
    }

    void OnDisable()
    {
        LGameEventDispatcher.removeListener("LItemCountChangeEvent", OnItemCountChangeEvent);
        if (AllRoleMgr.instance != null)
        {
            // Only the model that was being browsed is hidden here; the browse handlers hide each
            // model as they leave it.
            GameHelper.SetActiveSafely(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId], false);
        }
        SetHidePlayerPrice();
        GameHelper.SetActiveSafely(playerPropertyPanel, false);
        // Game speed is put back to normal whenever the panel closes.
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Static entry point. When no instance exists, UImgr is asked to open the panel asset and
    /// instance is used right after, so that call must leave the panel awake with instance set.
    /// </summary>
    public static void SetOpenSelf()
    {

        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
        }

        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.selectRolePanel);
        }
        else
        {
            instance.isOpenPanel = false;
            UImgr.SetShowPanel(instance.gameObject);
        }
        // After a fight, the Esc action and panel entry registered on the earlier visit are
        // removed before they are added again below, and the main-city BGM is started.
        if (UImgr.isBackFromFight)
        {
            UImgr.isInFighting = false;
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.BGMMainCity], MusicType.BGM, false);
            UImgr.instance.SetDeleteUnnecessaryEscAction(instance.SetExitSelf);
            UImgr.instance.SetDeleteUnnecessaryPanel(instance.gameObject);
        }
        instance.isOpenPanel = true;
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        UImgr.instance.canExecuteEsc = true;
        // The follow-up coroutine runs on the instance, so it stops if the panel is disabled
        // before its 0.3 second wait ends.
        UImgr.SetOpenOtherThings(instance);
        instance.StartCoroutine(instance.DoSomeThingAfterBackFromFight());
    }

    /// <summary>
    /// Hides the panel through instance rather than this, and also hides the whole AllRoleMgr model
    /// root; SetOpenSelf registers this as the panel's Esc action.
    /// </summary>
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(instance.gameObject, false);
        GameHelper.SetActiveSafely(AllRoleMgr.instance.gameObject, false);
    }
    public void SetBackFunc()
    {
        // The back button goes through UImgr's Esc stack, so it behaves exactly like pressing Esc.
        UImgr.instance.SetExecuteEscAction();
    }

    private IEnumerator SetInitCam()
    {
        // Waits 0.1 seconds, then resets the camera to its origin track and targets the browsed
        // role's model.
        yield return new WaitForSeconds(0.1f);
        CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
        CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
    }

    /// <summary>
    /// The backdrop image is shown for 0.3 seconds before the follow-up panel or camera move is
    /// chosen.
    /// </summary>
    private IEnumerator DoSomeThingAfterBackFromFight()
    {
        SetAppearBackImg();
        yield return new WaitForSeconds(0.3f);
        SetDisappearBackImg();
        // After a fight in the second guide step, a pending rank upgrade comes first. Otherwise
        // the gift panel opens once, keeping the backdrop visible, and later returns only aim the
        // camera. With no guide, SetJudgeAutoEnterGiftPanel decides, using the GiftPath for
        // returning from a fight or for a normal open. In every other guide state, a pending rank
        // upgrade opens or the camera is aimed.
        if (UImgr.isBackFromFight)
        {
            if (UImgr.instance.guideIndex == GuideIndex.SecondStep)
            {
                if (RankDataMgr.instance.rankUpgradeType != RankUpgradType.None)
                {
                    RankUpgradePanel.SetOpenSelf();
                }
                else
                {
                    if (UImgr.instance.isFirstShowGiftPanel)
                    {
                        UImgr.instance.isFirstShowGiftPanel = false;
                        SetAppearBackImg();
                        GiftPanel.SetOpenSelf();
                    }
                    else
                    {
                        CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
                        CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
                    }
                }
            }
            else if (UImgr.instance.guideIndex == GuideIndex.None)
            {
                UImgr.instance.tempGiftPanelPath = GiftPath.Path_BackToSelectRolePanelFromFight;
                SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath);
            }
            else
            {
                if (RankDataMgr.instance.rankUpgradeType != RankUpgradType.None)
                {
                    RankUpgradePanel.SetOpenSelf();
                }
                else
                {
                    CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
                    CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
                }
            }
        }
        else
        {
            if (UImgr.instance.guideIndex == GuideIndex.None)
            {
                UImgr.instance.tempGiftPanelPath = GiftPath.Path_ToSelectRolePanel;
                SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath);
            }
            else
            {
                if (RankDataMgr.instance.rankUpgradeType != RankUpgradType.None)
                {
                    RankUpgradePanel.SetOpenSelf();
                }
                else
                {
                    CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
                    CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
                }
            }
        }
        // The fight flag is cleared only here at the end, so OnEnable and SetOpenSelf still see it
        // set during this return.
        UImgr.isBackFromFight = false;
    }

    /// <summary>
    /// Normal-level start. A demo build goes straight to level selection, and an owned role goes to
    /// the equipment upgrade panel with a page log. An unowned role first goes through a purchase:
    /// UImgr's special-user flow, or a confirmation dialog whose text joins the price and the role
    /// item's name.
    /// </summary>
    public void SetToStateMode()
    {
        UImgr.instance.currentLevelType = LevelType.Normal;
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundStartGame], MusicType.Sound, false);
        if (UImgr.instance.isDemo)
        {
            SetExitSelf();
            SelectLevelPanelMgr.SetOpenSelf();
        }
        else if (SetJudgeWhetherHasCurPlayer())
        {
            SetExitSelf();
            OtherUpgradePanel.SetOpenSelf();
            UImgr.instance.SetSendPageLog(true, ConstString.selectRolePanel, ConstString.equipmentPanel, string.Empty);
        }
        else
        {
            if (UImgr.instance.isSpecialUser)
            {
                // The special-user flow gets the purchase path and SetToNextPanel as its
                // continuations.
                UImgr.instance.SetSpecialBuyThing(playerDataMgr.GetCurPlayerData().itemId, 1,
                    SpecialBillintType.Role, SetButPlayerBeforeToNextState, SetToNextPanel);
            }
            else
            {
                // The price comes from the pay config for the browsed role's item, quantity 1, for
                // a purchase.
                LPayItem dataNoJudgeIsClose = LPaymentConfigManager.GetPayConfigItem(playerDataMgr.GetPlayerData(playerDataMgr.curTempPlayerId).itemId, 1, DealPayReason.购买);
                string dialogText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice(dataNoJudgeIsClose) + ConstString.buy + LItemManager.Instance.GetItem(playerDataMgr.GetPlayerData(playerDataMgr.curTempPlayerId).itemId).name + "？";

                // The purchase path and SetToNextPanel are passed to the dialog as its two
                // actions.
                WhetherContinuePanel.SetOpenSelf(SetButPlayerBeforeToNextState, SetToNextPanel,dialogText);

                
            }


        }
    }

    /// <summary>
    /// Continuation shared by the normal and endless flows; after a successful purchase it is also
    /// stored on UImgr.autoToNextPanel.
    /// </summary>
    public void SetToNextPanel()
    {
        UImgr.instance.SetSendPageLog(true, ConstString.selectRolePanel, ConstString.equipmentPanel, string.Empty);
        SetExitSelf();
        OtherUpgradePanel.SetOpenSelf();
    }

    public void SetToTrainPanel()
    {
        SetExitSelf();
        TrainSelectLevelPanel.SetOpenSelf();
    }

    /// <summary>
    /// Same flow as SetToStateMode, but with the Endless level type.
    /// </summary>
    public void SetToEndlessState()
    {
        UImgr.instance.currentLevelType = LevelType.Endless;
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundStartGame], MusicType.Sound, false);
        if (UImgr.instance.isDemo)
        {
            SetExitSelf();
            SelectLevelPanelMgr.SetOpenSelf();
        }
        else if (SetJudgeWhetherHasCurPlayer())
        {
            SetExitSelf();
            OtherUpgradePanel.SetOpenSelf();
            UImgr.instance.SetSendPageLog(true, ConstString.selectRolePanel, ConstString.equipmentPanel, string.Empty);
        }
        else
        {
            if (UImgr.instance.isSpecialUser)
            {
                UImgr.instance.SetSpecialBuyThing(playerDataMgr.GetCurPlayerData().itemId, 1, 
                    SpecialBillintType.Role, SetButPlayerBeforeToNextState, SetToNextPanel);
            }
            else
            {
                LPayItem dataNoJudgeIsClose = LPaymentConfigManager.GetPayConfigItem(playerDataMgr.GetPlayerData(playerDataMgr.curTempPlayerId).itemId, 1, DealPayReason.购买);
                string dialogText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice(dataNoJudgeIsClose) + ConstString.buy + LItemManager.Instance.GetItem(playerDataMgr.GetPlayerData(playerDataMgr.curTempPlayerId).itemId).name + "？";
                WhetherContinuePanel.SetOpenSelf(SetButPlayerBeforeToNextState, SetToNextPanel,dialogText);
            }
        }
    }

    /// <summary>
    /// Training flow with the same purchase gate; an owned role and both purchase continuations
    /// lead to TrainSelectLevelPanel.
    /// </summary>
    public void SetToTrainMode()
    {
        UImgr.instance.currentLevelType = LevelType.Normal;
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundStartGame], MusicType.Sound, false);
        if (UImgr.instance.isDemo)
        {
            SetExitSelf();
            SelectLevelPanelMgr.SetOpenSelf();
        }
        else if (SetJudgeWhetherHasCurPlayer())
        {
            SetExitSelf();
            TrainSelectLevelPanel.SetOpenSelf();
        }
        else
        {
            if (UImgr.instance.isSpecialUser)
            {
                UImgr.instance.SetSpecialBuyThing(playerDataMgr.GetCurPlayerData().itemId, 1, 
                    SpecialBillintType.Role, SetButPlayerBeforeToTrainState, SetToTrainPanel);
            }
            else
            {
                LPayItem dataNoJudgeIsClose = LPaymentConfigManager.GetPayConfigItem(playerDataMgr.GetPlayerData(playerDataMgr.curTempPlayerId).itemId, 1, DealPayReason.购买);
                string dialogText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice(dataNoJudgeIsClose) + ConstString.buy + LItemManager.Instance.GetItem(playerDataMgr.GetPlayerData(playerDataMgr.curTempPlayerId).itemId).name + "？";

                WhetherContinuePanel.SetOpenSelf(SetButPlayerBeforeToTrainState, SetToTrainPanel, dialogText);
            }
        }
    }

    private void SetButPlayerBeforeToNextState()
    {
        // The total power is stored on UImgr before the SDK purchase starts, so it holds the value
        // from before the role is bought.
        UImgr.instance.oldTotalPower = UImgr.instance.GetCurTotalPower(CurTypeOfPower.None);
        SetBuyActionNextState();
    }

    private void SetBuyActionNextState()
    {
        UImgr.instance.SetBuyThingPassSDK(playerDataMgr.GetCurPlayerData().itemId, 1, true, OnBuyPlayerBeforToNextStateResult);
    }

    /// <summary>
    /// Acts only on a successful charge. The browsed role becomes current, an open property panel
    /// is refreshed, the gain popup shows the role, and SetToNextPanel is stored on
    /// UImgr.autoToNextPanel instead of being called here. Any other result code changes nothing.
    /// </summary>
    public void OnBuyPlayerBeforToNextStateResult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            playerDataMgr.curPlayerId = playerDataMgr.curTempPlayerId;
            if (playerPropertyPanel.activeSelf)
            {
                PlayerPropertyPanelMgr.instance.SetRefreshProperty(playerDataMgr.curTempPlayerId);
            }
            GainThingPanel.SetOpenSelf(playerDataMgr.GetCurPlayerData().itemId, 1,true);
            UImgr.instance.autoToNextPanel = SetToNextPanel;
        }
    }

    private void SetButPlayerBeforeToTrainState()
    {
        UImgr.instance.oldTotalPower = UImgr.instance.GetCurTotalPower(CurTypeOfPower.None);
        UImgr.instance.SetBuyThingPassSDK(playerDataMgr.GetCurPlayerData().itemId, 1, true, OnBuyPlayerBeforToTrainStateResult);
    }

    /// <summary>
    /// Same as the handler above, but it stores SetToTrainPanel as the next panel.
    /// </summary>
    public void OnBuyPlayerBeforToTrainStateResult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            playerDataMgr.curPlayerId = playerDataMgr.curTempPlayerId;
            if (playerPropertyPanel.activeSelf)
            {
                PlayerPropertyPanelMgr.instance.SetRefreshProperty(playerDataMgr.curTempPlayerId);
            }
            GainThingPanel.SetOpenSelf(playerDataMgr.GetCurPlayerData().itemId, 1,true);
            UImgr.instance.autoToNextPanel = SetToTrainPanel;
        }
    }

    /// <summary>
    /// Checks ownership of the browsed role, not of curPlayerId.
    /// </summary>
    private bool SetJudgeWhetherHasCurPlayer()
    {
        return playerDataMgr.GetIsHavePlayer(playerDataMgr.curTempPlayerId);
    }

    /// <summary>
    /// With the default -1 it steps to the next role and wraps around: with 5 models, index 4 moves
    /// to 0, and landing on an owned role makes it current. A given id is jumped to directly, with
    /// no wrap check and no update of curPlayerId.
    /// </summary>
    public void SetRightBtn(int turnplayerid = -1)
    {
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundSelectRole], MusicType.Sound, false);
        // Running camera tweens and coroutines are stopped first, so the new move starts from a
        // still camera.
        CameraMgr.instance.SetStopCurAllDoTween();
        CameraMgr.instance.SetStopCurAllCoroutine();
        SetHidePlayerPrice();
        GameHelper.SetActiveSafely(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId], false);
        // The old index is kept so CameraMgr.GetTrack can pick the track between the two roles.
        playerDataMgr.oldTempPlayerId = playerDataMgr.curTempPlayerId;
        if (turnplayerid == -1)
        {
            
            playerDataMgr.curTempPlayerId++;
            if (playerDataMgr.curTempPlayerId > AllRoleMgr.instance.players.Length - 1)
            {
                playerDataMgr.curTempPlayerId = 0;
            }
            if (playerDataMgr.GetIsHavePlayer(playerDataMgr.curTempPlayerId))
            {
                playerDataMgr.curPlayerId = playerDataMgr.curTempPlayerId;
            }
        }
        else
        {
            playerDataMgr.curTempPlayerId = turnplayerid;
        }
        UImgr.instance.SetPlayRoleSolganFunc();
        SetShowTotalPower();
        CameraMgr.instance.trackId = CameraMgr.instance.GetTrack(playerDataMgr.oldTempPlayerId, playerDataMgr.curTempPlayerId);

        CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
    }

    /// <summary>
    /// Mirror of SetRightBtn's default path, stepping down: index 0 wraps to Length - 1, which is 4
    /// with 5 models.
    /// </summary>
    public void SetLeftBtn()
    {
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundSelectRole], MusicType.Sound, false);
        CameraMgr.instance.SetStopCurAllDoTween();
        CameraMgr.instance.SetStopCurAllCoroutine();
        SetHidePlayerPrice();
        GameHelper.SetActiveSafely(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId], false);
        playerDataMgr.oldTempPlayerId = playerDataMgr.curTempPlayerId;
        playerDataMgr.curTempPlayerId--;
        if (playerDataMgr.curTempPlayerId < 0)
        {
            playerDataMgr.curTempPlayerId = AllRoleMgr.instance.players.Length - 1;
        }
        if (playerDataMgr.GetIsHavePlayer(playerDataMgr.curTempPlayerId))
        {
            playerDataMgr.curPlayerId = playerDataMgr.curTempPlayerId;
        }
        UImgr.instance.SetPlayRoleSolganFunc();
        SetShowTotalPower();
        CameraMgr.instance.trackId = CameraMgr.instance.GetTrack(playerDataMgr.oldTempPlayerId, playerDataMgr.curTempPlayerId);
        CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
    }
    
    /// <summary>
    /// An owned role hides the unlock button. Otherwise the button is shown with the loose or
    /// strict art, chosen by ShowBtUI.isLooseUI, and the price comes from the pay config item
    /// fetched with its extra flag set to true.
    /// </summary>
    public void SetShowPlayerPrice()
    {
        if (playerDataMgr.GetIsHavePlayer(playerDataMgr.curTempPlayerId))
        {
            GameHelper.SetActiveSafely(unlockBtn, false);
        }
        else
        {
            GameHelper.SetActiveSafely(unlockBtn, true);

            if (ShowBtUI.instance.isLooseUI)
            {
                GameHelper.SetActiveSafely(unlocakLooseImg, true);
                GameHelper.SetActiveSafely(unlocakStrictImg, false);
            }
            else
            {
                GameHelper.SetActiveSafely(unlocakLooseImg, false);
                GameHelper.SetActiveSafely(unlocakStrictImg, true);
            }
            
            UImgr.instance.SetShowThingPrice(priceImg, priceText, LPaymentConfigManager.GetPayConfigItem(playerDataMgr.GetCurPlayerData().itemId, 1, DealPayReason.购买, true), priceNumbers);
        }
    }
    public void SetHidePlayerPrice()
    {
        GameHelper.SetActiveSafely(unlockBtn, false);
    }
    /// <summary>
    /// Purchase from the unlock button. The old total power is recorded first; special users then
    /// go through UImgr.SetSpecialBuyThing with SetBuyAction as the continuation, and everyone else
    /// is charged directly.
    /// </summary>
    public void SetBuyPlayer()
    {
        UImgr.instance.oldTotalPower = UImgr.instance.GetCurTotalPower(CurTypeOfPower.None);
        if (UImgr.instance.isSpecialUser)
        {
            UImgr.instance.SetSpecialBuyThing(playerDataMgr.GetCurPlayerData().itemId, 1,
                SpecialBillintType.Role, SetBuyAction);
        }
        else
        {
            SetBuyAction();
        }
    }

    private void SetBuyAction()
    {
        UImgr.instance.SetBuyThingPassSDK(playerDataMgr.GetCurPlayerData().itemId, 1, true, OnBuyResult);
    }
    
    /// <summary>
    /// On success the browsed role becomes current, but the property refresh and the gain popup
    /// happen only while the property panel is open.
    /// </summary>
    public void OnBuyResult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            playerDataMgr.curPlayerId = playerDataMgr.curTempPlayerId;
            if (playerPropertyPanel.activeSelf)
            {
                PlayerPropertyPanelMgr.instance.SetRefreshProperty(playerDataMgr.curTempPlayerId);
                GainThingPanel.SetOpenSelf(playerDataMgr.GetCurPlayerData().itemId, 1, true);
            }
        }
    }

    private void OnItemCountChangeEvent(object sender, LGameEvent evt)
    {
        // The cast expects the payload for this event name to be an LItemCountChangeEvent; count
        // changes for other items are ignored.
        LItemCountChangeEvent itemCountChangeEvent = (LItemCountChangeEvent)evt;
        if (itemCountChangeEvent.itemId == playerDataMgr.GetCurPlayerData().itemId)
        {
            SetRefresh();
        }
    }

    /// <summary>
    /// A count change for the role's item only hides the unlock button; the price is not redrawn.
    /// </summary>
    private void SetRefresh()
    {
        SetHidePlayerPrice();
    }

    /// <summary>
    /// Leading zero digits are hidden, and every digit after the first non-zero one is shown, zeros
    /// included. For digits 0,0,1,0,5 the first two images are hidden and the rest use sprites
    /// "0001", "0000" and "0005". If every digit is 0, all images are hidden.
    /// </summary>
    public void SetShowTotalPower()
    {
        int curTotalPower = UImgr.instance.GetCurTotalPower(CurTypeOfPower.Player);
        var totalPowers = UImgr.instance.SetAnalysisNumber(curTotalPower);
        bool isFirstZero = true;
        for (int i = 0; i < totalPowers.Count; i++)
        {
            if (totalPowers[i] == 0)
            {
                if (isFirstZero)
                {
                    GameHelper.SetActiveSafely(totalPowerImgs[i].gameObject, false);
                }
                else
                {
                    isFirstZero = false;
                    GameHelper.SetActiveSafely(totalPowerImgs[i].gameObject, true);
                    GameHelper.SetSprite(totalPowerImgs[i], "000" + totalPowers[i]);
                }
            }
            else
            {
                isFirstZero = false;
                GameHelper.SetActiveSafely(totalPowerImgs[i].gameObject, true);
                GameHelper.SetSprite(totalPowerImgs[i], "000" + totalPowers[i]);
            }
        }
    }

    public void SetEnterRankInfoPanel()
    {
        RankInfoPanel.SetOpenSelf();
    }

    public void SetEnterVipPanel()
    {
        UImgr.instance.SetSendPageLog(false, ConstString.selectRolePanel, ConstString.selectRolePanel_VipGift,string.Empty);
        PackagePanel.SetOpenSelf(4);
    }

    /// <summary>
    /// Searches package indexes from 3 down to 0 and opens the first one that is not owned. Index 0
    /// opens whether or not it is owned, so owning 3, 2 and 1 always leads to 0; owning 3 and 2 but
    /// not 1 opens 1.
    /// </summary>
    public void SetEnterPackagePanle()
    {
        UImgr.instance.SetSendPageLog(false, ConstString.selectRolePanel, ConstString.selectRolePanel_PackageGift,string.Empty);
        for (int i = 3; i > -1; --i)
        {
            if (PackageDataMgr.instance.SetJudgePackageIsHave(i))
            {
                if (i == 0)
                {
                    PackagePanel.SetOpenSelf(i);
                    break;
                }
            }
            else
            {
                PackagePanel.SetOpenSelf(i);
                break;
            }
        }
    }

    public void SetAutoEnterVipPanel()
    {
        PackagePanel.SetOpenSelf(4);
    }

    /// <summary>
    /// Same top-down search from 3 to 0 with its own counter, but when all four are owned no panel
    /// opens and the camera is aimed at the browsed role instead.
    /// </summary>
    public void SetAutoEnterPackagePanel()
    {
        int tempPackageIndex = -1;
        int tempFuck = 3;
        for (int i = 0; i < 4; ++i)
        {
            if (PackageDataMgr.instance.SetJudgePackageIsHave(tempFuck))
            {
                --tempFuck;
            }
            else
            {
                tempPackageIndex = tempFuck;
                break;
            }
        }
        if (tempPackageIndex == -1)
        {
            CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
            CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
            return;
        }
        PackagePanel.SetOpenSelf(tempPackageIndex);
    }

    public void SetAppearBackImg()
    {
        GameHelper.SetActiveSafely(thisPanelBackImg, true);
    }

    public void SetDisappearBackImg()
    {
        GameHelper.SetActiveSafely(thisPanelBackImg, false);
    }

    public void SetSlideLeft()
    {
        SetLeftBtn();
    }

    public void SetSlideRight()
    {
        SetRightBtn();
    }

    #region OneYuanPack

    public void SetEnterOneYuanGiftpanel()
    {
        UImgr.instance.SetSendPageLog(false, ConstString.selectRolePanel, ConstString.selectRolePanel_OneYuanGift,string.Empty);
        // SetDisappearBtnOneYuan is passed to the panel as its callback, so the panel decides when
        // this screen's button is hidden.
        OneYuanPanel.SetOpenSelf(SetDisappearBtnOneYuan);
    }

    private void SetDisappearBtnOneYuan()
    {
        GameHelper.SetActiveSafely(btnOneYuanGift, false);
    }

    #endregion OneYuanPack

    /// <summary>
    /// 进掉此方法判断是否需要自动进入礼包面板，若需要则return true，否则return false
    /// </summary>
    /// <param name="panelpath">此方法调用所在的界面的GiftPath</param>
    public bool SetJudgeAutoEnterGiftPanel(GiftPath panelpath)
    {
        // Asks ShowGiftBox up to 3 times for the next gift to auto-show on this path, and opens
        // the first one the player still lacks: an unbought VIP, any of packages 0 to 3 not owned,
        // or no item 506. When the player already has the gift, the loop asks again. A None answer
        // clears ShowGiftBox's shown-index list and ends the search.
        int tempGiftTypeInlet = -1;
        for (int i = 0; i < 3; i++)
        {
            if (tempGiftTypeInlet != -1)
            {
                break;
            }

            GiftType giftType = ShowGiftBox.instance.GetGiftAutoShow(panelpath);
            if (giftType != GiftType.None)
            {
                // The flag is raised as soon as any gift type comes back, and it is cleared below
                // if nothing was opened.
                UImgr.instance.autoEnterPackagePanel = true;
                switch (giftType)
                {
                    case GiftType.VipGift:
                        if (PackageDataMgr.instance.SetJudgeIsBuyVip())
                        {
                        }
                        else
                        {
                            tempGiftTypeInlet = (int)giftType;
                            SetAutoEnterVipPanel();
                        }
                        break;

                    case GiftType.PackageGift:
                        if (PackageDataMgr.instance.SetJudgePackageIsHave(3) &&
                            PackageDataMgr.instance.SetJudgePackageIsHave(2) &&
                            PackageDataMgr.instance.SetJudgePackageIsHave(1) &&
                            PackageDataMgr.instance.SetJudgePackageIsHave(0))
                        {
                        }
                        else
                        {
                            tempGiftTypeInlet = (int)giftType;
                            SetAutoEnterPackagePanel();
                        }
                        break;

                    case GiftType.OneYuanGift:
                        if (LItemManager.Instance.GetItem(506).Count > 0)
                        {
                        }
                        else
                        {
                            tempGiftTypeInlet = (int)giftType;
                            SetEnterOneYuanGiftpanel();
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
        // When nothing opened, a pending rank upgrade panel is shown, or else the camera is aimed
        // at the browsed role; the return value reports whether a gift panel was opened.
        if (tempGiftTypeInlet == -1)
        {
            UImgr.instance.autoEnterPackagePanel = false;
            if (RankDataMgr.instance.rankUpgradeType != RankUpgradType.None)
            {
                RankUpgradePanel.SetOpenSelf();
            }
            else
            {
                CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
                CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[playerDataMgr.curTempPlayerId]);
            }
        }
        return tempGiftTypeInlet != -1;
    }

    /// <summary>
    /// Each gift button is hidden once its gift is held, using the same checks as
    /// SetJudgeAutoEnterGiftPanel: item 506, the VIP purchase, and all four packages.
    /// </summary>
    public void SetJudgeShowBtnPackage()
    {
        if (LItemManager.Instance.GetItem(506).Count > 0)
        {
            GameHelper.SetActiveSafely(btnOneYuanGift, false);
        }
        else
        {
            GameHelper.SetActiveSafely(btnOneYuanGift, true);
        }
        if (PackageDataMgr.instance.SetJudgeIsBuyVip())
        {
            GameHelper.SetActiveSafely(btnVipGift, false);
        }
        else
        {
            GameHelper.SetActiveSafely(btnVipGift, true);
        }
        if (
            PackageDataMgr.instance.SetJudgePackageIsHave(3) &&
                PackageDataMgr.instance.SetJudgePackageIsHave(2) &&
                PackageDataMgr.instance.SetJudgePackageIsHave(1) &&
                PackageDataMgr.instance.SetJudgePackageIsHave(0))
        {
            GameHelper.SetActiveSafely(btnPackageGift, false);
        }
        else
        {
            GameHelper.SetActiveSafely(btnPackageGift, true);
        }
    }
}
