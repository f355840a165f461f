/*
 * Runs the shop screen: each of six buttons calls SetBuyThing with an index from 0 to 5, and the
 * index picks a fixed pair of item id and amount. Special users go through
 * UImgr.SetSpecialBuyThing first, with a callback that starts the SDK purchase. Everyone else goes
 * straight to SetBuyThingPassSDK. The pairs are 1/500, 1/1100, 1/2400, 1/4000, 2/25000 and
 * 2/60000. When the payment reports success, OnBuyResult opens GainThingPanel with the same pair.
 * The tapped index is kept in tempIndex between the tap and the asynchronous pay result, so that
 * field links the two ends of the flow.
 */
using UnityEngine;
using UnityEngine.UI;

//商店面板
public class ShopPanel : UIPanelBase
{

	/// <summary>
	/// Set in Awake. SetOpenSelf checks it to choose between creating the panel and re-showing the
	/// existing object.
	/// </summary>
	public static ShopPanel instance;
    /// <summary>
    /// Last index passed to SetBuyThing. OnBuyResult reads it when the pay callback arrives, so a
    /// second tap before that callback changes which reward is shown.
    /// </summary>
    private int tempIndex;

	private void Awake()
	{
		instance = this;
	}

    void OnEnable()
    {
        // Fires on every enable of the GameObject, so each time the shop is shown a screen ad is
        // requested.
        SDKManager.instance.OpenScreenAdvertisement(8);
    }

