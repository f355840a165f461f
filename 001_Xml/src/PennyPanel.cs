/*
 * Shows a single gift offer. On enable it picks the strict or loose buy layout, and its buy button
 * pays for config item 508. A successful payment closes the panel through the escape action, opens
 * GainThingPanel and runs the stored callback once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PennyPanel : UIPanelBase
{
    public static PennyPanel instance;

    /// <summary>
    /// Supplied by SetOpenSelf. It is run and then cleared after a purchase, so it fires at most
    /// once per open.
    /// </summary>
    Callback_Void_Void actionAfterBuyGift;

    public GameObject buyObjStrict, buyObjLoose;

    public GameObject priceText;

    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        // Special users always get the strict layout. Others follow ShowBtUI.isLooseUI, and
        // priceText is shown only in the loose layout.
        if(UImgr.instance.isSpecialUser){
            GameHelper.SetActiveSafely(buyObjLoose,false);
            GameHelper.SetActiveSafely(buyObjStrict,true);
            GameHelper.SetActiveSafely(priceText,false);
        }else if(ShowBtUI.instance.isLooseUI){
            GameHelper.SetActiveSafely(buyObjLoose,true);
            GameHelper.SetActiveSafely(buyObjStrict,false);
            GameHelper.SetActiveSafely(priceText,true);
        }else{
            GameHelper.SetActiveSafely(buyObjLoose,false);
            GameHelper.SetActiveSafely(buyObjStrict,true);
            GameHelper.SetActiveSafely(priceText,false);
        }
    }
    //点击按钮是打开视图界面  不传参的时候默认是视图界面   传参的时候比如vip界面

    public static void SetOpenSelf(Callback_Void_Void cb)
    {
        if (instance == null)
        {
            // Created on first use at z -500, otherwise reshown. The panel and its SetExitSelf are
            // pushed to UImgr on every open.
            var tempObj = UImgr.SetOpenSelf(UImgr.instance.uipanels.pennyPanel);

            tempObj.transform.localPosition = new Vector3(tempObj.transform.localPosition.x, tempObj.transform.localPosition.y, -500f);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }

        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);

        instance.actionAfterBuyGift = cb;
    }


    //退出自己
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(gameObject, false);

    }

    //返回方法
    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();

    }

    //调用购买礼包接口
    public void SetBuyGift()
    {
        UImgr.instance.SetBuyThingPassSDK(508, 1, true, OnBuyGiftRusult);
    }

    void OnBuyGiftRusult(PayResult result, int param1, int payType)
    {
        // Any other result code leaves the panel open and the callback untouched.
        if (result.code == PayResultCode.计费成功)
        {
            SetDoSomethingAfterBuyGift();
        }
    }


    //购买礼包后 和 促使返回按钮的时候
    public void SetDoSomethingAfterBuyGift()
    {

        SetBackFunc();

        GainThingPanel.SetOpenSelf(2, 888,false);//给予钱物品界面

        if (actionAfterBuyGift != null)
        {
            actionAfterBuyGift();
            actionAfterBuyGift = null;
        }


    }
}
