/*
 * Loads the chest rewards data/LevelAward at Awake. SetInitAwardInfo refills the pool at the start
 * of a fight, and GetAwardItem draws one reward at random without repeats (the pool refills when it
 * runs out).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class LevelAwardDataMgr : MonoBehaviour
{
	public static LevelAwardDataMgr instance = null;

	private List<LevelAward> allLevelAwards = new List<LevelAward>();
	private List<LevelAward> tempLevelAwards = new List<LevelAward>();

	private void Awake()
	{
		instance = this;
		SetLoadLevelAward();
	}

	private void SetLoadLevelAward()
	{
		allLevelAwards.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/LevelAward";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			LevelAward award = new LevelAward();

			award.itemId = int.Parse(element.SearchForTextOfTag("itemId"));
			award.awardCount = int.Parse(element.SearchForTextOfTag("awardCount"));

			allLevelAwards.Add(award);
		}
		SetInitAwardInfo();
	}

	public void SetInitAwardInfo()
	{
		tempLevelAwards.Clear();
		tempLevelAwards.AddRange(allLevelAwards);
	}

	public LevelAward GetAwardItem()
	{
		if (tempLevelAwards.Count == 0)
		{
			SetInitAwardInfo();
		}
		int tempRan = Random.Range(0, tempLevelAwards.Count);
		LevelAward award = tempLevelAwards[tempRan];
		tempLevelAwards.RemoveAt(tempRan);
		return award;
	}
}
