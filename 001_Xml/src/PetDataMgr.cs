/*
 * Loads the pet table data/Pet at Awake (key = index in the table) and answers for the pets:
 * ownership and grade come from LItemManager, the equipped pet is saved in LPlayerUtils (-1 none),
 * and the bonuses are read at the current grade and multiplied by it, as the PetPropertyPanel shows
 * them. An index below 0 (nothing equipped) gives no bonus.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class PetDataMgr : MonoBehaviour
{
	public static PetDataMgr instance = null;
	public static int maxGrade = 5;

	public Dictionary<int, PetProperty> allPetProperties = new Dictionary<int, PetProperty>();

	public int curTempPetId = -1;			//界面中展示的宠物

	//装备的宠物
	public int curPetId
	{
		get
		{
			return LPlayerUtils.GetInt("curPetId", -1);
		}
		set
		{
			LPlayerUtils.Save("curPetId", value);
		}
	}

	private void Awake()
	{
		instance = this;
		SetLoadPetProperty();
	}

	private void SetLoadPetProperty()
	{
		allPetProperties.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/Pet";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			PetProperty pet = new PetProperty();

			pet.itemId = int.Parse(element.SearchForTextOfTag("itemId"));
			pet.petName = element.SearchForTextOfTag("petName");
			pet.maxHp = element.SearchForTextOfTag("maxHp").ToFloatArr(';');
			pet.scoreAddition = element.SearchForTextOfTag("scoreAddition").ToFloatArr(';');
			pet.coinAddition = element.SearchForTextOfTag("coinAddition").ToFloatArr(';');
			allPetProperties.Add(i, pet);
		}
	}

	public PetProperty GetCurPetData()
	{
		return GetPetData(curTempPetId);
	}

	public PetProperty GetPetData(int petid)
	{
		return allPetProperties[petid];
	}

	public int GetPetCurGrade(int petid)
	{
		return LItemManager.Instance.GetItem(allPetProperties[petid].itemId).level;
	}

	public bool GetIsHavePet(int petid)
	{
		return LItemManager.Instance.GetItem(allPetProperties[petid].itemId).Count > 0;
	}

	public int GetCurPetId()
	{
		return curPetId;
	}

	public float GetPetMaxHp(int petid)
	{
		if (petid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetPetCurGrade(petid), maxGrade);
		return allPetProperties[petid].maxHp[grade - 1] * grade;
	}

	public float GetPetCoinAddi(int petid)
	{
		if (petid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetPetCurGrade(petid), maxGrade);
		return allPetProperties[petid].coinAddition[grade - 1] * grade;
	}

	public float GetPetScoreAddition(int petid)
	{
		if (petid < 0)
		{
			return 0;
		}
		int grade = Mathf.Min(GetPetCurGrade(petid), maxGrade);
		return allPetProperties[petid].scoreAddition[grade - 1] * grade;
	}
}
