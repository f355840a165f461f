// Part of the Unity engine stand-in: what Instantiate copies, and blank placeholders for missing engine objects.
// Copied like Unity's serialization: public or [SerializeField] fields, not static, readonly or [NonSerialized], of a
// serializable type (primitives, enums, strings, structs of the engine or marked [Serializable], UnityEngine.Object
// references, [Serializable] classes, arrays and List<T> of those). In the engine stand-in's own components every such
// field counts, private ones too. References to objects inside the copied hierarchy point to the copies; other
// fields keep their initializer values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component) srcRoot = ((Component)original).m_gameObject;
            if (srcRoot == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CopyTree(srcRoot, map, sources);
            foreach (Component src in sources) CopyFields(src, map[src], map);
            root.name = srcRoot.name + "(Clone)";
            Transform rt = root.m_transform, st = srcRoot.m_transform;
            if (parent != null)
            {
                rt.m_parent = parent;
                parent.m_children.Add(rt);
            }
            else
            {
                rt.m_localPosition = st.position;
                rt.m_localRotation = st.rotation;
            }
            root.m_isAsset = false;
            if (root.IsLive()) GameObject.Activate(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject dst = new GameObject(src.name, src.m_transform is RectTransform, map.Count == 0);
            dst.m_activeSelf = src.m_activeSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            Transform s = src.m_transform, d = dst.m_transform;
            d.m_localPosition = s.m_localPosition;
            d.m_localRotation = s.m_localRotation;
            d.m_localScale = s.m_localScale;
            if (s is RectTransform) ((RectTransform)d).m_sizeDelta = ((RectTransform)s).m_sizeDelta;
            map[src] = dst;
            map[s] = d;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = dst;
                if (c is Behaviour) ((Behaviour)copy).m_enabled = ((Behaviour)c).m_enabled;
                dst.m_components.Add(copy);
                if (copy is MonoBehaviour) EngineLoop.s_behaviours.Add((MonoBehaviour)copy);
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in s.m_children)
            {
                GameObject cd = CopyTree(child.m_gameObject, map, sources);
                cd.m_isAsset = false;
                cd.m_transform.m_parent = d;
                d.m_children.Add(cd.m_transform);
            }
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the copy here; Unity's serializer cannot store null for a
            // field of a [Serializable] class and gives the copy a new instance instead.
            if (value == null) return null;
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            if (t.IsArray)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth >= 10) return null;
            object plain = CreatePlain(t);
            foreach (FieldInfo f in SerializedFields(t)) f.SetValue(plain, CopyValue(f.GetValue(value), map, depth + 1));
            return plain;
        }

        internal static object CreatePlain(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        internal static bool IsEngineType(Type t)
        {
            return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>The fields Instantiate copies and a view may set, from the class down to (not into) the engine's base classes.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (s_fields.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (IsSerializable(f.FieldType, 0)) list.Add(f);
                }
            }
            result = list.ToArray();
            s_fields[type] = result;
            return result;
        }

        internal static bool IsSerializable(Type t, int nesting)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return nesting == 0 && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), 1);
            if (IsList(t)) return nesting == 0 && IsSerializable(t.GetGenericArguments()[0], 1);
            bool user = t.Namespace == null || !t.Namespace.StartsWith("System");
            if (t.IsValueType) return !t.IsGenericType && (IsEngineType(t) || (user && t.IsDefined(typeof(SerializableAttribute), false)));
            return t.IsClass && user && !t.IsAbstract && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>A blank stand-in for missing art or a reference a view leaves out: outside the scene (not found, not a root, kept across scenes).</summary>
        internal static Object Placeholder(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(type.Name, type == typeof(RectTransform), false);
                go.m_hidden = true;
                if (type == typeof(GameObject)) return go;
                if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
                return go.AddComponent(type);
            }
            Object o = (Object)CreatePlain(type);
            o.name = "";
            return o;
        }
    }
}
