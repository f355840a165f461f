/*
 * Drives one purchasable pack card: each time it is enabled it shows either a buy button with a
 * price or an owned marker, and its buy button starts a payment whose callback hands out the
 * reward. packageId selects the path. Id 4 is handled as the VIP pack, priced from pay config item
 * 505. Any other id reads its itemId and reward ids from PackageDataMgr.allPackageProperties. The
 * price display and both result callbacks toggle the same three objects (buyObjStrict, buyObjLosse
 * and buiedObj), so after a successful purchase outside combat the card already shows as bought.
 * Results are acted on only when the code is 计费成功.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackageController : MonoBehaviour
{
    /// <summary>
    /// Id 4 takes the VIP branches and never indexes allPackageProperties. Every other value must
    /// be a valid index into PackageDataMgr.instance.allPackageProperties.
    /// </summary>
    public int packageId;
    /// <summary>
    /// The two buy-button layouts (strict and loose) and the owned marker. SetInitPrice shows
    /// buiedObj only for an owned pack, and hides both buy objects in that case.
    /// </summary>
    public GameObject buyObjStrict, buyObjLosse, buiedObj;
    public Image priceImg;
    /// <summary>
    /// Passed with priceImg and priceText to UImgr.SetShowThingPrice, which fills the price display
    /// from the looked-up pay item.
    /// </summary>
    public Image[] priceNumbers;

    public Text priceText, priceTextLoose;

    public Sprite clossBtnSp;

    /// <summary>
    /// Scratch list of candidate player ids used by OnBuyVipRusult to pick a new role. It is
    /// cleared and refilled with 1..3 before every pick.
    /// </summary>
    List<int> prepartid = new List<int>();

    void OnEnable()
    {
        // Runs on every enable, so the card reflects the current ownership state each time it is
        // shown.
        SetInitPrice();
    }

    //设置初始化价格显示
    void SetInitPrice(){
        // The VIP pack checks ownership through SetJudgeIsBuyVip and is priced from item 505, not
        // from allPackageProperties.
        if (packageId == 4)
        {
            MusicMgr.instance.audioSource[1].Stop();
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundVip], MusicType.Sound, false);
            if (!PackageDataMgr.instance.SetJudgeIsBuyVip())//vip没有买
            {
                //测试写法
                if (UImgr.instance.isSpecialUser)
                {
                    // Special users always get the strict layout, whatever ShowBtUI.isLooseUI
                    // says, and the numeric price is filled in.
                    ShowBtUI.instance.SetJudgeIsLooseUI(false,buyObjStrict, buyObjLosse);
                    GameHelper.SetActiveSafely(priceTextLoose.gameObject,false);
                    LPayItem buyPackageItem = LPaymentConfigManager.GetPayConfigItem(505, 1, DealPayReason.购买, true);
                    UImgr.instance.SetShowThingPrice(priceImg, priceText, buyPackageItem, priceNumbers);

                }
                else
                {
                    // Otherwise the layout follows isLooseUI. The loose layout only shows
                    // priceTextLoose and looks up no pay item.
                    ShowBtUI.instance.SetJudgeIsLooseUI(ShowBtUI.instance.isLooseUI,buyObjStrict, buyObjLosse);
                    if (!ShowBtUI.instance.isLooseUI)
                    {
                        GameHelper.SetActiveSafely(priceTextLoose.gameObject,false);
                        LPayItem buyPackageItem = LPaymentConfigManager.GetPayConfigItem(505, 1, DealPayReason.购买, true);
                        UImgr.instance.SetShowThingPrice(priceImg, priceText, buyPackageItem, priceNumbers);

                    }
                    else
                    {
                        GameHelper.SetActiveSafely(priceTextLoose.gameObject,true);

                    }
                    
                }

                // Not bought yet, so the owned marker stays hidden whichever layout was chosen.
                GameHelper.SetActiveSafely(buiedObj, false);
            }
            //Vip已购买
            else
            {
                // Owned: both buy layouts are hidden, only the owned marker shows, and no price is
                // fetched.
                GameHelper.SetActiveSafely(buyObjStrict, false); 
                GameHelper.SetActiveSafely(buyObjLosse, false);
                GameHelper.SetActiveSafely(buiedObj, true);

            }

           
        }
        //礼包没有购买的时候
        else if (!PackageDataMgr.instance.SetJudgePackageIsHave(packageId))
        {
            //测试写法
            if (UImgr.instance.isSpecialUser)
            {
                ShowBtUI.instance.SetJudgeIsLooseUI(false,buyObjStrict, buyObjLosse);
                GameHelper.SetActiveSafely(priceTextLoose.gameObject,false);

                // The price lookup uses the pack's itemId from allPackageProperties, the same id
                // that SetBuyPackage passes to the payment call.
                LPayItem buyPackageItem = LPaymentConfigManager.GetPayConfigItem(PackageDataMgr.instance.allPackageProperties[packageId].itemId, 1, DealPayReason.购买, true);
                UImgr.instance.SetShowThingPrice(priceImg, priceText, buyPackageItem, priceNumbers);

            }
            else
            {
                ShowBtUI.instance.SetJudgeIsLooseUI(ShowBtUI.instance.isLooseUI,buyObjStrict, buyObjLosse);

                if (!ShowBtUI.instance.isLooseUI)
                {
                    GameHelper.SetActiveSafely(priceTextLoose.gameObject,false);

                    LPayItem buyPackageItem = LPaymentConfigManager.GetPayConfigItem(PackageDataMgr.instance.allPackageProperties[packageId].itemId, 1, DealPayReason.购买, true);
                    UImgr.instance.SetShowThingPrice(priceImg, priceText, buyPackageItem, priceNumbers);

                }
                else{
                    GameHelper.SetActiveSafely(priceTextLoose.gameObject,true);
                }
                
            }

            GameHelper.SetActiveSafely(buiedObj, false);
        }
        else
        {
            GameHelper.SetActiveSafely(buyObjStrict, false);
            GameHelper.SetActiveSafely(buyObjLosse, false);
            GameHelper.SetActiveSafely(buiedObj, true);
        }
    }

    //调用购买接口
    public void SetBuyPackage()
    {
        // Id 4 pays for item 505 and reports to OnBuyVipRusult. Any other id pays for its own
        // itemId and reports to OnBuyPackageRusult.
        if (packageId == 4)
        {
            UImgr.instance.SetBuyThingPassSDK(505, 1, true, OnBuyVipRusult);
        }
        else
        {
            UImgr.instance.SetBuyThingPassSDK(PackageDataMgr.instance.allPackageProperties[packageId].itemId, 1, true, OnBuyPackageRusult);
        }
    }


    //返回购买vip结果
    void OnBuyVipRusult(PayResult result, int param1, int payType)
    {
        // Any result code other than 计费成功 falls through and leaves everything unchanged.
        if(result.code == PayResultCode.计费成功)
        {
            // In combat the reward is applied to the live player. Outside combat the card itself
            // and any other open panels are refreshed instead.
            if (UImgr.isInFighting)
            {
                if (GameManager.instance.Player.m_flags.isWin)
                {
                    // After a won fight only the stored player id is set, to 3, and the in-game
                    // player is left as it is.
                    PlayerDataMgr.instance.curPlayerId = 3;
                }
                else
                {
                    // Picks a random id from 1..3 that differs from curPlayerId. A draw equal to
                    // the current id is removed, and the loop draws again from the rest. Example:
                    // the list is {1,2,3} and the current id is 2. At i=0 the draw hits index 1
                    // (value 2), which is removed, leaving {1,3}. At i=1 the draw hits index 0,
                    // and value 1 becomes the new id. Only one entry can match the current id, so
                    // the second draw always succeeds.
                    prepartid.Clear();

                    for (int i = 1; i < 4; i++)
                    {
                        prepartid.Add(i);
                    }
                    for (int i = 0; i < prepartid.Count; i++)
                    {
                        var prtyid = UnityEngine.Random.Range(0, prepartid.Count);

                        if (prepartid[prtyid] != PlayerDataMgr.instance.curPlayerId)
                        {
                            PlayerDataMgr.instance.curPlayerId = prepartid[prtyid];
                            // Switches the live fighter to the new id on both the player and
                            // GameManager. If the player has no mount, it is forced into the Run
                            // state.
                            GameManager.instance.Player.TrialRoleHit(prepartid[prtyid]);
                            GameManager.instance.m_playerID = prepartid[prtyid];
                           
                            if (GameManager.instance.Player.m_mount == null)
                            {
                                GameManager.instance.Player.m_stateMachine.SetNewStateForcely(ActionType.Run);
                            }

                            break;
                        }

                        prepartid.RemoveAt(prtyid);
                    }

                    // Cleared before PackagePanel.SetExitSelf runs, so that method's in-fight
                    // branch, which resets Time.timeScale to 1, is not taken.
                    UImgr.instance.isOpenPackagePanelInFighting = false;
                }

                PackagePanel.instance.SetExitSelf();
                UImgr.instance.isVip = true;

                // Opens GainThingPanel for items 1002, 1003 and 1004 in turn. The third argument
                // is false here and true on the out-of-combat path.
                GainThingPanel.SetOpenSelf(1002, 1,false);
                GainThingPanel.SetOpenSelf(1003, 1,false);
                GainThingPanel.SetOpenSelf(1004, 1,false);

                if(FightUIPanelMgr.instance!=null)
                {
                    FightUIPanelMgr.instance.SetJudgeShowBtnEnterPackagePanelBtn();
                }

            }

            else//非战斗逻辑
            {
                GameHelper.SetActiveSafely(buyObjStrict, false);

                GameHelper.SetActiveSafely(buyObjLosse, false);

                GameHelper.SetActiveSafely(buiedObj, true);

                // Outside combat both isVip and isBuyVip are set. The combat path sets only isVip.
                UImgr.instance.isVip = true;
                UImgr.instance.isBuyVip = true;
                // Same random pick of a different id from 1..3 as in the combat path, but only the
                // stored curPlayerId changes.
                prepartid.Clear();

                for (int i = 1; i < 4; i++)
                {
                    prepartid.Add(i);
                }
                for (int i = 0; i < prepartid.Count; i++)
                {
                    var prtyid = UnityEngine.Random.Range(0, prepartid.Count);

                    if (prepartid[prtyid] != PlayerDataMgr.instance.curPlayerId)
                    {
                        PlayerDataMgr.instance.curPlayerId = prepartid[prtyid];
                        break;
                    }

                    prepartid.RemoveAt(prtyid);
                }

                // Closes through PackagePanel.SetBackFunc rather than SetExitSelf. Outside combat
                // that method runs UImgr.SetExecuteEscAction, and it returns early if
                // SetBtnPublicFunc refuses.
                PackagePanel.instance.SetBackFunc();
                GainThingPanel.SetOpenSelf(1002,1,true);
                GainThingPanel.SetOpenSelf(1003,1,true);

                GainThingPanel.SetOpenSelf(1004,1,true);

                
                // These other panels are refreshed, or have their btnVipGift hidden, only when
                // they exist and are active.
                if(OtherUpgradePanel.instance!=null && OtherUpgradePanel.instance.gameObject.activeSelf)
                {
                    OtherUpgradePanel.instance.SetResetPanel();
                }

                 if(SelectRolePanelMgr.instance!=null && SelectRolePanelMgr.instance.gameObject.activeSelf)
                {
                    GameHelper.SetActiveSafely(SelectRolePanelMgr.instance.btnVipGift,false);
                }
                 if(SelectLevelPanelMgr.instance!=null && SelectLevelPanelMgr.instance.gameObject.activeSelf)
                {
                    GameHelper.SetActiveSafely(SelectLevelPanelMgr.instance.btnVipGift,false);
                }

            }
        }
    }

    //返回购买礼包结果
    void OnBuyPackageRusult(PayResult result, int param1, int payType)
    {
        if (result.code == PayResultCode.计费成功)
        {
            if (UImgr.isInFighting)
            {
                // A won fight sets no flag. A dead player (hp <= 0) gets autoRelive. A living
                // player mid-fight gets isBuyPackageInFighting.
                if (GameManager.instance.Player.m_flags.isWin)
                {
                }
                else if (GameManager.instance.Player.m_flags.m_hp <= 0)
                {
                    //加个记录  应为这个弹出来的时候 时间已经停止了  等回去游戏时间自动设置1
                    UImgr.instance.autoRelive = true;
                }
                else
                {
                    UImgr.instance.isBuyPackageInFighting = true;
                }

                // The flag is cleared first so SetExitSelf skips its timeScale branch. The two
                // removals then pop the panel and escape entries that PackagePanel.SetOpenSelf
                // pushed.
                UImgr.instance.isOpenPackagePanelInFighting = false;
                PackagePanel.instance.SetExitSelf();
                UImgr.instance.SetRemoveEscAction();
                UImgr.instance.SetRemoveLastPanel();

                // The in-combat variant also applies the new pet, mount and wing indices to the
                // live player.
                SetEquipPackageThingInFighting();
                if(FightUIPanelMgr.instance!=null)
                {
                    FightUIPanelMgr.instance.SetJudgeShowBtnEnterPackagePanelBtn();
                }

            }
            else//非战斗逻辑
            {
                SetEquipPackageThing();
                GameHelper.SetActiveSafely(buyObjStrict, false);
                GameHelper.SetActiveSafely(buyObjLosse, false);

                GameHelper.SetActiveSafely(buiedObj, true);

                if(OtherUpgradePanel.instance!=null && OtherUpgradePanel.instance.gameObject.activeSelf)
                {
                    OtherUpgradePanel.instance.SetResetPanel();
                }

                if(SelectRolePanelMgr.instance!=null && SelectRolePanelMgr.instance.gameObject.activeSelf)
                {
                    SelectRolePanelMgr.instance.SetJudgeShowBtnPackage();
                }
            }


        }
    }

    //设置直接  
    void SetEquipPackageThing()
    {
        //设置宠物
        for (int i = 0; i < PetDataMgr.instance.allPetProperties.Count; i++)
        {
            // Linear search for the pet whose itemId equals the pack's petId, and the matching
            // list index becomes curPetId. With no match, curPetId keeps its previous value. The
            // mount and wing loops below work the same way.
            if (PetDataMgr.instance.allPetProperties[i].itemId == PackageDataMgr.instance.allPackageProperties[packageId].petId)
            {
                PetDataMgr.instance.curPetId = i;
                break;
            }
        }

        //设置坐骑
        for (int i = 0; i < MountDataMgr.instance.allMountProperties.Count; i++)
        {
            if (MountDataMgr.instance.allMountProperties[i].itemId == PackageDataMgr.instance.allPackageProperties[packageId].mountId)
            {
                MountDataMgr.instance.curMountId = i;
                break;
            }
        }

        //设置翅膀
        for (int i = 0; i < WingDataMgr.instance.allWingProperties.Count; i++)
        {
            if (WingDataMgr.instance.allWingProperties[i].itemId == PackageDataMgr.instance.allPackageProperties[packageId].wingId)
            {
                WingDataMgr.instance.curWingId = i;
                break;
            }
        }

        // Only reward ids above 0 open GainThingPanel. The item shown is read back through the
        // current index, so it is the matched entry whenever a match was found.
        if (PackageDataMgr.instance.allPackageProperties[packageId].mountId > 0)
        {
            GainThingPanel.SetOpenSelf(MountDataMgr.instance.GetMountData(MountDataMgr.instance.curMountId).itemId, 1,true);
        }

        if (PackageDataMgr.instance.allPackageProperties[packageId].petId > 0)
        {
            GainThingPanel.SetOpenSelf(PetDataMgr.instance.GetPetData(PetDataMgr.instance.curPetId).itemId, 1,true);
        }

        if (PackageDataMgr.instance.allPackageProperties[packageId].wingId > 0)
        {
            GainThingPanel.SetOpenSelf(WingDataMgr.instance.GetWingData(WingDataMgr.instance.curWingId).itemId, 1,true);
        }

    }

    /// <summary>
    /// Same lookup as SetEquipPackageThing, but GainThingPanel gets false as its third argument and
    /// the chosen indices are pushed to the live player at the end.
    /// </summary>
    void SetEquipPackageThingInFighting()
    {

        //设置宠物
        for (int i = 0; i < PetDataMgr.instance.allPetProperties.Count; i++)
        {
            if (PetDataMgr.instance.allPetProperties[i].itemId == PackageDataMgr.instance.allPackageProperties[packageId].petId)
            {
                PetDataMgr.instance.curPetId = i;
                break;
            }
        }

        //设置坐骑
        for (int i = 0; i < MountDataMgr.instance.allMountProperties.Count; i++)
        {
            if (MountDataMgr.instance.allMountProperties[i].itemId == PackageDataMgr.instance.allPackageProperties[packageId].mountId)
            {
                MountDataMgr.instance.curMountId = i;
                break;
            }
        }

        //设置翅膀
        for (int i = 0; i < WingDataMgr.instance.allWingProperties.Count; i++)
        {
            if (WingDataMgr.instance.allWingProperties[i].itemId == PackageDataMgr.instance.allPackageProperties[packageId].wingId)
            {
                WingDataMgr.instance.curWingId = i;
                break;
            }
        }

        if (PackageDataMgr.instance.allPackageProperties[packageId].mountId > 0)
        {
            GainThingPanel.SetOpenSelf(MountDataMgr.instance.GetMountData(MountDataMgr.instance.curMountId).itemId, 1,false);
        }

        if (PackageDataMgr.instance.allPackageProperties[packageId].petId > 0)
        {
            GainThingPanel.SetOpenSelf(PetDataMgr.instance.GetPetData(PetDataMgr.instance.curPetId).itemId, 1,false);
        }

        if (PackageDataMgr.instance.allPackageProperties[packageId].wingId > 0)
        {
            GainThingPanel.SetOpenSelf(WingDataMgr.instance.GetWingData(WingDataMgr.instance.curWingId).itemId, 1,false);
        }

        // Passes the three current indices to the fighting player in the order pet, mount, wing.
        GameManager.instance.Player.SetChangeThingId(PetDataMgr.instance.curPetId, MountDataMgr.instance.curMountId, WingDataMgr.instance.curWingId);
        
    }

}
