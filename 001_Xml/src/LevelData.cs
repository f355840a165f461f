/*
 * One level button on the level map. Its inspector values describe the level. Start chooses the
 * marker and stars to show from progress, which is read as the count of item 4, and the two select
 * methods copy the values into UImgr and BossDataMgr before moving on. levelShow indices 0, 1 and
 * 2 mark passed, current and locked normal levels; 3 and 4 mark boss levels that are passed, or
 * current-or-locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelData : MonoBehaviour
{
	public int levelId = 1;					//关卡ID，从1开始
	public int levelSpeed = 7;				//关卡的速度索引
	public LevelType levelType;				//关卡类型
	public BossType bossType;				//boss类型，前提是这个关卡是boss关卡
	public int bossLevelValue;				//boss等级

	public float mountEnergyTimes = 1;		// 坐骑 的 能量的倍数

	public GameObject[] stars;
	public GameObject bossModel;
	public GameObject[] levelShow;

	private int curlevelid;

	private void OnEnable()
	{
		int opendid;
		// Outside the guide, progress above 25 is treated as 25, so in that case only level 25
		// pushes its settings to the select panel.
		if (LItemManager.Instance.GetItem(4).Count > 25 && UImgr.instance.guideIndex == GuideIndex.None)
		{
			opendid = 25;
		}
		else
		{
			opendid = LItemManager.Instance.GetItem(4).Count;
		}
		if(levelId == opendid && SelectLevelPanelMgr.instance != null)
		{
			SelectLevelPanelMgr.instance.SetTempValue(levelSpeed, levelType, bossType, bossLevelValue, mountEnergyTimes);
		}
	}

	private void Start()
	{
		for (int i = 0; i < levelShow.Length; i++)
		{
			GameHelper.SetActiveSafely(levelShow[i], false);
		}
		// Stars are saved under the zero-based key levelId-1, which matches UImgr.curLevelId;
		// stars needs at least that many entries.
		int curStar = LPlayerUtils.GetInt("levelStar_" + (levelId - 1), 0);
		for (int l = 0; l < curStar; l++)
		{
			GameHelper.SetActiveSafely(stars[l], true);
		}
		if(UImgr.instance.guideIndex == GuideIndex.None)
		{
			curlevelid = LItemManager.Instance.GetItem(4).Count;
		}
		else
		{
			// During the guide the current level is 26 plus the guide index; for example, an index
			// value of 2 gives 28.
			curlevelid = 25 + (int)UImgr.instance.guideIndex + 1;
		}
		// Example: with an item 4 count of 12 and no guide, levels 1 to 11 show as passed, 12 as
		// current, and 13 onward as locked.
		if(levelId < curlevelid)
		{
			if(levelType == LevelType.Normal)
			{
				GameHelper.SetActiveSafely(levelShow[0], true);
			}
			else
			{
				GameHelper.SetActiveSafely(levelShow[3], true);
			}
		}
		//关卡等于当前关卡，显示当前图标
		else if(levelId == curlevelid)
		{
			// Outside the guide, levels above 25 always use the passed markers, whether they are
			// current or beyond.
			if(UImgr.instance.guideIndex == GuideIndex.None && levelId > 25)
			{
				if(levelType == LevelType.Normal)
				{
					GameHelper.SetActiveSafely(levelShow[0], true);
				}
				else
				{
					GameHelper.SetActiveSafely(levelShow[3], true);
				}
			}
			else
			{
				if (levelType == LevelType.Normal)
				{
					GameHelper.SetActiveSafely(levelShow[1], true);
				}
				else
				{
					GameHelper.SetActiveSafely(levelShow[4], true);
					if (bossModel != null)
					{
						GameHelper.SetActiveSafely(bossModel, true);
					}
				}
			}
		}
		else
		{
			// In the guide, later levels above 25 show the locked markers without the boss model.
			if(levelId > 25)
			{
				if(UImgr.instance.guideIndex == GuideIndex.None)
				{
					if(levelType == LevelType.Normal)
					{
						GameHelper.SetActiveSafely(levelShow[0], true);
					}
					else
					{
						GameHelper.SetActiveSafely(levelShow[3], true);
					}
				}
				else
				{
					if (levelType == LevelType.Normal)
					{
						GameHelper.SetActiveSafely(levelShow[2], true);
					}
					else
					{
						GameHelper.SetActiveSafely(levelShow[4], true);
					}
				}

			}
			else
			{
				if (levelType == LevelType.Normal)
				{
					GameHelper.SetActiveSafely(levelShow[2], true);
				}
				else
				{
					GameHelper.SetActiveSafely(levelShow[4], true);
					if (bossModel != null)
					{
						GameHelper.SetActiveSafely(bossModel, true);
					}
				}
			}
		}
	}

	public void SetSlecetLevel()
	{
		UImgr.instance.SetSendPageLog(true, ConstString.selectLevelPanel, ConstString.preGamePanel, string.Empty);
		// Levels beyond the item 4 count are refused unless unlockAllLevel is set.
		if (levelId > LItemManager.Instance.GetItem(4).Count && !UImgr.instance.unlockAllLevel)
		{
			MessageController.SetShowMessage(ConstString.cannotOpenThisLevel, Color.red, "middle");
			return;
		}
		else
		{
			MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundOpenLevel], MusicType.Sound, false);
			// curLevelId is zero-based, while levelId starts at 1.
			UImgr.instance.curLevelId = levelId - 1;

			UImgr.instance.mountMaxEnergyTimes = mountEnergyTimes;

			UImgr.instance.curLevelSpeed = levelSpeed;
			UImgr.instance.currentLevelType = levelType;

			BossDataMgr.instance.currentBossType = bossType;
			UImgr.instance.bossLevel = bossLevelValue;
		}

		if(UImgr.instance.isDemo)
		{
			SelectLevelPanelMgr.instance.SetToNextScene();
		}
		else
		{
			PreGamePanelMgr.SetOpenSelf();
		}
	}

	public void SetEnterLevel()
	{
		//select obstacle difficulty
		UImgr.instance.obtacleDifficulty = UImgr.instance.ObtacleDifficulty[0];
		if (UImgr.instance.guideIndex == GuideIndex.None)
		{
		}
		else if (levelId > curlevelid && !UImgr.instance.unlockAllLevel)
		{
			MessageController.SetShowMessage(ConstString.cannotOpenThisLevel, Color.red, "middle");
			return;
		}
		MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundOpenLevel], MusicType.Sound, false);
		UImgr.instance.curLevelId = levelId - 1;

		UImgr.instance.mountMaxEnergyTimes = mountEnergyTimes;

		UImgr.instance.curLevelSpeed = levelSpeed;
		UImgr.instance.currentLevelType = levelType;

		BossDataMgr.instance.currentBossType = bossType;
		UImgr.instance.bossLevel = bossLevelValue;
		TrainSelectLevelPanel.instance.SetToNextScene();
	}
}
