// Part of the Unity engine stand-in: scenes. No scene content is loaded from files: a switch destroys every object
// not kept by DontDestroyOnLoad, then raises sceneLoaded, on which the host creates the new scene's roots.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        internal string m_Name;

        public string name { get { return m_Name; } }

        /// <summary>The scene's root objects, those kept by DontDestroyOnLoad included.</summary>
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in EngineLoop.s_objects)
            {
                if (go.m_transform.m_parent == null && go.IsListed()) roots.Add(go);
            }
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        const string FirstScene = "Main";
        static string s_activeScene = FirstScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            Scene s;
            s.m_Name = s_activeScene;
            return s;
        }

        /// <summary>progress is 0.9 until the switch, which happens at the start of a frame once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_sceneName = sceneName;
            EngineLoop.s_sceneLoads.Add(op);
            return op;
        }

        internal static void SwitchTo(string sceneName)
        {
            EngineLoop.FlushDestroy();
            foreach (GameObject go in EngineLoop.s_objects.ToArray())
            {
                if (go.m_destroyed || go.m_transform.m_parent != null || !go.IsListed() || go.m_dontDestroy) continue;
                EngineLoop.DestroyNow(go);
            }
            s_activeScene = sceneName;
            Action<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler == null) return;
            try { handler(GetActiveScene(), LoadSceneMode.Single); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Reset()
        {
            s_activeScene = FirstScene;
            sceneLoaded = null;
        }
    }
}
