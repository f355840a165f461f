/*
 * Shows a tip dialog with one confirm callback. Each open replaces the stored callback and
 * registers the panel and its SetExitSelf as the Esc action with UImgr. Confirm hides TipPanel as
 * well as this panel, then runs the callback once. Back runs the Esc action, which closes the
 * panel without calling the callback.
 */
using UnityEngine;

public class SecondTipPanel : UIPanelBase
{
    public static SecondTipPanel instance;

    Callback_Void_Void cb;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf(Callback_Void_Void succ)
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.secondTipPanel);
            // The z offset is applied only when the panel is first created; showing an existing
            // instance keeps its current position.
            instance.transform.localPosition = new Vector3(0 , 0 , -500);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        instance.cb = succ;
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        UImgr.SetOpenOtherThings(instance);
    }

    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(this.gameObject);
    }

    public void SetBackFunc()
    {
        // When UImgr's shared button check returns false, the tap is ignored.
        if (!UImgr.instance.SetBtnPublicFunc())
        {
            return;
        }
        UImgr.instance.SetExecuteEscAction();
    }

    public void SetConfirmFunc()
    {
        if (!UImgr.instance.SetBtnPublicFunc())
        {
            return;
        }
        // TipPanel.instance has to exist here, because its gameObject is read without a null
        // check.
        GameHelper.SetActiveSafely(TipPanel.instance.gameObject , false);
        // Closes directly, not through the Esc stack that SetBackFunc uses.
        SetExitSelf();
        if (cb != null)
        {
            cb();
            cb = null;
        }
    }
}
