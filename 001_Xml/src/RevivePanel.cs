/*
 * Offers a revive after the player dies. The offer is either a rewarded video or a purchase of pay
 * item (5, 1). Awake picks the button to show from the SDK's revive ad setting. Opening the panel
 * sets Time.timeScale to 0 and pushes the panel and its Esc action onto UImgr. SetExitSelf undoes
 * all three, and every path that leaves the panel goes through it. A successful video or purchase
 * closes the panel and calls Player.Relive. Cancelling logs the run and goes to the success panel
 * in Endless mode, or back to the main city otherwise. The strong button opens a gift pack chosen
 * at random from those not yet owned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RevivePanel : UIPanelBase
{

    public static RevivePanel instance;
    public Image relivePriceImg;
    public Text relivePriceText;
    /// <summary>
    /// -1 means no pack has been picked during this showing. OnEnable resets it to -1, and
    /// SetBtnStrongFunc fills it in.
    /// </summary>
    int packageid;
    public GameObject[] playerModels;
    public GameObject btnVideo;
    public GameObject btnRelive;
    void Awake()
    {
        instance = this;
        // The SDK's ad setting decides whether the video button or the paid revive button is
        // visible; the two are never shown together.
        if (SDKManager.instance.GetADType(PushType.Revive))
        {
            btnVideo.SetActive(true);
            btnRelive.SetActive(false);
        }
        else
        {
            btnVideo.SetActive(false);
            btnRelive.SetActive(true);
        }
    }

    public void GetVideoAward()
    {
        SDKManager.instance.OnVideoGiftPackgeClick(-4, VideoCallBack, VideoFailueCallBack);
    }

    public void VideoCallBack()
    {
        SetExitSelf();
        GameManager.instance.Player.Relive();
    }

    public void VideoFailueCallBack()
    {
        // The failure message depends on the SDK's last result: a daily-limit code shows a
        // come-back-tomorrow message, and any other code shows a generic load-failure message.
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

    void OnEnable()
    {
        packageid = -1;
        for (int i = 0; i < playerModels.Length; i++)
        {
            // Only the model whose index matches the player's m_testRoleID is shown; all other
            // models are hidden.
            if (i == GameManager.instance.Player.m_testRoleID)
            {
                GameHelper.SetActiveSafely(playerModels[i] , true);
            }
            else
            {
                GameHelper.SetActiveSafely(playerModels[i] , false);
            }
        }
        SDKManager.instance.OpenScreenAdvertisement(5);
    }

    void Start()
    {
        SetInitText();
    }
    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.revivePanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        // Pausing time here is undone only by SetExitSelf, so every path that leaves the panel has
        // to call it.
        Time.timeScale = 0.0f;
        UImgr.instance.SetForcePauseCamAction();
    }

    string SetInitText()
    {
        string tempStr = string.Empty;
        // The displayed price comes from UImgr.SetShowThingPrice. The returned string picks the
        // first positive price in the order coins, diamonds, RMB: a config with 0 coins and 20
        // diamonds gives "20钻石". A missing config gives an empty string.
        LPayItem payInfo = LPaymentConfigManager.GetPayConfigItem(5, 1, DealPayReason.购买);
        UImgr.instance.SetShowThingPrice(relivePriceImg , relivePriceText , payInfo);
        if (payInfo == null)
        {
            return tempStr;
        }
        if (payInfo.priceInCoin > 0)
        {
            tempStr = payInfo.priceInCoin + "金币";
        }
        else if (payInfo.priceInDiamond > 0)
        {
            tempStr = payInfo.priceInDiamond + "钻石";
        }
        else if (payInfo.priceInRMB > 0.0f)
        {
            tempStr = payInfo.priceInRMB + "元";
        }
        return tempStr;
    }

    public void SetBuyRevive()
    {
        if (!UImgr.instance.SetBtnPublicFunc())
        {
            return;
        }
        LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(5, 1, DealPayReason.购买);
        // Compares the diamond price with the count of item 1. When the count covers the price,
        // the purchase goes straight through the SDK.
        if(payItem.priceInDiamond > LItemManager.Instance.GetItem(1).Count)
        {
            if (UImgr.instance.isSpecialUser)
            {
                // Special users first buy the shortfall (priceInLess of item 1) through the
                // special billing flow. SetBuyAction then chains into the actual revive purchase.
                UImgr.instance.tempBuyItemId = 1;
                UImgr.instance.tempBuyItemCount = payItem.priceInLess;
                UImgr.instance.SetTempConsumeInfo(ConsumeType.Buy, 5);
                UImgr.instance.SetSpecialBuyThing(UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop,SetBuyAction);
            }
            else
            {
                UImgr.instance.SetBuyThingPassSDK(5, 1, true, OnBuyResult);
            }
        }
        else
        {
            UImgr.instance.SetBuyThingPassSDK(5, 1, true, OnBuyResult);
        }
    }

    void SetBuyAction()
    {
        UImgr.instance.SetBuyThingPassSDK(UImgr.instance.tempBuyItemId , UImgr.instance.tempBuyItemId , false , OnBuyActionResult);
    }

    private void OnBuyActionResult(PayResult result, int param1, int payType)
    {
        // Only 计费成功 retries the revive purchase; any other result leaves the panel open.
        if (result.code == PayResultCode.计费成功)
        {
            UImgr.instance.SetBuyThingPassSDK(5 , 1 , true , OnBuyResult);
        }
    }

    public void SetCancelRevive()
    {
        if (!UImgr.instance.SetBtnPublicFunc())
        {
            return;
        }
        // The run is logged before the panel closes, so the log reads the values the game manager
        // has at the moment of death.
        LAldenia.Instance.logSender.sendPlayLog(false, GameManager.instance.reviveTimes, GameManager.instance.GetRunDistance(), GameManager.instance.GetScore(), (int)GameManager.instance.gameLastTime, UImgr.instance.gotCoinThinsLevel);
        // Closing first restores timeScale and pops this panel's Esc entry before the next panel
        // is opened.
        SetExitSelf();
        if (UImgr.instance.currentLevelType == LevelType.Endless)
        {
            SuccessPanel.SetOpenSelf();
        }
        else
        {
            UImgr.instance.SetBackToMainCity(null);
        }
    }
    void OnBuyResult(PayResult result, int param1, int payType)
    {
        // Any result other than 计费成功 keeps the game paused with the offer still shown.
        if (result.code == PayResultCode.计费成功)
        {
            SetExitSelf();
            GameManager.instance.Player.Relive();
        }
    }

    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(this.gameObject);
        // Pops the Esc action and the current-panel entry that SetOpenSelf pushed. Together with
        // resetting timeScale, this makes every path out of the panel leave UImgr as it was before
        // opening.
        UImgr.instance.SetRemoveEscAction();
        UImgr.instance.SetRemoveLastPanel();
        Time.timeScale = 1.0f;
    }

    public void SetBtnStrongFunc()
    {
        if (!UImgr.instance.SetBtnPublicFunc())
        {
            return;
        }
        UImgr.instance.SetSendPageLog(false , ConstString.revivePanel , ConstString.revivePanel_Strong);
        // The pick is cached, so repeated taps during one showing open the same pack.
        if (packageid < 0)
        {
            List<int> tempidlist = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                tempidlist.Add(i);
            }
            bool tempissuccess = false;
            // Each pass either picks an unowned pack or removes an owned one from the list. For
            // example, if packs 1 and 2 are owned, a first roll of 1 shrinks the list to [0,2,3],
            // and a roll of 3 then opens pack 3. The loop therefore ends after at most four
            // passes.
            while (!tempissuccess)
            {
                int randomPos = UnityEngine.Random.Range(0, tempidlist.Count);
                int index = tempidlist[randomPos];
                if (!PackageDataMgr.instance.SetJudgePackageIsHave(index))
                {
                    tempissuccess = true;
                    packageid = index;
                    PackagePanel.SetOpenSelf(index);
                }
                else
                {
                    tempidlist.RemoveAt(randomPos);
                    if (tempidlist.Count == 0)
                    {
                        tempissuccess = true;
                        // When all four packs are owned, pack 3 is opened anyway.
                        packageid = 3;
                        PackagePanel.SetOpenSelf(packageid);
                    }
                }
            }
        }
        else
        {
            PackagePanel.SetOpenSelf(packageid);
        }
    }
}
