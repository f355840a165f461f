/*
 * Pre-game screen. It shows the selected character model, icons for the equipped mount, pet, wing
 * and weapon, and a one-key full-level button with its price. From here it leads to the weapon,
 * package and gift pages, or starts a level. SetOpenSelf opens or re-shows the shared instance and
 * registers it with UImgr as the current panel and the Esc handler. Each OnEnable replays the
 * slide-in and refreshes equipment, then the character. SetInitPlayerInfo must run before any
 * drag, because it sets the transform that SetSlideFunc rotates.
 */
using DG.Tweening;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PreGamePanelMgr : UIPanelBase
{
    public static PreGamePanelMgr instance;

    /// <summary>
    /// Captured in Awake. SetAppear snaps back to this position before tweening, so every show
    /// replays the same slide-in.
    /// </summary>
    private Vector3 originPos;//记录原始位置
    public Transform selfPanel;

    //当前角色设置
    public GameObject[] playerModels;//角色
    public GameObject[] playerBackImgs;//角色背景
    //当前装备显示
    public Image curMountImg;//坐骑图标
    public Image curPetImg;//宠物图标
    public Image curWingImg;//翅膀图标
    public Image curWeaponImg;//武器图标
    public GameObject noMountPoint;//无坐骑图标
    public GameObject noWingPoint;//无翅膀图标
    public GameObject noPetPoint;//无宠物图标
    //一键满级设置
    public GameObject btnOneKeyFullLevel;//当前角色满级按钮
    public Image oneKeyPriceImg;//一键满级
    public Text oneKeyPriceText;
    public Image[] oneKeyPriceNumbers;
    //滑动
    public SlideEventTrigger slideEventTrigger;
    //购买界面
    public GameObject buyImgStrict;
    public GameObject buyImgLoose;

    /// <summary>
    /// Saved in Awake, before any drag, so SetInitPlayerInfo can undo the rotation left by a
    /// previous visit.
    /// </summary>
    private Vector3[] playersOriginRotate;//存储英雄原始角度
    /// <summary>
    /// The model of the current player. It is null until SetInitPlayerInfo has run once, and
    /// SetSlideFunc reads it.
    /// </summary>
    private Transform tempPlayerTran;

    void Awake()
    {
        instance = this;
        instance.originPos = selfPanel.localPosition;//初始位置
        // Both actions passed are SetSlideFunc, so either movement the trigger reports rotates the
        // model the same way.
        slideEventTrigger.setMoveAction(SetSlideFunc, SetSlideFunc);
        //存储原始角度
        playersOriginRotate = new Vector3[playerModels.Length];
        for (int i = 0; i < playerModels.Length; i++)
        {
            playersOriginRotate[i] = playerModels[i].transform.localEulerAngles;
        }
    }

    void OnEnable()
    {
        SetAppear();
        // The weapon icon depends on curPlayerId, so this refresh and the player refresh both
        // follow the player chosen at show time.
        SetInitCurEquipmentInfo();//设置装备信息
        SetInitPlayerInfo();//当前角色信息
    }

    //功能：设置进入界面
    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            GameObject tempGo = UImgr.SetOpenSelf(UImgr.instance.uipanels.preGamePanle);
            // Only a newly created panel gets z = -500. A re-shown panel keeps its current z.
            tempGo.transform.localPosition = new Vector3(tempGo.transform.localPosition.x, tempGo.transform.localPosition.y, -500);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        // The code from here reads instance, so the open call above must have created the panel
        // and run its Awake. SetExitSelf is pushed as the Esc action, which SetBackFunc triggers
        // through SetExecuteEscAction.
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        UImgr.SetOpenOtherThings(instance);
    }

    //功能：关闭自己
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(gameObject, false);
    }

    // 功能：开始游戏
    public void SetStartGame()
    {
        System.GC.Collect();
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundStartGame], MusicType.Sound, false);
        // Endless mode uses level id -1 and always difficulty tier 0. The guide step is reported
        // only on the first entry, because the flag stays true afterwards.
        if (UImgr.instance.currentLevelType == LevelType.Endless)
        {
            UImgr.instance.curLevelId = -1;
            UImgr.instance.obtacleDifficulty = UImgr.instance.ObtacleDifficulty[0];
            if (!UImgr.instance.isFirstEnterEndlessMode)
            {
                UImgr.instance.isFirstEnterEndlessMode = true;
                //发送进入无尽模式
                if (GuideMgr.Instance != null)
                {
                    GuideMgr.Instance.CurStageGuideComplet();
                }
            }
        }
        else
        {
            // Level ids map to difficulty tiers: 0 to 7 use tier 0, 8 to 15 use tier 1, and 16 or
            // more use tier 2. For example, curLevelId 12 fails the first test, passes the second
            // and gets ObtacleDifficulty[1].
            if (UImgr.instance.curLevelId < 8)
            {
                UImgr.instance.obtacleDifficulty = UImgr.instance.ObtacleDifficulty[0];
            }
            else if (UImgr.instance.curLevelId >= 8 && UImgr.instance.curLevelId < 16)
            {
                UImgr.instance.obtacleDifficulty = UImgr.instance.ObtacleDifficulty[1];
            }
            else
            {
                UImgr.instance.obtacleDifficulty = UImgr.instance.ObtacleDifficulty[2];
            }
        }
        UImgr.instance.gotCoinThinsLevel = 0;//开始游戏之前一定要清除前一次的关卡金币道具数量
        UImgr.isInFighting = true;
        AchievementDataMgr.instance.SetInitInfo();//初始化成就等级
        LevelAwardDataMgr.instance.SetInitAwardInfo();//初始化闯关奖励信息
        // The callback is assigned before the loading panel opens, so it is already in place when
        // loading starts.
        LoadingPanelMgr.loadingCallBack = FightUIPanelMgr.SetOpenSelf;
        LoadingPanelMgr.SetOpenSelf("test");

        if (SelectLevelPanelMgr.instance != null)
        {
            GameHelper.SetActiveSafely(SelectLevelPanelMgr.instance.gameObject, false);
        }
        // The pre-game and level-select panels are hidden before UImgr clears its panels and
        // prefabs.
        SetExitSelf();//关闭自己
        UImgr.instance.SetClearLimbPanels();
        UImgr.instance.SetClearPrefabs();
    }

    //功能：返回按钮
    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();
    }

    //——————————————————————————————各种设置
    //——————————————————————————————界面
    private void SetAppear()
    {
        selfPanel.localPosition = originPos;
        // Moves to local Y 0 in 0.5 s. The OutBack ease overshoots slightly before settling.
        selfPanel.DOLocalMoveY(0, 0.5f).SetEase(Ease.OutBack);
    }

    //——————————————————————————————角色
    public void SetInitPlayerInfo()//角色信息初始化
    {
        // Only the index equal to curPlayerId is shown, along with its background. playerBackImgs
        // needs at least as many entries as playerModels. If no index matches, every model is
        // hidden and tempPlayerTran keeps its previous value.
        for (int i = 0; i < playerModels.Length; i++)
        {
            if (i == PlayerDataMgr.instance.curPlayerId)
            {
                GameHelper.SetActiveSafely(playerModels[i], true);
                GameHelper.SetActiveSafely(playerBackImgs[i], true);
                //还原旋转
                playerModels[i].transform.localEulerAngles = playersOriginRotate[i];
                tempPlayerTran = playerModels[i].transform;
            }
            else
            {
                GameHelper.SetActiveSafely(playerModels[i], false);
                GameHelper.SetActiveSafely(playerBackImgs[i], false);
            }
        }
        // A full-level character has no button. Otherwise the button is shown and its price is
        // refreshed.
        if (PlayerDataMgr.instance.GetPlayerIsFullLevel(PlayerDataMgr.instance.curPlayerId))
        {
            GameHelper.SetActiveSafely(btnOneKeyFullLevel, false);
        }
        else
        {
            GameHelper.SetActiveSafely(btnOneKeyFullLevel, true);
            SetInitPrice();
        }
    }

    //功能：跳转到武器界面
    public void SetEnterWeaponPanel()
    {
        UImgr.instance.SetSendPageLog(false, ConstString.preGamePanel, ConstString.weaponPanel, string.Empty);
        SetExitSelf();
        WeaponPanel.SetOpenSelf();
    }

    //——————————————————————————————装备
    public void SetEnterPackagePanel(int id)//为左右空缺按钮点击
    {
        string tempStr = string.Empty;
        // Ids 0, 1 and 2 pick the mount, pet or wing log tag. Any other id logs an empty tag.
        switch (id)
        {
            case 0:
                tempStr = ConstString.preGamePanel_MountBtn;
                break;
            case 1:
                tempStr = ConstString.preGamePanel_petBtn;
                break;
            case 2:
                tempStr = ConstString.preGamePanel_WingBtn;
                break;
        }
        UImgr.instance.SetSendPageLog(false, ConstString.preGamePanel, tempStr, string.Empty);
        SetExitSelf();
        // Counts down from 3 while SetJudgePackageIsHave returns true, stopping at the first id it
        // rejects and never going below 0. Example: true for 3 and 2, false for 1 opens page 1.
        // True for every id ends on page 0.
        int tempId = 3;
        for (int i = 0; i < 4; i++)
        {
            if (PackageDataMgr.instance.SetJudgePackageIsHave(tempId))
            {
                tempId -= 1;
                if (tempId < 0)
                {
                    tempId = 0;
                }
            }
            else
            {
                break;
            }
        }
        PackagePanel.SetOpenSelf(tempId);
    }

    public void SetInitCurEquipmentInfo()//设置装备信息
    {
        // A negative id means nothing is equipped. The slot then gets the "NoEquipment" sprite and
        // its marker, and the same pattern repeats for the pet and wing. Otherwise the icon uses
        // the sprite of the equipped item's id.
        if (MountDataMgr.instance.curMountId < 0)
        {
            GameHelper.SetSprite(curMountImg, "NoEquipment");
            GameHelper.SetActiveSafely(noMountPoint, true);
        }
        else
        {
            GameHelper.SetActiveSafely(noMountPoint, false);
            int tempId = MountDataMgr.instance.GetMountData(MountDataMgr.instance.curMountId).itemId;
            GameHelper.SetSprite(curMountImg, LItemManager.Instance.GetItem(tempId).spriteName);
        }
        if (PetDataMgr.instance.curPetId < 0)
        {
            GameHelper.SetSprite(curPetImg, "NoEquipment");
            GameHelper.SetActiveSafely(noPetPoint, true);
        }
        else
        {
            GameHelper.SetActiveSafely(noPetPoint, false);
            int tempId = PetDataMgr.instance.GetPetData(PetDataMgr.instance.curPetId).itemId;
            GameHelper.SetSprite(curPetImg, LItemManager.Instance.GetItem(tempId).spriteName);
        }
        if (WingDataMgr.instance.curWingId < 0)
        {
            GameHelper.SetSprite(curWingImg, "NoEquipment");
            GameHelper.SetActiveSafely(noWingPoint, true);
        }
        else
        {
            GameHelper.SetActiveSafely(noWingPoint, false);
            int tempId = WingDataMgr.instance.GetWingData(WingDataMgr.instance.curWingId).itemId;
            GameHelper.SetSprite(curWingImg, LItemManager.Instance.GetItem(tempId).spriteName);
        }
        int weaponId = WeaponDataMgr.instance.GetWeaponData(PlayerDataMgr.instance.curPlayerId).itemId;
        // A full-level weapon uses its sprite name with "2" appended. For example, a sprite named
        // "Axe" becomes "Axe2".
        if (WeaponDataMgr.instance.GetWeaponIsFullLevel(PlayerDataMgr.instance.curPlayerId))
        {
            GameHelper.SetSprite(curWeaponImg, LItemManager.Instance.GetItem(weaponId).spriteName + "2");
        }
        else
        {
            GameHelper.SetSprite(curWeaponImg, LItemManager.Instance.GetItem(weaponId).spriteName);
        }
    }

    //——————————————————————————————一键满级
    private void SetInitPrice()//初始化价格
    {
        //判断是否为宽松界面
        ShowBtUI.instance.SetJudgeIsLooseUI(ShowBtUI.instance.isLooseUI, buyImgStrict, buyImgLoose);
        // Prices the current character's item at PlayerDataMgr.maxGrade under the one-key reason,
        // with oneKeyPriceNumbers passed for the price display.
        UImgr.instance.SetShowThingPrice(oneKeyPriceImg, oneKeyPriceText, LPaymentConfigManager.GetPayConfigItem(
             PlayerDataMgr.instance.GetPlayerData(PlayerDataMgr.instance.curPlayerId).itemId, PlayerDataMgr.maxGrade, DealPayReason.一键满级), oneKeyPriceNumbers);
    }

    public void SetOneKeyFullLevel()
    {
        // Special users go through SetSpecialBuyThing first, with the real upgrade passed as its
        // callback. Other users start the upgrade directly.
        if (UImgr.instance.isSpecialUser)
        {
            UImgr.instance.SetSpecialBuyThing(PlayerDataMgr.instance.GetPlayerData(PlayerDataMgr.instance.curPlayerId).itemId, PlayerDataMgr.maxGrade, SpecialBillintType.SuperAwake, SetOneKeyFullLevelAction);
        }
        else
        {
            SetOneKeyFullLevelAction();
        }
    }

    private void SetOneKeyFullLevelAction()
    {
        UImgr.instance.SetOneKeyFullLevel(PlayerDataMgr.instance.GetPlayerData(PlayerDataMgr.instance.curPlayerId).itemId, PlayerDataMgr.maxGrade, OnQuickUpgradeResult);
    }

    public void OnQuickUpgradeResult(PayResult result, int param1, int payType)
    {
        // On success, the button is hidden at once and the power-up notice shows the total power.
        if (result.code == PayResultCode.计费成功)
        {
            GameHelper.SetActiveSafely(btnOneKeyFullLevel, false);
            PowerUpPanel.SetOpenSelf(UImgr.instance.GetCurTotalPower(CurTypeOfPower.None));
        }
    }


    #region 激活码界面
    public void SetEnterVipPanel()
    {
        UImgr.instance.SetSendPageLog(false, ConstString.preGamePanel, ConstString.preGamePanel_VipGift, string.Empty);
        SetExitSelf();//关闭自己
        // Page 4 of the package panel is opened directly, without the owned-package search used by
        // SetEnterPackagePanel.
        PackagePanel.SetOpenSelf(4);
    }
    #endregion

    /// <summary>
    /// 滑动
    /// </summary>
    public void SetSlideFunc()
    {
        // Only the yaw changes. It drops by half the trigger's current displacement, so a
        // displacement of 40 turns the model by -20 degrees. tempPlayerTran must already be set.
        tempPlayerTran.localEulerAngles = new Vector3(tempPlayerTran.localEulerAngles.x, (tempPlayerTran.localEulerAngles.y - 0.5f * slideEventTrigger.GetCurDisplaceement()), tempPlayerTran.localEulerAngles.z);
    }
}
