// Part of the Unity engine stand-in: UnityEngine.Object (null-equality of destroyed objects, Instantiate, Destroy).
using System;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_destroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && c.m_gameObject != null ? c.m_gameObject.name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.m_gameObject != null) c.m_gameObject.name = value;
                else m_Name = value;
            }
        }

        /// <summary>Destroyed objects (and missing ones) compare equal to null, as in Unity.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.m_destroyed;
            bool yNull = (object)y == null || y.m_destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return exists != null; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent);
        }

        /// <summary>Deferred: the object goes after the current phase of the frame (OnDisable, then OnDestroy).</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            EngineLoop.s_pendingDestroy.Add(obj);
        }

        /// <summary>Keeps a root object (or the root object of a component) through scene switches.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_dontDestroy = true;
        }

        /// <summary>The first active loaded object of the type (scene objects only).</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineLoop.s_objects.ToArray())
            {
                if (go.m_destroyed || !go.IsListed() || !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) return go;
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }
}
