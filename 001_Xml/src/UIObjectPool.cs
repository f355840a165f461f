/*
 * Reuses instances of prefabs: GetObjectByName hands out an inactive instance of the prefab (by the
 * prefab's name), or a new one, puts it under the parent (null = scene root) at pos (local to the
 * parent when isLocalPos, else in the world) and activates it. With resetTransform the reused
 * instance also takes back the prefab's rotation and scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIObjectPool : MonoBehaviour
{
	public static UIObjectPool instance;

	Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

	void Awake()
	{
		instance = this;
	}

	public GameObject GetObjectByName(GameObject prefab, Transform parent = null, bool active = true, bool isLocalPos = false, Vector3 pos = default(Vector3), bool resetTransform = false)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab.name, out pool))
		{
			pool = new List<GameObject>();
			pools[prefab.name] = pool;
		}
		pool.RemoveAll(obj => obj == null);
		GameObject go = pool.Find(obj => !obj.activeSelf);
		if (go == null)
		{
			go = Instantiate(prefab) as GameObject;
			pool.Add(go);
		}
		else if (resetTransform)
		{
			go.transform.localRotation = prefab.transform.localRotation;
			go.transform.localScale = prefab.transform.localScale;
		}
		go.transform.SetParent(parent);
		if (isLocalPos)
		{
			go.transform.localPosition = pos;
		}
		else
		{
			go.transform.position = pos;
		}
		go.SetActive(active);
		return go;
	}
}
