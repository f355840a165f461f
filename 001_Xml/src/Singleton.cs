/*
 * Generic lazy singleton for MonoBehaviour types: Instance returns the cached object, else finds
 * one already in the scene, else creates a new GameObject carrying T; once applicationIsQuitting
 * is true it returns null instead.
 */
using UnityEngine;
/// <summary>
/// 单例基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    
    static  T _instance;

    static object _lock = new object();

    static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (_instance == null)
                    {
                        // Created only when the scene holds no T; the object is named "(singleton)
                        // " plus the type name.
                        GameObject go = new GameObject();
                        _instance = go.AddComponent<T>();
                        go.name = "(singleton) " + typeof(T).ToString();
                    }
                }
                return _instance;
            }
        }
    }
    
}
