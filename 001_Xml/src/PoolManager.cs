/*
 * Pool of effects loaded from Resources, keyed by their path. GetItemByAssetPath hands out an
 * inactive instance again (EffectRecy hides them when done) or instantiates a new one. The fight
 * HUD clears the pool when it goes back to the main city, since the scene change destroys them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager
{
    private static PoolManager instance;

    public static PoolManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PoolManager();
            }
            return instance;
        }
    }

    public Dictionary<string, List<GameObject>> m_objPool = new Dictionary<string, List<GameObject>>();

    public GameObject GetItemByAssetPath(string path)
    {
        List<GameObject> list;
        if (!m_objPool.TryGetValue(path, out list))
        {
            list = new List<GameObject>();
            m_objPool.Add(path, list);
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && !list[i].activeSelf)
            {
                GameHelper.SetActiveSafely(list[i], true);
                return list[i];
            }
        }
        GameObject go = Object.Instantiate(Resources.Load(path)) as GameObject;
        list.Add(go);
        return go;
    }
}
