/*
 * Loads the weapon table data/Weapon at Awake. Each hero has one weapon, so the weapon index is the
 * hero index: the weapon is had with its hero, its grade comes from LItemManager, and at full grade
 * (awakened) it doubles the damage to bosses and shortens the skill cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class WeaponDataMgr : MonoBehaviour
{
	public static WeaponDataMgr instance = null;
	public static int maxGrade = 5;

	public Dictionary<int, WeaponProperty> allWeaponProperties = new Dictionary<int, WeaponProperty>();

	private void Awake()
	{
		instance = this;
		SetLoadWeaponProperty();
	}

	private void SetLoadWeaponProperty()
	{
		allWeaponProperties.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/Weapon";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			WeaponProperty weapon = new WeaponProperty();

			weapon.itemId = int.Parse(element.SearchForTextOfTag("itemId"));
			weapon.weaponName = element.SearchForTextOfTag("weaponName");

			allWeaponProperties.Add(i, weapon);
		}
	}

	//出战角色的武器
	public int GetCurWeaponId()
	{
		return PlayerDataMgr.instance.curPlayerId;
	}

	public WeaponProperty GetCurWeaponData()
	{
		return GetWeaponData(PlayerDataMgr.instance.curPlayerId);
	}

	public WeaponProperty GetWeaponData(int weaponid)
	{
		return allWeaponProperties[weaponid];
	}

	public int GetWeaponCurGrade(int weaponid)
	{
		return LItemManager.Instance.GetItem(allWeaponProperties[weaponid].itemId).level;
	}

	public bool GetIsHaveWeapon(int weaponid)
	{
		return PlayerDataMgr.instance.GetIsHavePlayer(weaponid);
	}

	public bool GetWeaponIsFullLevel(int weaponid)
	{
		return GetWeaponCurGrade(weaponid) >= maxGrade;
	}
}
