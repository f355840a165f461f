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

    /// <summary>No mouse on the stand-in (at the origin); one finger, while a drag lasts: it goes down on the EventTrigger
    /// it presses, moves and comes up, and the trigger raises its entries as it goes (logging what they throw, as the
    /// engine's event system does).</summary>
    public static class Input
    {
        static EventSystems.EventTrigger s_pressed;
        static Touch s_touch;

        public static int touchCount { get { return s_pressed == null ? 0 : 1; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || s_pressed == null) throw new ArgumentException("Index out of bounds.");
            return s_touch;
        }

        internal static void FingerDown(EventSystems.EventTrigger on, Vector2 at)
        {
            s_pressed = on;
            s_touch.position = at;
            Raise(on.OnBeginDrag);
        }

        internal static void FingerMove(Vector2 to)
        {
            s_touch.position = to;
            Raise(s_pressed.OnDrag);
        }

        internal static void FingerUp()
        {
            Raise(s_pressed.OnEndDrag);
            s_pressed = null;
        }

        static void Raise(Action<EventSystems.PointerEventData> entry)
        {
            try { entry(new EventSystems.PointerEventData()); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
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
