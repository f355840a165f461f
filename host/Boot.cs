// The start: what Unity does before the game's code runs. It creates each scene's root objects from the views in
// Resources/Scenes/<scene>/ (in file-name order) when the scene comes up, the first scene ("start") at once.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Boot
{
    public const string FirstScene = "start";

    public static void Start()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        EngineLoop.Reset();
        // Unity loads the game's scripts before the first scene: the views name their classes.
        AppDomain.CurrentDomain.Load(typeof(UImgr).Assembly.GetName());
        AppDomain.CurrentDomain.Load(typeof(LAldenia).Assembly.GetName());
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        CreateRoots(FirstScene);
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        CreateRoots(scene.name);
    }

    static void CreateRoots(string scene)
    {
        string dir = Path.Combine(ResourcesRoot(), "Scenes", scene);
        if (!Directory.Exists(dir)) return;
        string[] files = Directory.GetFiles(dir, "*.prefab");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            GameObject prefab = (GameObject)Resources.Load("Scenes/" + scene + "/" + Path.GetFileNameWithoutExtension(file));
            GameObject go = (GameObject)Object.Instantiate(prefab);
            go.name = prefab.name;
        }
    }

    static string ResourcesRoot()
    {
        string copied = Path.Combine(AppContext.BaseDirectory, "Resources");
        if (Directory.Exists(copied)) return copied;
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            string src = Path.Combine(d.FullName, "001_Xml", "Resources");
            if (Directory.Exists(src)) return src;
        }
        return copied;
    }
}
