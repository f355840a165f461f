/*
 * Drives the home/login panel. On each enable it plays the home-page sound, and after a one-second
 * delay it slides the start button in and turns on an effect; it may also queue one startup panel.
 * SetOpenSelf either creates the panel through UImgr or reshows the existing instance, then
 * registers it as the current panel. Pressing start records the current total power, hides this
 * panel, switches to main-city music and opens the role selection panel. The channel login buttons
 * subscribe to LJoymeng's login listener and hide themselves once it reports success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LoginPanelMgr : UIPanelBase {

	public static LoginPanelMgr instance;

	public GameObject btnStartGame;

	public GameObject sevenDayBtn;

	public GameObject btnMenu;

	public GameObject openPanelEffect;

	private Vector3 btnStartGameOriginPos;

	public Text userIdText;

	public GameObject btn360Login;
	public GameObject btnAnZhiLogin;

	void Awake()
	{
		instance = this;
		// Kept so the start button can be reset here before each slide-in. Without the reset, a
		// second enable would begin at the end position and show no motion.
		btnStartGameOriginPos = btnStartGame.transform.localPosition;
		userIdText.text = "用户编号:" + LJoymeng.Instance.UID;
	}

	void Start()
	{
		ShowGiftBox.instance.GetPackageParams ();
		ShowBtUI.instance.GetShowBtUIParam ();

		SetJudge360Channel ();
		SetJudgeAnZhiChannel ();
	}

	void OnEnable()
	{
		SDKManager.instance.OpenScreenAdvertisement (1);
		// Stopped by name first, so a re-enable during the one-second wait does not leave two
		// pending coroutines.
		StopCoroutine ("SetDelayShowBtnStartGame");
		StartCoroutine ("SetDelayShowBtnStartGame");
		MusicMgr.instance.audioSource [0].Stop();	//停止背景音乐

		// At most one startup panel is queued per enable, and the BanHao panel takes priority. The
		// seven-day panel shows only on first login with an award available and no guide running.
		// Each flag is cleared so its panel fires once.
		if ( UImgr.instance.beHasShowBanHao && UImgr.instance.isShowBanHao ) {
			UImgr.instance.beHasShowBanHao = false;
			StartCoroutine (SetDelayShowBanHaoPanel ());
		} else if ( UImgr.instance.isFirstLoginGame && UImgr.instance.canGetAward && UImgr.instance.guideIndex == GuideIndex.None) {
			UImgr.instance.isFirstLoginGame = false;
			StartCoroutine (SetDelayShowSevenDayPanel ());
		}

		if (!UImgr.instance.isDemo) {
			SetAdjustSevenDayBtn ();
		}
		MusicMgr.instance.audioSource [1].Stop();		//停止战斗中的声音
		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI [(int)MusicClipUI.SoundHomePage], MusicType.Sound,false);	//播放游戏中的声音
		GameHelper.SetActiveSafely (AllRoleMgr.instance.gameObject, false);
		GameHelper.SetActiveSafely (openPanelEffect, false);
		StopCoroutine ("SetDelayShowEffect");
		StartCoroutine ("SetDelayShowEffect");

		// Found by name once and cached on UImgr, then deactivated; later enables skip this
		// because the cache is set.
		if (UImgr.instance.sceneManager == null) {
			UImgr.instance.sceneManager = GameObject.Find("Managers");
			GameHelper.SetActiveSafely (UImgr.instance.sceneManager, false);
		}
	}

	public static void SetOpenSelf()
	{
		if (instance == null) {
			UImgr.SetOpenSelf (UImgr.instance.uipanels.loginPanel);
		} else {
			UImgr.SetShowPanel (instance.gameObject);
		}

		// instance must be non-null here, so on the first open this depends on Awake having run
		// during UImgr.SetOpenSelf.
		UImgr.instance.SetAddCurPanel (instance.gameObject);
		UImgr.SetOpenOtherThings (instance);
	}

	private IEnumerator SetDelayShowBtnStartGame()
	{
		yield return new WaitForSeconds (1f);
		GameHelper.SetActiveSafely (btnStartGame, true);
		btnStartGame.transform.localPosition = btnStartGameOriginPos;
		// Slides the button 400 units left over 0.3 s, always starting from the stored origin.
		btnStartGame.transform.DOLocalMoveX (btnStartGameOriginPos.x - 400,0.3f);
	}

	public void SetToSelectRolePanel()
	{
		ShowBtUI.instance.SetIsSpecialUser ();
		UImgr.instance.SetSendPageLog (true, ConstString.homePage,ConstString.selectRolePanel);
		//统计学

		GameHelper.SetActiveSafely (btnStartGame, false);

		UImgr.instance.oldTotalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.None);

		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI [(int)MusicClipUI.SoundStartGame], MusicType.Sound,false);

		SetExitSelf ();

		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI [(int)MusicClipUI.BGMMainCity], MusicType.BGM,false);

		SelectRolePanelMgr.SetOpenSelf ();
	}

	public void SetExitSelf()
	{
		GameHelper.SetActiveSafely (instance.gameObject, false);
	}

	public void SetExitGame()
	{
		LSDKManager.Instance.sdkInstance.ExitGame ();
	}

	public void SetToSevenDayAwardPanel()
	{
		SevenDaysAwardPanel.SetOpenSelf ();
	}

	public void SetAdjustSevenDayBtn()
	{
		int index = LPlayerUtils.GetInt ("dayIndex", 0);
		// dayIndex defaults to 0 when absent. Once it passes 6 the button is hidden: for example,
		// 7 hides it and 6 still shows it.
		if (index > 6) {
			GameHelper.SetActiveSafely (sevenDayBtn, false);
		} else {
			GameHelper.SetActiveSafely (sevenDayBtn, true);
		}
	}

	private IEnumerator SetDelayShowEffect()
	{
		yield return new WaitForSeconds (1f);
		GameHelper.SetActiveSafely (openPanelEffect, true);
	}

	private IEnumerator SetDelayShowBanHaoPanel()
	{
		yield return new WaitForSeconds (1f);
		BanHaoPanel.SetOpenSelf ();
	}

	private IEnumerator SetDelayShowSevenDayPanel()
	{
		yield return new WaitForSeconds (1f);
		SevenDaysAwardPanel.SetOpenSelf ();
	}

	private void SetJudge360Channel()
	{
	}

	public void Set360LoginFunc()
	{
		// The button is hidden in the success handler rather than here, because the result arrives
		// through LJoymeng's login listener.
		LJoymeng.OnChannelLoginListener += Set360LoginSuccess;
		LSDKManager.Instance.sdkInstance.Login();
	}

	private void Set360LoginSuccess(bool issuccess)
	{
		if (issuccess) {
			GameHelper.SetActiveSafely (btn360Login, false);
		} else {
			
		}
	}


	private void SetJudgeAnZhiChannel()
	{
	}

	public void SetAnZhiLoginFunc()
	{
		// Works the same way as the other channel login, but hides btnAnZhiLogin on success.
		LJoymeng.OnChannelLoginListener += SetAnZhiLoginSuccess;
		LSDKManager.Instance.sdkInstance.Login();
	}

	private void SetAnZhiLoginSuccess(bool issuccess)
	{
		if (issuccess) {
			GameHelper.SetActiveSafely (btnAnZhiLogin, false);
		} else {

		}
	}
}
