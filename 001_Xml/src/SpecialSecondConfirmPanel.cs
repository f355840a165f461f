/*
 * Shows a confirmation dialog before a purchase. SetOpenSelf stores a success callback and a
 * cancel callback, fills in the title, price and item texts, and places the item text according to
 * the price string's length. It then picks a title image from UImgr.tempBuyItemId and may show the
 * name of the thing being paid for. Both buttons first run the escape action that hides the
 * dialog, then fire and clear their own callback.
 */
using UnityEngine;
using UnityEngine.UI;

public  class SpecialSecondConfirmPanel : UIPanelBase {
	
	public  Text tipTitle; //提示标题
	public  Text priceText; //价格
	public  Text thingText; //商品
	/// <summary>
	/// Static, so they outlive a single open. Each SetOpenSelf overwrites both, and each is nulled
	/// after firing, so one open runs its callback at most once.
	/// </summary>
	private static Callback_Void_Void yesCallBack; //成功执行程序调用
	private static Callback_Void_Void loseCallBack; //失败执行程序调用
	public string[] dialogs; //对话内容库
	/// <summary>
	/// Needs three entries, chosen by price string length: 2 characters, 3 characters, or anything
	/// else.
	/// </summary>
	public Transform[] imgPosTrans; //传话方框位置
    public Text consumeText;
    /// <summary>
    /// Needs at least three entries, because SetShowTitleImg indexes 0, 1 and 2.
    /// </summary>
    public GameObject[] titleImgs;
	// Use this for initialization
	void Awake () 
	{
		instance = this;
	}
	
	public static SpecialSecondConfirmPanel instance = null;

	public static void SetOpenSelf(Callback_Void_Void succ,string tiptitle,string pricestr,string thingstr,Callback_Void_Void lose)
	{
		if (instance == null){
			UImgr.SetOpenSelf (UImgr.instance.uipanels.specialSecondConfirmPanel);
		} else{
			UImgr.SetShowPanel (instance.gameObject);
		}
		// Forced to the origin at z -1000 on every open, unlike panels that only set z on
		// creation.
		instance.transform.localPosition = new Vector3 (0,0,-1000);
		yesCallBack = succ;
		loseCallBack = lose;
		// The texts are filled on each open, after the callbacks are stored.
		instance.SetShowTipInfo (tiptitle, pricestr,thingstr);
		UImgr.instance.SetAddCurPanel (instance.gameObject);
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);
	}

    //退出自己界面
    void SetExitSelf()
    {
        GameHelper.SetActiveSafely(gameObject, false);
    }

	//退出
	public void SetBackFunc()
    {
		UImgr.instance.SetExecuteEscAction();
	}
	
	void SetShowTipInfo(string tiptitle,string pricestr,string thingstr)
	{
        SetShowTitleImg();
		tipTitle.text = tiptitle;
		int dialogindex = Random.Range (0, dialogs.Length - 1);
		priceText.text = pricestr;
		thingText.text = thingstr;
		// Example: "12" uses position 0, "600" uses position 1, and "1200" or "5" fall through to
		// position 2.
		if (pricestr.Length == 2) {
			thingText.transform.position = imgPosTrans [0].position;

		} else if (pricestr.Length == 3) {
			thingText.transform.position = imgPosTrans [1].position;
		} else {
			thingText.transform.position = imgPosTrans [2].position;
		}
        SetShowTargetInfo();
	}

    void SetShowTitleImg()
    {
        // Hides every title image first, so only one stays visible. tempBuyItemId 2 shows image 0,
        // 1 shows image 1, and any other value shows image 2.
        for (int i = 0; i < titleImgs.Length; i++)
        {
            GameHelper.SetActiveSafely(titleImgs[i], false);
        }
        if (UImgr.instance.tempBuyItemId == 2)
        {
            GameHelper.SetActiveSafely(titleImgs[0], true);
        }
        else if (UImgr.instance.tempBuyItemId == 1)
        {
            GameHelper.SetActiveSafely(titleImgs[1], true);
        }
        else
        {
            GameHelper.SetActiveSafely(titleImgs[2], true);
        }
    }

    void SetShowTargetInfo()
    {
        if (UImgr.instance.isShowConsumeTargetName)
        {
            // One-shot flag: it is cleared here, so the next open hides the consume text unless
            // the caller sets it again.
            UImgr.instance.isShowConsumeTargetName = false;
            GameHelper.SetActiveSafely(consumeText.gameObject, true);
            string tempType = string.Empty;
            if (UImgr.instance.consumeType == ConsumeType.Exchange)
            {
                tempType = "兑换";
            }
            else if (UImgr.instance.consumeType == ConsumeType.Upgrade)
            {
                tempType = "升级";
            }
            else if (UImgr.instance.consumeType == ConsumeType.OnKeyFullLevel)
            {
                tempType = "一键满级";
            }
            // The item name is appended to the action word for the consume type. For a type other
            // than the three checked, the text is the name alone.
            tempType += LItemManager.Instance.GetItem(UImgr.instance.consumeItemId).name;
            consumeText.text = tempType;
        }
        else
        {
            GameHelper.SetActiveSafely(consumeText.gameObject, false);
        }
    }
    //执行成功操作返回原先界面
    public void SetBtnDone()
    {
        // The dialog is hidden before the callback runs, so a callback that opens another panel
        // does so after this one's escape action is used up.
        SetBackFunc();
        if (yesCallBack != null)
        {
            yesCallBack();
            yesCallBack = null;
        }
    }
    //退出
    public void SetBtnExit()
    {
        // Cancel path, mirroring SetBtnDone with the cancel callback.
        SetBackFunc();
        if (loseCallBack != null)
        {
            loseCallBack();
			loseCallBack = null;
        }
    }
}
