/*
 * Help popup that opens or re-shows the single instance, registers SetExitSelf as the ESC action
 * and shows the given text; the back button runs that ESC action, which hides the popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HelpPanel : UIPanelBase
{
	public static HelpPanel instance;
	public Text helpText;

	private void Awake()
	{
		instance = this;
	}

	public static void SetOpenSelf(string helptext)
	{
		if (instance == null)
		{
			UImgr.SetOpenSelf(UImgr.instance.uipanels.helpPanel);
		}
		else
		{
			UImgr.SetShowPanel(instance.gameObject);
		}
		UImgr.instance.SetAddCurPanel(instance.gameObject);
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);
		instance.helpText.text = helptext;
	}

	public void SetExitSelf()
	{
		GameHelper.SetActiveSafely(gameObject, false);
	}

	public void SetBackFunc()
	{
		UImgr.instance.SetExecuteEscAction();
	}
}
