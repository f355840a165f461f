/*
 * The gifts offered automatically on each screen. GetPackageParams reads, per GiftPath, the order of
 * the offers from the server parameter "giftAutoShow" ("|" between paths, "," between GiftType
 * numbers); each GetGiftAutoShow(path) returns the next offer of that path not shown yet in the
 * current chain, or GiftType.None. The panels clear hadShowGiftIndexs when the chain ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowGiftBox : MonoBehaviour
{
	public static ShowGiftBox instance;

	public string giftAutoShowConfig = "1,2,3|1,2,3|1,2,3|1,2,3";

	public List<int> hadShowGiftIndexs = new List<int>();

	List<GiftType>[] giftAutoShows = new List<GiftType>[0];

	void Awake()
	{
		instance = this;
	}

	public void GetPackageParams()
	{
		string[] paths = LBaseData.GetServerParamS("giftAutoShow", giftAutoShowConfig).Split('|');
		giftAutoShows = new List<GiftType>[paths.Length];
		for (int i = 0; i < paths.Length; i++)
		{
			giftAutoShows[i] = new List<GiftType>();
			string[] gifts = paths[i].Split(',');
			for (int j = 0; j < gifts.Length; j++)
			{
				int gift;
				if (int.TryParse(gifts[j], out gift))
				{
					giftAutoShows[i].Add((GiftType)gift);
				}
			}
		}
	}

	public GiftType GetGiftAutoShow(GiftPath path)
	{
		if ((int)path >= giftAutoShows.Length)
		{
			return GiftType.None;
		}
		List<GiftType> gifts = giftAutoShows[(int)path];
		for (int i = 0; i < gifts.Count; i++)
		{
			if (!hadShowGiftIndexs.Contains(i))
			{
				hadShowGiftIndexs.Add(i);
				return gifts[i];
			}
		}
		return GiftType.None;
	}
}
