// Part of the Unity engine stand-in: GameObject (components, activation with Awake/OnEnable/OnDisable, Find by name or path).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_transform;
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        // On a root object: m_isAsset = a prefab (or a copy being built): no messages, not in the scene.
        // m_hidden = a blank placeholder: alive, but not found by Find/FindObjectOfType, not a scene root, kept on scene switches.
        internal bool m_isAsset;
        internal bool m_hidden;
        internal bool m_dontDestroy;
        int m_layer;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool rectTransform, bool asAsset)
        {
            this.name = name;
            m_isAsset = asAsset;
            m_transform = rectTransform ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            EngineLoop.s_objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        public int layer { get { return m_layer; } set { m_layer = value; } }
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string tag) { return m_tag == tag; }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf) return false;
                Transform p = m_transform.m_parent;
                return p == null ? !m_isAsset : p.gameObject.activeInHierarchy;
            }
        }

        internal GameObject Root()
        {
            Transform t = m_transform;
            while (t.m_parent != null) t = t.m_parent;
            return t.m_gameObject;
        }

        /// <summary>Active in the running world (scene or placeholder), so it gets messages.</summary>
        internal bool IsLive() { return !m_destroyed && activeInHierarchy; }

        /// <summary>Part of the scene: seen by Find, FindObjectOfType and the root listing.</summary>
        internal bool IsListed()
        {
            GameObject r = Root();
            return !m_destroyed && !r.m_isAsset && !r.m_hidden;
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool wasLive = IsLive();
            m_activeSelf = value;
            bool nowLive = IsLive();
            if (wasLive != nowLive)
            {
                if (nowLive) Activate(this);
                else Deactivate(this);
            }
        }

        /// <summary>Awake (first time) and OnEnable for every component of an object that became active, then its active children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed || !go.IsLive()) continue;
                if (!mb.m_awoken)
                {
                    mb.m_awoken = true;
                    EngineLoop.Send(mb, "Awake");
                }
                if (mb.m_enabled && go.IsLive()) mb.SetLive(true);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                if (child.m_gameObject.m_activeSelf && child.m_gameObject.IsLive()) Activate(child.m_gameObject);
            }
        }

        /// <summary>OnDisable for the live components of an object that became inactive, and of all its children (also those
        /// hidden meanwhile, by an OnDisable above them); their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                mb.SetLive(false);
                EngineLoop.StopCoroutines(mb, null);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                Deactivate(child.m_gameObject);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the components named by [RequireComponent] first; Awake and OnEnable run inside the call on an active object.</summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new Type[] { req.m_Type0 })
                {
                    if (t == typeof(RectTransform)) MakeRectTransform();
                    else if (GetComponent(t) == null) AddComponent(t);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                EngineLoop.s_behaviours.Add(mb);
                if (IsLive())
                {
                    mb.m_awoken = true;
                    EngineLoop.Send(mb, "Awake");
                    if (mb.m_enabled && IsLive()) mb.SetLive(true);
                }
            }
            return c;
        }

        /// <summary>Replaces the Transform by a RectTransform keeping its place and values (UI components need one).</summary>
        internal void MakeRectTransform()
        {
            if (m_transform is RectTransform) return;
            Transform old = m_transform;
            RectTransform rt = new RectTransform();
            rt.m_gameObject = this;
            rt.m_localPosition = old.m_localPosition;
            rt.m_localRotation = old.m_localRotation;
            rt.m_localScale = old.m_localScale;
            rt.m_parent = old.m_parent;
            rt.m_children.AddRange(old.m_children);
            foreach (Transform child in rt.m_children) child.m_parent = rt;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            m_components[m_components.IndexOf(old)] = rt;
            m_transform = rt;
            old.m_destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T) return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            if (!m_activeSelf) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_transform.m_children)
            {
                found = child.m_gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Includes the object itself; objects that are not active (and what is under them) are skipped.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(this, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> list)
        {
            if (!go.m_activeSelf) return;
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && c is T) list.Add((T)(object)c);
            }
            foreach (Transform child in go.m_transform.m_children) CollectInChildren(child.m_gameObject, list);
        }

        /// <summary>Calls the method on every MonoBehaviour of this object (any access level), as the device's message to Unity does.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed) continue;
                MethodInfo m = EngineLoop.FindMethod(mb.GetType(), methodName, value == null ? -1 : 1);
                if (m == null) continue;
                received = true;
                EngineLoop.Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active scene object by name, or by path ("Managers/GroundManager"; a leading '/' means from a root).</summary>
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.s_objects.ToArray())
            {
                if (!go.IsListed() || !go.activeInHierarchy) continue;
                Transform t = go.m_transform;
                bool match = true;
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    if (t == null || t.m_gameObject.name != parts[i]) { match = false; break; }
                    t = t.m_parent;
                }
                if (match && (!fromRoot || t == null)) return go;
            }
            return null;
        }
    }
}
