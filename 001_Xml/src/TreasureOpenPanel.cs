/*
 * Runs the end-of-level treasure chest screen. The chest quality comes from the level's star
 * count, or in endless mode from achievement data. The chosen model drops in with a bounce, and
 * the open button then plays effects and grants one to three randomised awards. In endless mode
 * with completed achievements, the panel first lists them and scrolls them up one at a time under
 * a raised time scale. A second coroutine meanwhile fills a progress bar that pulses three flag
 * images and stops when the scroll coroutine clears iscreasing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TreasureOpenPanel : UIPanelBase
{
	public static TreasureOpenPanel instance;
	public GameObject schdulePanel;
	public GameObject btnOpenTreasure;
	public GameObject btnBackToMainCity;
	public GameObject[] treasureModels;
	public RectTransform schduleImgTran;
	private float schduleOriginWidth;
	public Transform[] treasureFlagImgs;
	public GameObject[] openTreasureEffects;
	public GameObject achievementPanel;
	public Transform achievementParent;
	public GameObject achievementElement;
	public GameObject[] treasureEffects;
	public GameObject achievementShowEffect;
	public float schduleIncreaseTime = 2f;
	/// <summary>
	/// Records which flag the progress bar pulses next, so each flag pulses once, in order.
	/// </summary>
	private NextTreasureFlag nextTreasureFlag = NextTreasureFlag.None;
	public float showAchievementTimeScale = 2f;
	public float achievementMoveTime = 0.3f;
	public float achievementDelayTime = 0.1f;
	/// <summary>
	/// Shared between the two coroutines: the scroll loop clears it after the last achievement to
	/// end the bar-filling loop.
	/// </summary>
	private bool iscreasing = true;

	private enum NextTreasureFlag
	{
		SilverFlag,
		GoldFlag,
		None
	}

	private enum TreasureQuality
	{
		Copper,
		Silver,
		Gold
	}

	/// <summary>
	/// Static so the static SetTreasureQuality can set it without an instance; the value doubles as
	/// the index into the model and effect arrays.
	/// </summary>
	private static TreasureQuality treasureQuality = TreasureQuality.Silver;

	private void Awake()
	{
		instance = this;
		GameHelper.SetActiveSafely(btnBackToMainCity, false);
	}

	private void Start()
	{
		if (UImgr.instance.currentLevelType != LevelType.Endless)
		{
			// Stars map to quality by subtracting one, e.g. 3 stars gives 2 (Gold) and 1 star
			// gives 0 (Copper).
			treasureQuality = (TreasureQuality)(LevelStarDataMgr.thisLevelStarNum - 1);
			SetShowTreasureModel();
		}
		else
		{
			SetTreasureQuality(AchievementDataMgr.instance.GetTreasureQuality());
			if (AchievementDataMgr.instance.GetCompleteAchievement().Count != 0)
			{
				SetInit();
				SetShowCompleteAchievement();
				StartCoroutine(SetDelayMoveAchievementPanel());
			}
			else
			{
				SetShowTreasureModel();
			}
		}
	}

	private void SetInit()
	{
		GameHelper.SetActiveSafely(btnOpenTreasure, false);
		GameHelper.SetActiveSafely(schdulePanel, true);
		GameHelper.SetActiveSafely(achievementPanel, true);
		nextTreasureFlag = NextTreasureFlag.SilverFlag;
		// The bar grows vertically, so its full height is stored as the fill target before the bar
		// is collapsed to zero height.
		schduleOriginWidth = schduleImgTran.rect.height;
		schduleImgTran.sizeDelta = new Vector2(schduleImgTran.rect.width, 0f);
	}

	/// <summary>
	/// Creates the panel through UImgr when no instance exists yet, otherwise reshows the existing
	/// one.
	/// </summary>
	public static void SetOpenSelf()
	{
		if (instance == null)
		{
			UImgr.SetOpenSelf(UImgr.instance.uipanels.treasureOpenPanel);
		}
		else
		{
			UImgr.SetShowPanel(instance.gameObject);
		}
	}

	private void SetExitSelf()
	{
		GameHelper.SetActiveSafely(gameObject, false);
	}

	public static void SetTreasureQuality(int quality)
	{
		treasureQuality = (TreasureQuality)quality;
	}

	public void SetShowCompleteAchievement()
	{
		for (int i = 0; i < AchievementDataMgr.instance.GetCompleteAchievement().Count; i++)
		{
			GameObject achievementItem = UIObjectPool.instance.GetObjectByName(achievementElement, achievementParent, true, true, Vector3.zero, true);
			achievementItem.transform.localScale = Vector3.one;
			achievementItem.GetComponentInChildren<Text>().text = AchievementDataMgr.instance.GetCompleteAchievement()[i].description[0] + AchievementDataMgr.instance.GetCompleteAchievement()[i].count + AchievementDataMgr.instance.GetCompleteAchievement()[i].description[1];
		}
	}

	private IEnumerator SetDelayMoveAchievementPanel()
	{
		// Raised time scale shortens scaled waits and tweens, e.g. at 2 the 0.8 s wait takes 0.4
		// real seconds.
		Time.timeScale = showAchievementTimeScale;
		GameHelper.SetActiveSafely(achievementShowEffect, true);
		float movedistance = 120f;
		int i = 0;
		while (i < achievementParent.childCount)
		{
			yield return new WaitForSeconds(0.8f);
			MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundAchieveAchievement], MusicType.Sound, false);
			// Lifts the list by one entry's spacing so the next achievement comes into view.
			achievementParent.DOLocalMoveY(achievementParent.transform.localPosition.y + movedistance, achievementMoveTime);
			yield return new WaitForSeconds(achievementMoveTime + achievementDelayTime);
			// The bar starts filling after the first scroll and then runs alongside this loop.
			if (i == 0)
			{
				StartCoroutine(SetAppropriateTreasure());
			}
			i++;
			if (i < achievementParent.childCount)
			{
				iscreasing = true;
				// Turning the effect off and back on restarts it for the next achievement.
				GameHelper.SetActiveSafely(achievementShowEffect, false);
				GameHelper.SetActiveSafely(achievementShowEffect, true);
			}
			else
			{
				iscreasing = false;
				Time.timeScale = 1f;
			}
		}
	}

	private IEnumerator SetAppropriateTreasure()
	{
		float schdulewidth = 0f;
		// Each achievement fills a tenth of the bar, e.g. 5 achievements on a 400-high bar give a
		// target of 200, which reaches the silver flag at half.
		float schduleincreasewidth = (float)AchievementDataMgr.instance.GetCompleteAchievement().Count / 10f * schduleOriginWidth;
		// Matches the scroll loop's time per achievement, e.g. 5 × (0.8 + 0.3 + 0.1) = 6 s, so the
		// bar keeps pace with the list.
		schduleIncreaseTime = (achievementMoveTime + achievementDelayTime + 0.8f) * (float)AchievementDataMgr.instance.GetCompleteAchievement().Count;
		SetDoScaleTreasureFlag(treasureFlagImgs[0]);
		while (schdulewidth < schduleincreasewidth && iscreasing)
		{
			// The per-frame step is scaled by deltaTime, so the target is reached after about
			// schduleIncreaseTime seconds.
			schdulewidth += schduleincreasewidth / schduleIncreaseTime * Time.deltaTime;
			// Clamps at full height, since more than ten achievements would overshoot.
			if (schdulewidth >= schduleOriginWidth)
			{
				schdulewidth = schduleOriginWidth;
			}
			schduleImgTran.sizeDelta = new Vector2(schduleImgTran.rect.width, schdulewidth);
			// The else-if pulses at most one flag per frame; gold also needs the full height.
			if (schdulewidth >= schduleOriginWidth / 2f && nextTreasureFlag == NextTreasureFlag.SilverFlag)
			{
				nextTreasureFlag = NextTreasureFlag.GoldFlag;
				SetDoScaleTreasureFlag(treasureFlagImgs[1]);
			}
			else if (schdulewidth >= schduleOriginWidth && nextTreasureFlag == NextTreasureFlag.GoldFlag)
			{
				nextTreasureFlag = NextTreasureFlag.None;
				SetDoScaleTreasureFlag(treasureFlagImgs[2]);
			}
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(0.5f);
		// Restores normal speed in case the scroll loop has not done so yet.
		Time.timeScale = 1f;
		SetShowTreasureModel();
		GameHelper.SetActiveSafely(schdulePanel, false);
		GameHelper.SetActiveSafely(achievementPanel, false);
	}

	private void SetDoScaleTreasureFlag(Transform tran)
	{
		// Grows to 1.2 and yoyos back, taking 0.6 s in total.
		tran.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.3f).SetLoops(2, LoopType.Yoyo);
	}

	private void SetShowTreasureModel()
	{
		GameHelper.SetActiveSafely(treasureModels[(int)treasureQuality], true);
		Transform modelTran = treasureModels[(int)treasureQuality].transform;
		// The animator, effect and open button are enabled only after the 700-unit drop lands.
		modelTran.DOLocalMoveY(modelTran.localPosition.y - 700f, 1f).SetEase(Ease.OutBounce).OnComplete(delegate
		{
			treasureModels[(int)treasureQuality].GetComponent<Animator>().enabled = true;
			if (treasureEffects[(int)treasureQuality] != null)
			{
				GameHelper.SetActiveSafely(treasureEffects[(int)treasureQuality], true);
			}
			GameHelper.SetActiveSafely(btnOpenTreasure, true);
		});
	}

	public void SetBackToMainCity()
	{
		MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundConfirm], MusicType.Sound, false);
		UImgr.instance.SetBackToMainCity(SetExitSelf);
	}

	public void SetOpenTreasure()
	{
		MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundConfirm], MusicType.Sound, false);
		GameHelper.SetActiveSafely(btnOpenTreasure, false);
		if (treasureEffects[(int)treasureQuality] != null)
		{
			GameHelper.SetActiveSafely(treasureEffects[(int)treasureQuality], true);
		}
		GameHelper.SetActiveSafely(openTreasureEffects[(int)treasureQuality], true);
		Animator treasureAnimator = treasureModels[(int)treasureQuality].GetComponent<Animator>();
		treasureAnimator.SetBool("StateI", true);
		StartCoroutine(DelayShowAwardPanel());
	}

	private void SetShowItem()
	{
		int levelAwardNum = GetLevelAwardNum();
		for (int i = 0; i < levelAwardNum; i++)
		{
			LevelAward awardItem = LevelAwardDataMgr.instance.GetAwardItem();
			// Integer Random.Range excludes the upper bound, so the count is the base value −1, 0
			// or +1, e.g. base 1 yields 0, 1 or 2, and 0 is raised to 1.
			int count = Random.Range(-1, 2) + awardItem.awardCount;
			if (count < 1)
			{
				count = 1;
			}
			GainThingPanel.SetOpenSelf(awardItem.itemId, count, false);
			LItemManager.Instance.AddItem(awardItem.itemId, count);
		}
	}

	private int GetLevelAwardNum()
	{
		// The fallback of 3 applies only to a quality value outside the three named cases.
		int result = 3;
		switch (treasureQuality)
		{
		case TreasureQuality.Copper:
			result = 1;
			break;
		case TreasureQuality.Silver:
			result = 2;
			break;
		case TreasureQuality.Gold:
			result = 3;
			break;
		}
		return result;
	}

	private IEnumerator DelayShowAwardPanel()
	{
		UImgr.instance.autoBackToMainCity = true;
		MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundOpenTreasure], MusicType.Sound, false);
		// The 2.5 s pause lets the opening sound and effects play before the awards appear.
		yield return new WaitForSeconds(2.5f);
		SetShowItem();
	}
}
