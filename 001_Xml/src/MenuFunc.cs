/*
 * Controls a collapsible settings menu whose child buttons fan out along the x axis and shrink
 * back, plus a background-music toggle whose icon mirrors MusicMgr. btnMenuIsClose holds the
 * open/closed state. Opening scales the children to full size before tweening them out; closing
 * tweens them home and only then scales them to zero. OnEnable snaps the menu shut without
 * animation. The other handlers forward to the payment SDK, LJoymeng or other panels.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuFunc : MonoBehaviour {

	public GameObject moreGameObj;

	private Image setImg;

	public Image audioImg;

	public bool btnMenuIsClose = true;

	private float moveOffsetX = 65;

	void Start()
	{
		setImg = GetComponent<Image> ();

		if (LPayment.Instance.paySDK.HaveMoreGame()) {
			GameHelper.SetActiveSafely (moreGameObj, true);
		} else {
			GameHelper.SetActiveSafely (moreGameObj, false);
		}


		if (!MusicMgr.instance.isBGMOpen) {
			GameHelper.SetSprite (audioImg, "closeaudio");
		} else {
			GameHelper.SetSprite (audioImg, "openaudio");
		}
	}

	void OnEnable()
	{
		ResetMenu ();
	}

	public void SetBtnMenuFunc()
	{
		if (btnMenuIsClose) {
			btnMenuIsClose = false;
			GameHelper.SetSprite (setImg, "openset");
			for (int i = 0; i < transform.childCount; i++) {
				Transform child = transform.GetChild (i);
				child.localScale = Vector3.one;
				// Child i moves to (i + 1) × 65: the first child goes to 65 and the third to 195.
				child.DOLocalMoveX ((i + 1) * moveOffsetX, 0.3f);
			}
		} else {
			btnMenuIsClose = true;
			GameHelper.SetSprite (setImg, "closeset");
			for (int i = 0; i < transform.childCount; i++) {
				Transform tran = transform.GetChild (i);
				// tran is declared inside the loop, so each completion hides its own child. Hiding
				// waits for the move so the buttons visibly slide back first.
				tran.DOLocalMoveX (0f, 0.3f).OnComplete (() => {
					tran.localScale = Vector3.zero;
				});
			}
		}
	}

	private void ResetMenu()
	{
		// Closes instantly with no tween, and only if the menu was left open. The audio icon is
		// refreshed either way so it matches MusicMgr after any change made while disabled.
		if (!btnMenuIsClose) {
			btnMenuIsClose = true;
			GameHelper.SetSprite (setImg, "closeset");
			for (int i = 0; i < transform.childCount; i++) {
				Transform child = transform.GetChild (i);
				child.localPosition = new Vector3 (0f, child.localPosition.y , child.localPosition.z);
				child.localScale = Vector3.zero;
			}
		}

		if (MusicMgr.instance.isBGMOpen) {
			GameHelper.SetSprite (audioImg, "openaudio");
		} else {
			GameHelper.SetSprite (audioImg, "closeaudio");
		}
	}


	public void SetAudioFunc()
	{
		if (MusicMgr.instance.isBGMOpen) {
			GameHelper.SetSprite (audioImg, "closeaudio");
			MusicMgr.instance.SetSwitch (MusicType.BGM, false);
		} else {
			GameHelper.SetSprite (audioImg, "openaudio");
			MusicMgr.instance.SetSwitch (MusicType.BGM, true);
		}
	}

	public void SetHelp()
	{
		string newhelpText = LPayment.Instance.paySDK.GetHelp();
		HelpPanel.SetOpenSelf (newhelpText);
	}

	public void SetMoreGame()
	{
		LPayment.Instance.paySDK.StartMoreGame ();
	}

	public void SetAbout()
	{
		string newAboutText = LPayment.Instance.paySDK.GetAbout();
		AboutPanel.SetOpenSelf (newAboutText);
	}

	public void SetCDK()
	{
		CDKPanel.SetOpenSelf ();
	}

	public void SetActivity()
	{
		// A false return means the page was not shown, so a red message appears in the middle
		// instead.
		if (!LJoymeng.Instance.ShowActivityPage (true)) {
			MessageController.SetShowMessage("活动暂未开放",Color.red,"middle");
		}
	}

	public void SetMailbox()
	{
		LJoymeng.Instance.ShowMailDialog ("normal");
	}
}
