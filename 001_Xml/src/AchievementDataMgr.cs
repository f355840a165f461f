/*
 * Loads challenge definitions from the XML resource data/Achievement at Start, then during a fight
 * hands out random challenges one at a time without repeats. SetInitInfo refills the pool,
 * GetOneAchievement draws one and shows it, and SetRefresh is fed running counts that it measures
 * against the count taken at draw time. On completion a coroutine grows the progress bar, waits
 * 1.5 seconds and draws the next one. Completions are counted to choose the chest quality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using UnityEngine.UI;

public class AchievementDataMgr : MonoBehaviour
{
    public List<Achievement> allAchievements = new List<Achievement>();

    public static AchievementDataMgr instance;
    public List<Achievement> completeAchievements = new List<Achievement>();
    /// <summary>
    /// Challenges not yet drawn; entries are removed on draw and restored by SetInitInfo.
    /// </summary>
    private List<Achievement> tempAllAchievements = new List<Achievement>();
	//任务
	public static int curAchievementCount;
	private Achievement achi;
	public int curHaveCompleteAchievementCount;
	public static AchievementType curAchievementId = AchievementType.None;

	private FightUIPanelMgr fightUI;
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        SetLoadAchievementProperty();
    }

    private void SetLoadAchievementProperty()
    {
        allAchievements.Clear();
		tempAllAchievements.Clear ();
        var p = new Mono.Xml.SecurityParser();
        string path = "data/Achievement";
        p.LoadXml(Resources.Load(path).ToString());
        SecurityElement se = p.ToXml();

        foreach (SecurityElement s in se.Children)
        {
            var achievement = new Achievement();
            achievement.achievementId = int.Parse(s.SearchForTextOfTag("achievementId"));
            string textDes = s.SearchForTextOfTag("description");
            // The text shown is part 0, then the target count, then part 1, so each description
            // needs at least one ';'.
            var desAry = textDes.Split(';');
            for (int i = 0; i < desAry.Length; i++)
            {
                achievement.description.Add(desAry[i]);
            }
            achievement.count = int.Parse(s.SearchForTextOfTag("count"));
            allAchievements.Add(achievement);
		 	tempAllAchievements.Add (achievement);
		}
    }

	public void SetInitInfo()
	{
		curHaveCompleteAchievementCount = 0;
		tempAllAchievements.Clear ();
		for (int i = 0; i < allAchievements.Count; i++) {
			tempAllAchievements.Add(allAchievements[i]);		
		}

		completeAchievements.Clear ();
	}

	public Achievement GetOneAchievement()
	{
		if (fightUI == null) {
			fightUI = FightUIPanelMgr.instance;		
		}
		// With the pool empty the id becomes None, so SetRefresh ignores all later counts, and the
		// panel is hidden.
		if (tempAllAchievements.Count == 0)
		{
			achi = null;
			MessageController.SetShowMessage("全部达成！", Color.white, "middle");
			curAchievementId = AchievementType.None;
			GameHelper.SetActiveSafely(fightUI.achievementPanel, false);
		}
		else
		{
			if (curHaveCompleteAchievementCount > 0)
			{
				FightUIPanelMgr.instance.SetShowNewAchi();
			}
			int tempRan = UnityEngine.Random.Range(0, tempAllAchievements.Count);
			achi = tempAllAchievements[tempRan];
			curAchievementId = (AchievementType)achi.achievementId;
			// Removing the entry stops repeats until SetInitInfo runs again.
			tempAllAchievements.RemoveAt(tempRan);

			// The bar restarts at zero width and keeps its height.
			fightUI.achievementSchdule.sizeDelta = new Vector2(0, fightUI.achievementSchdule.rect.height);

			fightUI.achievementDiscription.text = achi.description[0] + achi.count.ToString()+ achi.description[1];

			curAchievementCount = GameManager.instance.GetAchievementNum(curAchievementId);
			SetRefresh(curAchievementId, curAchievementCount);
		}
		return achi;
	}

	public void SetRefresh(AchievementType type, int count)
	{
		if (FightUIPanelMgr.instance != null && FightUIPanelMgr.instance.gameObject.activeSelf)
		{
			if (type == curAchievementId)
			{
				// Example: baseline 12, new count 15, target 5 gives progress 3, a bar 3/5 of full
				// width and 2 shown as remaining.
				int tempValue = count - curAchievementCount;
				float tempwidth = (float)tempValue / achi.count * fightUI.originAchiSchduleWidth;

				fightUI.achievementDiscription.text = achi.description[0] + "<size=36><color=#ffff00>" + (achi.count - tempValue).ToString() +
				                          "</color></size>" + achi.description[1];
				
				StartCoroutine(SetAddWidth(tempwidth, tempValue, achi.count));
                // Setting the id to None means later counts are ignored until the next draw.
                if (tempValue >= achi.count)
                {
                    completeAchievements.Add(achi);
                    curHaveCompleteAchievementCount++;
                    curAchievementId = AchievementType.None;
                }
            }
		}
	}
	
	IEnumerator SetAddWidth(float tempwidth, int tempvalue, int count)
	{
		float curwidth = fightUI.achievementSchdule.rect.width;
		// The bar only grows; if it is already at or past the target width the loop is skipped.
		while (curwidth < tempwidth)
		{
            if (count >= 100)
            {
                curwidth +=  fightUI.originAchiSchduleWidth / 100 * 10 * Time.deltaTime;
            }
            else
            {
                curwidth += fightUI.originAchiSchduleWidth / count * 5 * Time.deltaTime;
            }
			if (FightUIPanelMgr.instance != null)
			{
				fightUI.achievementSchdule.sizeDelta = new Vector2(curwidth, fightUI.achievementSchdule.rect.height);				
			}
			yield return null;
		}

		// A finished challenge plays the effect and, after the delay, draws the next one.
		if (tempvalue >= achi.count)
		{
			StartCoroutine(DelayRefreshNewAchi());
		}
	}

	IEnumerator DelayRefreshNewAchi()
	{
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundAchieveAchievement], MusicType.Sound);
        GameHelper.SetActiveSafely(FightUIPanelMgr.instance.achievementDisappEffect, true);
        yield return new WaitForSeconds(1.5f);
        FightUIPanelMgr.instance.SetDisappAchi();
		GetOneAchievement();
	}

	public int GetTreasureQuality()
	{
        
		int tempTreasureQualityL = 0;
        // 0 to 4 completions give quality 0, 5 to 9 give 1, and 10 or more give 2.
        if (curHaveCompleteAchievementCount > 4 && curHaveCompleteAchievementCount <= 9)
            tempTreasureQualityL = 1;
        else if (curHaveCompleteAchievementCount > 9)
            tempTreasureQualityL = 2;
		return tempTreasureQualityL;
	}

    public List<Achievement> GetCompleteAchievement()
    {
        // Returns the live list, not a copy.
        return completeAchievements;
    }
}
