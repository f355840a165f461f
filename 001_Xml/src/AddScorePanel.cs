/*
 * Floating score pop-up. It is placed at a world position and reset to opaque. Over lastTime it
 * drifts up 50 local units while the image and text fade, and it deactivates itself when the text
 * fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class AddScorePanel : MonoBehaviour {

	public Image scoreImg;

	public Text addScoreText;

	public float lastTime = 0.5f;
	void SetInit()
	{
		scoreImg.color = new Color(1, 1, 1, 1);
		addScoreText.color = new Color(1, 1, 1, 1);
	}
	
	public void SetAddScore(int score, Vector3 pos)
	{
		transform.position = pos;
		addScoreText.text = score.ToString();

		ShowScorePanel();
	}
	
	
	void ShowScorePanel()
	{
		// Alpha must be reset because a previous run left both at zero.
		SetInit()
			;
		var movePos = transform.localPosition.y;
		transform.DOLocalMoveY(movePos + 50, lastTime);
		scoreImg.DOFade(0, lastTime);
		addScoreText.DOFade(0, lastTime)
			.OnComplete(() => { GameHelper.SetActiveSafely(gameObject, false); });
	}
}
