/*
 * Loads the wing table data/Wing at Awake (key = index in the table) and answers for the wings:
 * ownership and grade come from LItemManager, the equipped wing is saved in LPlayerUtils (-1 none),
 * and the bonuses are read at the current grade and multiplied by it, as the WingPropertyPanel shows
 * them. An index below 0 (nothing equipped) gives no bonus.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class WingDataMgr : MonoBehaviour
{
	public static WingDataMgr instance = null;
	public static int maxGrade = 5;

	public Dictionary<int, WingProperty> allWingProperties = new Dictionary<int, WingProperty>();

	public int curTempWingId = -1;			//界面中展示的翅膀

	//装备的翅膀
	public int curWingId
	{
		get
		{
			return LPlayerUtils.GetInt("curWingId", -1);
		}
		set
		{
			LPlayerUtils.Save("curWingId", value);
		}
	}

	private void Awake()
	{
		instance = this;
		SetLoadWingProperty();
	}

	private void SetLoadWingProperty()
	{
		allWingProperties.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/Wing";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			WingProperty wing = new WingProperty();

			wing.itemId = int.Parse(element.SearchForTextOfTag("itemId"));
			wing.wingName = element.SearchForTextOfTag("wingName");
			wing.maxHp = element.SearchForTextOfTag("maxHp").ToFloatArr(';');
			wing.scoreAddition = element.SearchForTextOfTag("scoreAddition").ToFloatArr(';');
			wing.coinAddition = element.SearchForTextOfTag("coinAddition").ToFloatArr(';');
			allWingProperties.Add(i, wing);
		}
	}

	public WingProperty GetCurWingData()
	{
		return GetWingData(curTempWingId);
	}

	public WingProperty GetWingData(int wingid)
	{
		return allWingProperties[wingid];
	}

	public int GetWingCurGrade(int wingid)
	{
		return LItemManager.Instance.GetItem(allWingProperties[wingid].itemId).level;
	}

	public bool GetIsHaveWing(int wingid)
	{
		return LItemManager.Instance.GetItem(allWingProperties[wingid].itemId).Count > 0;
	}

	public int GetCurWingId()
	{
		return curWingId;
	}

	public float GetWingMaxHp(int wingid)
	{
		if (wingid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetWingCurGrade(wingid), maxGrade);
		return allWingProperties[wingid].maxHp[grade - 1] * grade;
	}

	public float GetWingCoinAddi(int wingid)
	{
		if (wingid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetWingCurGrade(wingid), maxGrade);
		return allWingProperties[wingid].coinAddition[grade - 1] * grade;
	}

	public float GetWingScoreAddition(int wingid)
	{
		if (wingid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetWingCurGrade(wingid), maxGrade);
		return allWingProperties[wingid].scoreAddition[grade - 1] * grade;
	}
}
