/*
 * Startup notice screen. Each time it is enabled it shows zhongGao for three seconds, then swaps
 * to banHao and reveals the start button. Start closes the panel through the escape action. On a
 * first login it also opens the seven-day award panel once, provided an award is available and no
 * guide is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BanHaoPanel : UIPanelBase {

	public static BanHaoPanel instance;

	public GameObject zhongGao;
	public GameObject banHao;
	public GameObject btnStart;

	void Awake()
	{
		instance = this;
	}

	public static void SetOpenSelf()
	{
		if (instance == null)
		{
			UImgr.SetOpenSelf(UImgr.instance.uipanels.banHaoPanel);
		}
		else
		{
			UImgr.SetShowPanel(instance.gameObject);
		}
		UImgr.instance.SetAddCurPanel(instance.gameObject);
		UImgr.instance.SetAddEscAction(instance.SetExitSelf);
	}

    /// <summary>
    /// Running this in OnEnable restarts the whole sequence every time the panel is shown.
    /// </summary>
    void OnEnable()
    {
		GameHelper.SetActiveSafely(zhongGao, true);
		GameHelper.SetActiveSafely(banHao, false);
		GameHelper.SetActiveSafely(btnStart, false);
		StartCoroutine(SetDelayShowBanHao());
    }

	IEnumerator SetDelayShowBanHao()
	{
		yield return new WaitForSeconds(3);
		GameHelper.SetActiveSafely(zhongGao, false);
		GameHelper.SetActiveSafely(banHao, true);
		GameHelper.SetActiveSafely(btnStart, true);
	}

	public void SetExitSelf()
	{
		GameHelper.SetActiveSafely(gameObject, false);
	}

	public void SetStartFunc()
	{
		UImgr.instance.SetExecuteEscAction();
		if (UImgr.instance.isFirstLoginGame)
		{
            if (UImgr.instance.canGetAward && UImgr.instance.guideIndex == GuideIndex.None)
            {
                // The flag is cleared only here, so if the award or guide condition fails, the
                // next press of start checks again.
                UImgr.instance.isFirstLoginGame = false;
                SevenDaysAwardPanel.SetOpenSelf();
            }
		}
    }
}
