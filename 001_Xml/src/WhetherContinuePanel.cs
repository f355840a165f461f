/*
 * Yes/no confirmation dialog: SetOpenSelf shows the given text and stores the two callbacks in
 * static fields, and each button first closes the dialog, then invokes its own callback once and
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Whether continue panel.
/// 是否继续Panel
/// </summary>	
public class WhetherContinuePanel : UIPanelBase
{
	public static WhetherContinuePanel instance = null;

	public Text tipText;

	private void Awake()
	{
		instance = this;
	}
    
    public static void SetOpenSelf(Callback_Void_Void succ,Callback_Void_Void lose,string str)
	{
	    if (instance == null)
	    {
	        UImgr.SetOpenSelf(UImgr.instance.uipanels.whetherContinuePanel);
	    }
	    else
	    {
	        UImgr.SetShowPanel(instance.gameObject);
	    }
	    instance.transform.localPosition = new Vector3(0, 0, -500);
	    instance.SetTip(str);
	    yesCallBack = succ;
	    // Stored statically, so opening the dialog again replaces any callbacks still pending.
	    noCallBack = lose;
	    UImgr.instance.SetAddCurPanel(instance.gameObject);
		//设置当前ESC
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);
	}
    
    private static  Callback_Void_Void yesCallBack;
    private static Callback_Void_Void noCallBack;
    
    public void SetBtnYes()
    {
	    SetBackFunc();
	    yesCallBack?.Invoke();
	    // Only yesCallBack is cleared here; noCallBack stays until the next SetOpenSelf overwrites
	    // it.
	    yesCallBack = null;
    }

    public void SetBtnNo()
    {
	    SetBackFunc();
	    noCallBack?.Invoke();
	    noCallBack = null;
    }

    public void SetTip(string str)
    {
	    tipText.text = str;
    }

	private void SetExitSelf()
	{
		GameHelper.SetActiveSafely(this.gameObject, false);
	}
	public void SetBackFunc()
	{
	    // During a fight the dialog just hides itself; elsewhere it runs UImgr's current ESC
	    // action.
	    if (UImgr.isInFighting)
	    {
		    SetExitSelf();
        }
	    else
	    {
		    UImgr.instance.SetExecuteEscAction();
        }
	}
}
