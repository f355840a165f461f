/*
 * Loads per-level star thresholds in Start from the Resources XML asset data/LevelStarStandar and
 * serves them by list position; curLevelStarNum reads and saves the star count for
 * UImgr.curLevelId.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class LevelStarDataMgr : MonoBehaviour
{
	public static LevelStarDataMgr instance = null;
	public static int thisLevelStarNum;

	private List<LevelStar> allLevelStarInfo = new List<LevelStar>();

	private void Awake()
	{
		instance = this;
	}

	public int curLevelStarNum
	{
		get
		{
			// Returns 0 when nothing has been saved for the level.
			return LPlayerUtils.GetInt("levelStar_" + UImgr.instance.curLevelId, 0);
		}
		set
		{
			LPlayerUtils.Save("levelStar_" + UImgr.instance.curLevelId, value);
		}
	}

	private void Start()
	{
		SetLoadLevelStarProperty();
	}

	private void SetLoadLevelStarProperty()
	{
		allLevelStarInfo.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/LevelStarStandar";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			LevelStar levelStar = new LevelStar();

			// int.Parse throws if a child lacks any of the four tags or holds a non-number.
			levelStar.levelId = int.Parse(element.SearchForTextOfTag("levelId"));
			levelStar.firstStarStandar = int.Parse(element.SearchForTextOfTag("firstStarStandar"));
			levelStar.secondStarStandar = int.Parse(element.SearchForTextOfTag("secondStarStandar"));
			levelStar.thirdStarStandar = int.Parse(element.SearchForTextOfTag("thirdStarStandar"));

			allLevelStarInfo.Add(levelStar);
		}
	}

	public LevelStar GetLevelStarStandar(int levelid)
	{
		// Indexes by load order, not by the levelId field; an out-of-range value throws.
		return allLevelStarInfo[levelid];
	}
}
