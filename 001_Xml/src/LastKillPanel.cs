/*
 * Kill-count banner that slides in by leftMoveValue when enabled, shows the count as up to three
 * digit images, and slides back out and deactivates after lastTime seconds without a new kill.
 * SetShowSkillNum is called for each kill; it restarts the timer, raises the count and pulses the
 * digits.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LastKillPanel : MonoBehaviour
{
	public float moveTime = 0.5f;
	public float endScaleValue = 3;
	public float doScaleTime = 0.5f;
	public float leftMoveValue = 250;
	public float endFadeValue = 0.5f;

	public float lastTime = 10;

	public bool resetKillPanel;

	private Vector3 originPos;

	public int skillNum;
	/// <summary>
	/// Index 0 is hundreds, 1 is tens and 2 is ones, so at least three entries are needed.
	/// </summary>
	public Image[] skillNumImgs;

	private float lastTimer;

	private void Awake()
	{
		originPos = transform.localPosition;
	}

	private void OnEnable()
    {
		lastTimer = 0;
		resetKillPanel = false;
		skillNum = 0;
		transform.localPosition = originPos;
        transform.DOLocalMoveX(originPos.x - leftMoveValue, moveTime).SetEase(Ease.OutBack);
	}

	private void Update()
	{
		// This uses scaled time, so the countdown stops while Time.timeScale is 0.
		lastTimer += Time.deltaTime;
		if (lastTimer >= lastTime)
		{
			SetDisappearKillPanel();
		}
	}

	private void SetInitAction()
	{
		skillNum = 0;
        transform.DOLocalMoveX(originPos.x - leftMoveValue, moveTime).SetEase(Ease.OutBack);
	}

	public void SetShowSkillNum()
	{
		lastTimer = 0;
		// A kill that arrives while the exit slide is playing cancels it and slides the banner
		// back in, with the count restarted.
		if (resetKillPanel)
		{
			transform.DOKill();
			resetKillPanel = false;
			SetInitAction();
		}
		for (var i = 0; i < skillNumImgs.Length; i++) 
        {
			skillNumImgs[i].transform.DOKill();
		}
		++skillNum;
		// Capped at 999 because there are only three digits.
		if (skillNum > 999)
		{
			skillNum = 999;
		}
		SetJudgeSkillNum();
        skillNumImgs[2].transform.DOScale(endScaleValue, doScaleTime).SetEase(Ease.OutBack).OnComplete(delegate() 
		{
            skillNumImgs[2].transform.DOScale(1, doScaleTime).SetEase(Ease.OutBack);
		});
		for (var i = 0; i < skillNumImgs.Length; i++)
		{
			Image img = skillNumImgs[i];
			if(img.gameObject.activeSelf)
			{
                img.DOFade(endFadeValue, doScaleTime).OnComplete(delegate ()
                {
                    img.DOFade(1, doScaleTime);
				});
			}
		}
	}

	private void SetJudgeSkillNum()
	{
		FightUIPanelMgr.instance.SetShowStateImg(skillNum);
		// Example: 107 shows 1, 0 and 7, because the tens digit is shown whenever hundreds are; 7
		// shows only the ones digit.
		int hundreds = skillNum / 100;
		if(hundreds == 0){
			GameHelper.SetActiveSafely(skillNumImgs[0].gameObject, false);
		}else{
			GameHelper.SetActiveSafely(skillNumImgs[0].gameObject, true);
			GameHelper.SetSprite(skillNumImgs[0], "00" + hundreds);
		}
		int tens = (skillNum % 100) / 10;
		if(tens == 0 && hundreds == 0){
			GameHelper.SetActiveSafely(skillNumImgs[1].gameObject, false);
		}else{
			GameHelper.SetActiveSafely(skillNumImgs[1].gameObject, true);
			GameHelper.SetSprite(skillNumImgs[1], "00" + tens);
		}
		int ones = (skillNum % 100) % 10;
		GameHelper.SetActiveSafely(skillNumImgs[2].gameObject, true);
		GameHelper.SetSprite(skillNumImgs[2], "00" + ones);
	}

	public void SetDisappearKillPanel()
	{
		resetKillPanel = true;
		transform.DOLocalMoveX(originPos.x, moveTime).OnComplete(delegate ()
		{
			GameHelper.SetActiveSafely(gameObject, false);
		});
	}
}
