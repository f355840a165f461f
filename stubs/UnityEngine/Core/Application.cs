// Part of the Unity engine stand-in: Application (an Android phone, not the editor), Screen, SystemInfo, Input, Touch, LayerMask.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }

        /// <summary>Path.Combine(AppContext.BaseDirectory, "persistent"), created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Raised when the application quits; the host ends the program on it.</summary>
        public static event Action quitting;

        /// <summary>Saves PlayerPrefs, then raises quitting.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            quitting?.Invoke();
        }

        /// <summary>The old scene API: the switch happens at the start of a later frame once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            return SceneManager.LoadSceneAsync(name);
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            Console.Out.WriteLine(type == LogType.Log ? condition : "[" + type + "] " + condition);
            LogCallback handler = logMessageReceived;
            if (handler == null) return;
            try { handler(condition, stackTrace, type); }
            catch (Exception e) { Console.Out.WriteLine("[Exception] in a log handler: " + e.Message); }
        }

        internal static void Reset()
        {
            logMessageReceived = null;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        static string s_deviceId;

        /// <summary>Made once and kept in persistentDataPath/device-id.txt, so it stays the same across runs.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_deviceId != null) return s_deviceId;
                string file = Path.Combine(Application.persistentDataPath, "device-id.txt");
                if (File.Exists(file)) s_deviceId = File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(s_deviceId))
                {
                    s_deviceId = Guid.NewGuid().ToString("N");
                    File.WriteAllText(file, s_deviceId);
                }
                return s_deviceId;
            }
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>No finger or mouse on the stand-in: no touches, the mouse at the origin.</summary>
    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }
    }

    public struct LayerMask
    {
        // The layer table of the game's project: Unity's built-in layers and the ones the code names.
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Player", "Monster", "ChiLun", "PlayerSkill", "Road", "Boss" };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(s_names, layerName);
        }
    }
}
