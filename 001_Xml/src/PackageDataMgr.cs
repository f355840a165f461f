/*
 * Loads the package table data/Package at Awake (keys 0-3 = packages 501-504). A package counts as
 * had when its item is owned or when every mount, pet and wing in it is owned. The VIP pack (505)
 * counts as bought once UImgr marks the player VIP or the item is owned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class PackageDataMgr : MonoBehaviour
{
	public static PackageDataMgr instance = null;

	public Dictionary<int, PackageProperty> allPackageProperties = new Dictionary<int, PackageProperty>();

	private void Awake()
	{
		instance = this;
		SetLoadPackageProperty();
	}

	private void SetLoadPackageProperty()
	{
		allPackageProperties.Clear();
		SecurityParser parser = new SecurityParser();
		string path = "data/Package";
		parser.LoadXml(Resources.Load(path).ToString());
		SecurityElement e = parser.ToXml();
		for (int i = 0; i < e.Children.Count; ++i)
		{
			SecurityElement element = e.Children[i] as SecurityElement;
			PackageProperty package = new PackageProperty();

			package.itemId = int.Parse(element.SearchForTextOfTag("itemId"));
			package.mountId = int.Parse(element.SearchForTextOfTag("mountId"));
			package.petId = int.Parse(element.SearchForTextOfTag("petId"));
			package.wingId = int.Parse(element.SearchForTextOfTag("wingId"));

			allPackageProperties.Add(i, package);
		}
	}

	public bool SetJudgePackageIsHave(int packageid)
	{
		PackageProperty package = allPackageProperties[packageid];
		if (LItemManager.Instance.GetItem(package.itemId).Count > 0)
		{
			return true;
		}
		return GetIsHaveThing(package.mountId) && GetIsHaveThing(package.petId) && GetIsHaveThing(package.wingId);
	}

	public bool SetJudgeIsBuyVip()
	{
		return UImgr.instance.isVip || LItemManager.Instance.GetItem(505).Count > 0;
	}

	private bool GetIsHaveThing(int itemid)
	{
		return itemid < 0 || LItemManager.Instance.GetItem(itemid).Count > 0;
	}
}
