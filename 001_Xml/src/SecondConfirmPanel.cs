/*
 * Runs a yes/no confirmation dialog. A BundleInfo carries the tip text and an Action<bool> stored
 * under the "CallBack" key. SetOpenSelf shows the panel in front, registers it with UImgr's panel
 * and Esc stacks, and loads the bundle. Confirm or cancel first runs the Esc action, which closes
 * the panel. The callback is then invoked once with the choice and cleared. For special users,
 * confirm first goes through the special billing flow, using the temp buy item and count already
 * set on UImgr.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BundleInfo
    {
        public string tipInfo;
        public Dictionary<string , object> param = new Dictionary<string,object>(); 

        public void SetAddParam<T>(T value)
        {
            // Only the first value added under "CallBack" is kept; later calls on the same bundle
            // are ignored.
            if (!param.ContainsKey("CallBack"))
            {
                param.Add("CallBack" , value);
            }
        }
    }

public class SecondConfirmPanel : UIPanelBase
{
    public static SecondConfirmPanel instance;
    public Text tipText;

    Action<bool> successAction;
    public Dictionary<string , object> param = new Dictionary<string , object>();

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf(BundleInfo bundle)
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.secondConfirmPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        // The panel is moved to z = -500 on every open, not only when it is first created.
        instance.transform.localPosition = new Vector3(0 , 0 , -500);
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        SetInfo(bundle);
    }

    public static void SetInfo(BundleInfo bundle)
    {
        if (bundle == null)
        {
            return;
        }
        instance.tipText.text = bundle.tipInfo;
        // The bundle must already hold an Action<bool> under "CallBack". A missing key or a value
        // of another type throws here.
        instance.successAction = (Action<bool>)bundle.param["CallBack"];
    }


    public void SetConfirm()
    {
        if (UImgr.instance.isSpecialUser)
        {
            UImgr.instance.SetSpecialBuyThing(UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop,SetConfirmAction);
        }
        else
        {
            SetConfirmAction();
        }
    }
    void SetConfirmAction()
    {
        UImgr.instance.SetOpenBackImgForSDK();
        SetExcuteCallBack(true);
    }
    public void SetCancel()
    {
        SetExcuteCallBack(false);
    }

    void SetExcuteCallBack(bool isconfirm)
    {   
        // The Esc action registered by SetOpenSelf closes the panel before the callback runs, so a
        // callback that opens another dialog is not hidden by this one.
        SetBackFunc();
        if (successAction != null)
        {
            successAction(isconfirm);
            // Clearing the callback means a second tap, or a later Esc, cannot fire it again.
            successAction = null;
        }
        // Runs on cancel too, even though only the confirm path opened the SDK backdrop.
        UImgr.instance.SetCloseBackImgForSDK();
    }

    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(this.gameObject);
    }

    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();
    }
}
