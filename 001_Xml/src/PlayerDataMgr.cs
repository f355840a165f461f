/*
 * Loads the hero table data/Player at Awake (key = hero index 0-3) and answers for the heroes:
 * ownership and grade come from LItemManager, the equipped hero is saved in LPlayerUtils, and
 * hp, damage and skill time are read at the hero's current grade.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using Mono.Xml;

public class PlayerDataMgr : MonoBehaviour
{
	public static PlayerDataMgr instance = null;
	/// <summary>
	/// maxGrade caps the grade before it becomes an array index, so each maxHp and damage row needs
	/// at least maxGrade entries. Grade 5 reads index 4.
	/// </summary>
	public static int maxGrade = 5;

	private Dictionary<int, PlayerProperty> allPlayerProperties = new Dictionary<int, PlayerProperty>();

	/// <summary>
	/// curTempPlayerId is not saved, unlike curPlayerId. GetCurPlayerData reads it, and so does
	/// UImgr.GetCurTotalPower when asked for the Player slot.
	/// </summary>
	public int curTempPlayerId;				//界面中展示的角色
	public int oldTempPlayerId;

	//出战的角色
	public int curPlayerId
	{
		get
		{
			// With no saved value, the default 0 makes the first row of data/Player the fielded
			// hero.
			return LPlayerUtils.GetInt("curPlayerId", 0);
		}
		set
		{
			LPlayerUtils.Save("curPlayerId", value);
		}
	}

	private void Awake()
	{
		instance = this;
		SetLoadPlayerProperty();
	}

	private void SetLoadPlayerProperty()
	{
		allPlayerProperties.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/Player";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		// The dictionary key is the child's position in the XML, so reordering the rows changes
		// every hero id. itemId is what links a row to its LItemManager item.
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			PlayerProperty player = new PlayerProperty();

			player.itemId = int.Parse(element.SearchForTextOfTag("itemId"));
			player.playerName = element.SearchForTextOfTag("playerName");
			player.maxHp = element.SearchForTextOfTag("maxHp").ToFloatArr(';');
			player.damage = element.SearchForTextOfTag("damage").ToFloatArr(';');
			// skillLastTime is parsed with InvariantCulture, so a value such as "1.5" reads the
			// same whatever the device locale.
			player.skillLastTime = float.Parse(element.SearchForTextOfTag("skillLastTime"), CultureInfo.InvariantCulture);

			allPlayerProperties.Add(i, player);
		}
	}

	public PlayerProperty GetCurPlayerData()
	{
		return GetPlayerData(curTempPlayerId);
	}

	public PlayerProperty GetPlayerData(int playerid)
	{
		return allPlayerProperties[playerid];
	}

	public int GetPlayerCurGrade(int playerid)
	{
		return LItemManager.Instance.GetItem(allPlayerProperties[playerid].itemId).level;
	}

	public bool GetIsHavePlayer(int playerid)
	{
		return LItemManager.Instance.GetItem(allPlayerProperties[playerid].itemId).Count > 0;
	}

	public bool GetPlayerIsFullLevel(int playerid)
	{
		// The test uses >=, so a grade above maxGrade also counts as full.
		return GetPlayerCurGrade(playerid) >= maxGrade;
	}

	public float GetPlayerDamage(int playerid)
	{
		// The grade is clamped and shifted to a 0-based index. For example, grade 3 reads
		// damage[2], and grade 7 is capped to 5 and reads damage[4].
		return allPlayerProperties[playerid].damage[Mathf.Min(GetPlayerCurGrade(playerid), maxGrade) - 1];
	}

	//战斗中的英雄（GameManager.m_playerID）的血量
	public float GetCurPlayerMaxHp()
	{
		// The id comes from GameManager.m_playerID, the hero in the fight, not from
		// curTempPlayerId or curPlayerId. The grade is then clamped the same way as in
		// GetPlayerDamage.
		int playerid = GameManager.instance.m_playerID;
		return allPlayerProperties[playerid].maxHp[Mathf.Min(GetPlayerCurGrade(playerid), maxGrade) - 1];
	}

	public float GetSkillLastTime(int playerid)
	{
		return allPlayerProperties[playerid].skillLastTime;
	}

	//头像图片
	public string GetPlayerSprite(int playerid)
	{
		return LItemManager.Instance.GetItem(allPlayerProperties[playerid].itemId).spriteName;
	}
}
