/*
 * Loads the mount table data/Mount at Awake (key = index in the table) and answers for the mounts:
 * ownership and grade come from LItemManager, the equipped mount is saved in LPlayerUtils (-1 none),
 * and the bonuses are read at the current grade and multiplied by it, as MountPropertyPanel shows
 * them. An index below 0 (nothing equipped) gives no bonus. The last row is the default mount,
 * used in a fight when none is equipped.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using Mono.Xml;

public class MountDataMgr : MonoBehaviour
{
	public static MountDataMgr instance = null;
	public static int maxGrade = 5;
	public static int defaultMountId = (int)MountIndex.DefaultMoto;	//战斗中未装备坐骑时使用

	public Dictionary<int, MountProperty> allMountProperties = new Dictionary<int, MountProperty>();

	public int curTempMountId = -1;			//界面中展示的坐骑

	//装备的坐骑
	public int curMountId
	{
		get
		{
			return LPlayerUtils.GetInt("curMountId", -1);
		}
		set
		{
			LPlayerUtils.Save("curMountId", value);
		}
	}

	private void Awake()
	{
		instance = this;
		SetLoadMountProperty();
	}

	private void SetLoadMountProperty()
	{
		allMountProperties.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/Mount";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			MountProperty mount = new MountProperty();

			mount.itemId = int.Parse(element.SearchForTextOfTag("itemId"));
			mount.mountName = element.SearchForTextOfTag("mountName");
			mount.maxHp = element.SearchForTextOfTag("maxHp").ToFloatArr(';');
			mount.scoreAddition = element.SearchForTextOfTag("scoreAddition").ToFloatArr(';');
			mount.coinAddition = element.SearchForTextOfTag("coinAddition").ToFloatArr(';');
			mount.energy = float.Parse(element.SearchForTextOfTag("energy"), CultureInfo.InvariantCulture);

			allMountProperties.Add(i, mount);
		}
	}

	public MountProperty GetCurMountData()
	{
		return GetMountData(curTempMountId);
	}

	public MountProperty GetMountData(int mountid)
	{
		return allMountProperties[mountid];
	}

	public int GetMountCurGrade(int mountid)
	{
		return LItemManager.Instance.GetItem(allMountProperties[mountid].itemId).level;
	}

	public bool GetIsHaveMount(int mountid)
	{
		return LItemManager.Instance.GetItem(allMountProperties[mountid].itemId).Count > 0;
	}

	//召唤坐骑所需的能量
	public float GetCurMountEnergy(int mountid)
	{
		if (mountid < 0)
		{
			return 0;
		}
		return allMountProperties[mountid].energy;
	}

	//名字图片
	public string GetMountName(int mountid)
	{
		return allMountProperties[mountid].mountName;
	}

	//坐骑图标
	public string GetMountSprite(int mountid)
	{
		return LItemManager.Instance.GetItem(allMountProperties[mountid].itemId).spriteName;
	}

	public float GetMountCoinAddi(int mountid)
	{
		if (mountid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetMountCurGrade(mountid), maxGrade);
		return allMountProperties[mountid].coinAddition[grade - 1] * grade;
	}

	public float GetMountScoreAddition(int mountid)
	{
		if (mountid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetMountCurGrade(mountid), maxGrade);
		return allMountProperties[mountid].scoreAddition[grade - 1] * grade;
	}
}