	//激活自己界面
	public static void SetOpenSelf()
	{
		// The registration below uses instance right after this branch, so it relies on Awake
		// having set instance when the panel object is created.
		if (instance == null) {
			var panelObj = UImgr.SetOpenSelf (UImgr.instance.uipanels.shopPanel);
			// Only on first creation is local z forced to -750, with x and y kept. Later shows
			// keep whatever z the object already has.
			panelObj.transform.localPosition = new Vector3 (panelObj.transform.localPosition.x, panelObj.transform.localPosition.y, -750);
		} else {
			UImgr.SetShowPanel (instance.gameObject);
		}
		UImgr.instance.SetAddCurPanel (instance.gameObject);
		// Pushes SetExitSelf as the escape action, so Esc or SetBackFunc hides this panel.
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);
	}

	//退出自己界面
	public void SetExitSelf()
	{
		GameHelper.SetActiveSafely(instance.gameObject, false);
	}
    //退出
    public void SetBackFunc()
    {
        // Runs UImgr's pending escape action. When the shop was the last panel opened, that action
        // is SetExitSelf.
        UImgr.instance.SetExecuteEscAction();
    }

    public void SetBuyThing(int index)
    {
        // Stored before the branch, so even an index outside 0–5 overwrites it, although the
        // switches then do nothing.
        tempIndex = index;
        // Example: index 4 for a special user calls SetSpecialBuyThing(2, 25000, ...). Its
        // callback, SetBuyAction_Fifth, then calls SetBuyThingPassSDK(2, 25000, false,
        // OnBuyResult).
        if (UImgr.instance.isSpecialUser)
        {
            switch (tempIndex)
            {
                case 0:
                    UImgr.instance.SetSpecialBuyThing(1, 500, SpecialBillintType.Shop,SetBuyAction_First);
                    break;
                case 1:
                    UImgr.instance.SetSpecialBuyThing(1, 1100, SpecialBillintType.Shop, SetBuyAction_Second);
                    break;
                case 2:
                    UImgr.instance.SetSpecialBuyThing(1, 2400, SpecialBillintType.Shop, SetBuyAction_Third);
                    break;
                case 3:
                    UImgr.instance.SetSpecialBuyThing(1, 4000, SpecialBillintType.Shop, SetBuyAction_Forth);
                    break;
                case 4:
                    UImgr.instance.SetSpecialBuyThing(2, 25000, SpecialBillintType.Shop, SetBuyAction_Fifth);
                    break;
                case 5:
                    UImgr.instance.SetSpecialBuyThing(2, 60000, SpecialBillintType.Shop, SetBuyAction_Sixth);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (tempIndex)
            {
                case 0:
                    UImgr.instance.SetBuyThingPassSDK(1, 500,false,OnBuyResult);
                    break;
                case 1:
                    UImgr.instance.SetBuyThingPassSDK(1, 1100, false, OnBuyResult);
                    break;
                case 2:
                    UImgr.instance.SetBuyThingPassSDK(1, 2400, false, OnBuyResult);
                    break;
                case 3:
                    UImgr.instance.SetBuyThingPassSDK(1, 4000, false, OnBuyResult);
                    break;
                case 4:
                    UImgr.instance.SetBuyThingPassSDK(2, 25000, false, OnBuyResult);
                    break;
                case 5:
                    UImgr.instance.SetBuyThingPassSDK(2, 60000, false, OnBuyResult);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Same index-to-purchase table as the non-special branch, but read from tempIndex instead of a
    /// parameter.
    /// </summary>
    private void SetBuyAction()
    {
        switch (tempIndex)
        {
            case 0:
                UImgr.instance.SetBuyThingPassSDK(1, 500, false, OnBuyResult);
                break;
            case 1:
                UImgr.instance.SetBuyThingPassSDK(1, 1100, false, OnBuyResult);
                break;
            case 2:
                UImgr.instance.SetBuyThingPassSDK(1, 2400, false, OnBuyResult);
                break;
            case 3:
                UImgr.instance.SetBuyThingPassSDK(1, 4000, false, OnBuyResult);
                break;
            case 4:
                UImgr.instance.SetBuyThingPassSDK(2, 25000, false, OnBuyResult);
                break;
            case 5:
                UImgr.instance.SetBuyThingPassSDK(2, 60000, false, OnBuyResult);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Parameterless wrappers that fit the special-purchase callback. Each has its pair fixed in
    /// code and ignores tempIndex.
    /// </summary>
    private void SetBuyAction_First()
    {
        UImgr.instance.SetBuyThingPassSDK(1, 500, false, OnBuyResult);
    }
    private void SetBuyAction_Second()
    {
        UImgr.instance.SetBuyThingPassSDK(1, 1100, false, OnBuyResult);
    }
    private void SetBuyAction_Third()
    {
        UImgr.instance.SetBuyThingPassSDK(1, 2400, false, OnBuyResult);
    }
    private void SetBuyAction_Forth()
    {
        UImgr.instance.SetBuyThingPassSDK(1, 4000, false, OnBuyResult);
    }
    private void SetBuyAction_Fifth()
    {
        UImgr.instance.SetBuyThingPassSDK(2, 25000, false, OnBuyResult);
    }
    private void SetBuyAction_Sixth()
    {
        UImgr.instance.SetBuyThingPassSDK(2, 60000, false, OnBuyResult);
    }

    /// <summary>
    /// Only opens the reward panel. It adds nothing to the inventory, and param1 and payType are
    /// not read.
    /// </summary>
    void OnBuyResult(PayResult result,int param1,int payType)
    {
        // Any result code other than the success code leaves the screen unchanged.
        if (result.code == PayResultCode.计费成功)
        {
            switch (tempIndex)
            {
                case 0:
                    GainThingPanel.SetOpenSelf(1, 500);
                    break;
                case 1:
                    GainThingPanel.SetOpenSelf(1, 1100);
                    break;
                case 2:
                    GainThingPanel.SetOpenSelf(1, 2400);
                    break;
                case 3:
                    GainThingPanel.SetOpenSelf(1, 4000);
                    break;
                case 4:
                    GainThingPanel.SetOpenSelf(2, 25000);
                    break;
                case 5:
                    GainThingPanel.SetOpenSelf(2, 60000);
                    break;
                default:
                    break;
            }
        }
    }
}
