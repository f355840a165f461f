/*
 * Singleton about box that opens through UImgr, registers itself as the current panel with its
 * close on the escape stack, then sets its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutPanel : UIPanelBase {

	public static AboutPanel instance;
	public Text aboutText;
	void Awake()
	{
		instance = this;
	}

	public static void SetOpenSelf(string abouttext)
	{
		if (instance == null)
		{
			// The panel's Awake must set instance during this call, because instance is used right
			// after.
			UImgr.SetOpenSelf(UImgr.instance.uipanels.aboutPanel);
		}
		else
		{
			UImgr.SetShowPanel(instance.gameObject);
		}
		UImgr.instance.SetAddCurPanel(instance.gameObject);
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);

		instance.aboutText.text = abouttext;
	}

	public void SetExitSelf()
	{
		GameHelper.SetActiveSafely(gameObject, false);
	}

	public void SetBackFunc()
	{
		// Back goes through UImgr's escape action rather than hiding the panel directly.
		UImgr.instance.SetExecuteEscAction();
	}

}
