/*
 * Shows a loading screen with a random tip and picture, filling a progress bar and percentage text
 * while the next scene loads. SetOpenSelf stores the target scene in a static field and then opens
 * or reshows the panel. OnEnable picks one of two coroutines by the static isTrueLoading flag. In
 * the real path, SetLoadScene holds scene activation until the bar reaches 100; SetToNextScene
 * then destroys the panel, runs the one-shot static loadingCallBack and resets Time.timeScale to
 * 1. In the buffered path, the bar fills over bufferTime seconds, then the panel is destroyed,
 * isTrueLoading goes back to true and the login panel opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingPanelMgr : UIPanelBase {

	public static LoadingPanelMgr instance;

	private static string nextSceneName;

	public static Callback_Void_Void loadingCallBack;

	public Text schduleText;

	public RectTransform schduleImage;

	private float originSchduleWidth;

	public float bufferTime = 2f;

	public int loadSpeed = 5;

	public Text loadingTip;

	public Image loadingImg;

	public string[] tips;

	public string[] imgNames;


	public static bool isTrueLoading = true;

	void Awake()
	{
		instance = this;
		// Full bar width, captured once; progress is drawn by setting sizeDelta.x to a fraction of
		// it.
		originSchduleWidth = schduleImage.rect.width;
	}

	void OnEnable()
	{
		// The same random index picks both the tip and, when any picture names are set, the
		// picture, so tips and imgNames are paired by position.
		int tipIndex = Random.Range (0,tips.Length);
		loadingTip.text = tips[tipIndex];

		if (imgNames.Length > 0) {
			GameHelper.SetSprite(loadingImg,imgNames[tipIndex]);
		}

		if (isTrueLoading) {
			StartCoroutine (SetToNextScene ());
		} else {
			StartCoroutine (SetLoadBuffer ());
		}
	}

	public static void SetOpenSelf(string scenename)
	{
		nextSceneName = scenename;

		// Reshowing the existing panel runs OnEnable again, and that is what starts the loading
		// coroutine.
		if (instance == null) {
			UImgr.SetOpenSelf (UImgr.instance.uipanels.loadingPanel);
		} else {
			UImgr.SetShowPanel (instance.gameObject);
		}
	}

	public void SetExitSelf()
	{
		GameObject.Destroy(instance.gameObject);
	}

	public IEnumerator SetToNextScene()
	{
		yield return StartCoroutine (SetLoadScene(nextSceneName));
		// WaitForSeconds uses scaled time, so with timeScale at 0 the one-second pause would never
		// end; it is skipped in that case.
		if ( Time.timeScale != 0) {
			yield return new WaitForSeconds(1f);
		}
		SetExitSelf();
		// Cleared after running so the callback fires once per load and a later load does not
		// repeat it.
		if (loadingCallBack != null) {
			loadingCallBack();
			loadingCallBack = null;
		}
		if (Time.timeScale != 1) {
			Time.timeScale = 1f;
		}
	}

	public IEnumerator SetLoadScene(string scenename)
	{		
		int displayprogress = 0;

		float percent = 0f;

		AsyncOperation asyncoperation = Application.LoadLevelAsync(scenename);

		// Activation is held back so the bar can finish animating; Unity stops reporting progress
		// at 0.9 until activation is allowed.
		asyncoperation.allowSceneActivation = false;

		int tempprogress = 0;

		while (asyncoperation.progress < 0.9f) {
			tempprogress = (int)(asyncoperation.progress * 100);
			// The display climbs by loadSpeed per frame to catch up with real progress. For
			// example, real 0.37 gives a target of 37, and with speed 5 the text steps 5, 10 … 35,
			// 40.
			while (displayprogress < tempprogress) {
				displayprogress += loadSpeed;
				schduleText.text = "加载中 " + displayprogress.ToString() + "%";
				percent = displayprogress/ 100f;
				schduleImage.sizeDelta = new Vector2(percent * originSchduleWidth, schduleImage.rect.height);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}

		tempprogress = 100;
		while (displayprogress < tempprogress) {
			displayprogress += loadSpeed;
			schduleText.text = "加载中 " + displayprogress.ToString() + "%";
			percent = displayprogress/ 100f;
			schduleImage.sizeDelta = new Vector2(percent * originSchduleWidth, schduleImage.rect.height);
			yield return new WaitForEndOfFrame();
		}

		asyncoperation.allowSceneActivation = true;

		yield return asyncoperation;
	}

	public IEnumerator SetLoadBuffer()
	{
		Application.LoadLevelAsync (nextSceneName);
		int displayprogress = 0;

		float buffertimer = 0;

		float percent = 0f;

		while (buffertimer < bufferTime) {
			buffertimer += Time.deltaTime;
			// For example, with bufferTime 2 and 1.5 s elapsed, this gives 75%.
			displayprogress = (int)((buffertimer * 100) / bufferTime);

			if (displayprogress > 100) {
				displayprogress = 100;
			}

			schduleText.text = "加载中 " + displayprogress.ToString() + "%";
			percent = displayprogress/ 100f;
			schduleImage.sizeDelta = new Vector2(percent * originSchduleWidth, schduleImage.rect.height);
			yield return new WaitForEndOfFrame();
		}
		SetExitSelf();

		// Reset so the next open performs a real load unless a caller sets the flag to false
		// again.
		isTrueLoading = true;

		LoginPanelMgr.SetOpenSelf();
	}

}
