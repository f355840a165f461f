// Part of the Unity engine stand-in: Resources, reading 001_Xml/Resources/<path>.<ext> (copied to the output as Resources/).
// .xml .txt .json .bytes .csv give a TextAsset; .prefab is a view file (see ViewFile.cs) and gives a prefab GameObject,
// outside the scene until instantiated. Each path loads once and the same object comes back after.
// A missing file gives null to Load(path) (as Unity does; the callers check it) and a blank placeholder of the asked
// type to Load(path, type) (an empty TextAsset for TextAsset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_Text = "";

        public TextAsset() { }

        public TextAsset(string text) { m_Text = text ?? ""; }

        public string text { get { return m_Text; } }

        public override string ToString() { return m_Text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;

        public Object asset { get { return m_asset; } }
    }

    public static class Resources
    {
        static readonly string[] s_textExtensions = { ".xml", ".txt", ".json", ".bytes", ".csv" };
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static string s_root;

        /// <summary>AppContext.BaseDirectory/Resources, else the nearest 001_Xml/Resources above it.</summary>
        internal static string Root
        {
            get
            {
                if (s_root != null) return s_root;
                s_root = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(s_root)) return s_root;
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "001_Xml", "Resources");
                    if (Directory.Exists(candidate)) return s_root = candidate;
                }
                return s_root;
            }
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Find(path, systemTypeInstance == typeof(TextAsset));
            if (asset != null && systemTypeInstance != null && !systemTypeInstance.IsInstanceOfType(asset))
            {
                GameObject prefab = asset as GameObject;
                asset = prefab != null && typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.GetComponent(systemTypeInstance) : null;
            }
            if (asset != null || systemTypeInstance == null) return asset;
            string key = "placeholder:" + systemTypeInstance.FullName + ":" + path;
            Object placeholder;
            if (s_loaded.TryGetValue(key, out placeholder) && placeholder != null) return placeholder;
            placeholder = systemTypeInstance == typeof(TextAsset) ? new TextAsset() : Cloner.Placeholder(systemTypeInstance);
            if (placeholder != null) placeholder.name = Path.GetFileName(path);
            s_loaded[key] = placeholder;
            return placeholder;
        }

        /// <summary>Loads at once: the request is done when it is returned.</summary>
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest request = new ResourceRequest();
            request.m_asset = Load(path);
            request.m_isDone = true;
            return request;
        }

        static Object Find(string path, bool textFirst)
        {
            string key = (textFirst ? "text:" : "any:") + path;
            Object cached;
            if (s_loaded.TryGetValue(key, out cached) && cached != null) return cached;
            string file = textFirst ? null : FindFile(path, new string[] { ".prefab" });
            Object asset = null;
            if (file != null)
            {
                asset = ViewFile.Load(file);
            }
            else
            {
                file = FindFile(path, s_textExtensions);
                if (file != null) asset = new TextAsset(File.ReadAllText(file));
            }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                s_loaded[key] = asset;
            }
            return asset;
        }

        /// <summary>The file for a Resources path, matching names without regard to case as Unity does.</summary>
        static string FindFile(string path, string[] extensions)
        {
            string dir = Root;
            string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir)) return null;
                bool last = i == parts.Length - 1;
                string next = null;
                foreach (string entry in last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir))
                {
                    string entryName = Path.GetFileName(entry);
                    if (!last)
                    {
                        if (string.Equals(entryName, parts[i], StringComparison.OrdinalIgnoreCase)) { next = entry; break; }
                        continue;
                    }
                    foreach (string ext in extensions)
                    {
                        if (string.Equals(entryName, parts[i] + ext, StringComparison.OrdinalIgnoreCase))
                        {
                            if (entryName == parts[i] + ext || next == null) next = entry;
                        }
                    }
                }
                if (next == null) return null;
                dir = next;
            }
            return dir;
        }

        internal static void Reset()
        {
            s_loaded.Clear();
        }
    }
}
