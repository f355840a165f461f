/*
 * Loads the boss table data/Boss at Awake, keyed by BossType, and answers for the boss of the
 * current fight (currentBossType): its name, and its hp and extra damage at the boss level that the
 * level node set (UImgr.bossLevel; beyond the table the last value holds).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class BossDataMgr : MonoBehaviour
{
	public static BossDataMgr instance = null;

	public BossType currentBossType = BossType.None;

	private Dictionary<int, BossProperty> allBossProperties = new Dictionary<int, BossProperty>();

	private void Awake()
	{
		instance = this;
		SetLoadBossProperty();
	}

	private void SetLoadBossProperty()
	{
		allBossProperties.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/Boss";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			BossProperty boss = new BossProperty();

			boss.bossType = int.Parse(element.SearchForTextOfTag("bossType"));
			boss.bossName = element.SearchForTextOfTag("bossName");
			boss.maxHp = element.SearchForTextOfTag("maxHp").ToFloatArr(';');
			boss.damage = element.SearchForTextOfTag("damage").ToFloatArr(';');

			allBossProperties.Add(boss.bossType, boss);
		}
	}

	public BossProperty GetBossData()
	{
		return allBossProperties[(int)currentBossType];
	}

	public float GetBossMaxHp()
	{
		float[] maxHp = GetBossData().maxHp;
		return maxHp[GetBossLevelIndex(maxHp.Length)];
	}

	public float GetBossDamage()
	{
		float[] damage = GetBossData().damage;
		return damage[GetBossLevelIndex(damage.Length)];
	}

	private int GetBossLevelIndex(int count)
	{
		return Mathf.Clamp(UImgr.instance.bossLevel, 0, count - 1);
	}
}
