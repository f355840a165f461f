/*
 * Scene-persistent sprite lookup, built once in Awake from the inspector array and keyed by sprite
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageMgr : MonoBehaviour
{
	public static ImageMgr instance;

	public Sprite[] imagesSprite;

	public Dictionary<string, Sprite> imageDic = new Dictionary<string, Sprite>();

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		instance = this;
		SetInitImageDic();
	}

	private void SetInitImageDic()
	{
		for (int i = 0; i < imagesSprite.Length; i++)
		{
			// Dictionary.Add throws if two sprites share a name.
			imageDic.Add(imagesSprite[i].name, imagesSprite[i]);
		}
	}

	public Sprite GetSprite(string str)
	{
		if (imageDic.ContainsKey(str))
		{
			return imageDic[str];
		}
		// An unknown name returns null.
		return null;
	}
}
