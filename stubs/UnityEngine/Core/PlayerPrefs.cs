// Part of the Unity engine stand-in: PlayerPrefs, kept in memory and written by Save() (and Application.Quit) to
// persistentDataPath/PlayerPrefs.json, which is read back on the first use and by EngineLoop.Reset.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_strings;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_strings == null) Reload();
                return s_strings;
            }
        }

        internal static void Reload()
        {
            s_strings = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            Dictionary<string, string> saved = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
            if (saved != null) s_strings = saved;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int result;
            // Ints are stored as text, so GetInt parses any stored string and GetString returns an
            // int's digits; Unity keeps the types apart and gives the default on a mismatch.
            return Values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
