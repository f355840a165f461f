// Part of the Unity engine stand-in: the frame driver (the only entry that is not Unity API) and the world it runs.
// A frame, in Unity's order: pending scene switch, Start, FixedUpdate (0.02 s steps of scaled time), Update,
// coroutines, contacts (Contacts.cs), the Animators' clip events (Animation.cs), LateUpdate, OnGUI, WaitForEndOfFrame coroutines; Destroy requests are carried out after each phase.
// An exception thrown by a game message is logged with Debug.LogException and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> s_pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> s_sceneLoads = new List<AsyncOperation>();
        internal static bool s_inEndOfFrame;

        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Runs frames of 1/30 s for that much time (at least one frame).</summary>
        public static void Step(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs exactly one frame.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            RunSceneLoads();
            RunStarts();
            while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1E-5f)
            {
                Time.s_fixedTime += Time.fixedDeltaTime;
                Time.s_inFixedStep = true;
                try
                {
                    foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (Runs(mb)) Send(mb, "FixedUpdate");
                }
                finally { Time.s_inFixedStep = false; }
                FlushDestroy();
            }
            RunStarts();
            foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (Runs(mb)) Send(mb, "Update");
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (!OwnerRuns(c)) { c.Stop(); continue; }
                if (Ready(c)) c.Resume();
            }
            FlushDestroy();
            // Start runs before an object's first contacts, as in Unity
            RunStarts();
            Contacts.Run();
            FlushDestroy();
            Animator.SendClipEvents();
            FlushDestroy();
            foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (Runs(mb)) Send(mb, "LateUpdate");
            FlushDestroy();
            foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (Runs(mb)) Send(mb, "OnGUI");
            s_inEndOfFrame = true;
            try
            {
                foreach (Coroutine c in s_coroutines.ToArray())
                {
                    if (c.m_done || c.m_wait != Coroutine.Wait.EndOfFrame) continue;
                    if (!OwnerRuns(c)) { c.Stop(); continue; }
                    if (Time.frameCount >= c.m_frame) c.Resume();
                }
            }
            finally { s_inEndOfFrame = false; }
            FlushDestroy();
        }

        /// <summary>A fresh start for tests: the live objects quit (OnDisable, OnDestroy), then every object goes, time and pending work are cleared, PlayerPrefs reloaded from its file.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed && go.m_transform.m_parent == null) DestroyNow(go);
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingDestroy.Clear();
            foreach (Coroutine c in s_coroutines.ToArray()) c.Stop();
            s_coroutines.Clear();
            s_sceneLoads.Clear();
            s_inEndOfFrame = false;
            Contacts.Reset();
            Time.Reset();
            Resources.Reset();
            SceneManager.Reset();
            Application.Reset();
            PlayerPrefs.Reload();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return mb.m_live && mb.m_started && !mb.m_destroyed;
        }

        static bool OwnerRuns(Coroutine c)
        {
            return !c.m_owner.m_destroyed && c.m_owner.m_gameObject != null && c.m_owner.m_gameObject.IsLive();
        }

        static bool Ready(Coroutine c)
        {
            switch (c.m_wait)
            {
                case Coroutine.Wait.NextFrame: return Time.frameCount > c.m_frame;
                case Coroutine.Wait.Seconds: return Time.frameCount > c.m_frame && Time.time >= c.m_until;
                case Coroutine.Wait.Operation: return Time.frameCount > c.m_frame && c.m_operation.isDone;
                default: return false;
            }
        }

        /// <summary>Start once, before the first Update, for enabled components of active objects (IEnumerator Start runs as a coroutine).</summary>
        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_started || !mb.m_live || mb.m_destroyed) continue;
                    mb.m_started = true;
                    any = true;
                    MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
                    if (m == null) continue;
                    IEnumerator routine = Call(mb, m, null) as IEnumerator;
                    if (routine != null) mb.StartCoroutine(routine);
                }
                if (!any) break;
            }
        }

        /// <summary>Carries out the Destroy requests: OnDisable, then OnDestroy, then the object compares equal to null.</summary>
        internal static void FlushDestroy()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] batch = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.m_destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.m_transform.m_parent != null) go.m_transform.m_parent.m_children.Remove(go.m_transform);
                DestroyTree(go);
                return;
            }
            Component c = o as Component;
            if (c is Transform)
            {
                if (c.m_gameObject != null) DestroyNow(c.m_gameObject);
                return;
            }
            if (c != null)
            {
                DestroyComponent(c);
                if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
                return;
            }
            o.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.m_transform.m_children.ToArray()) DestroyTree(child.m_gameObject);
            go.m_destroyed = true;
            s_objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.SetLive(false);
                if (mb.m_awoken) Send(mb, "OnDestroy");
                StopCoroutines(mb, null);
                s_behaviours.Remove(mb);
            }
            c.m_destroyed = true;
        }

        /// <summary>Stops the owner's coroutines: all of them, or those started by that method name.</summary>
        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_owner == owner && (methodName == null || c.m_methodName == methodName)) c.Stop();
            }
        }

        static void RunSceneLoads()
        {
            foreach (AsyncOperation op in s_sceneLoads.ToArray())
            {
                if (!op.m_allowSceneActivation || op.m_isDone) continue;
                s_sceneLoads.Remove(op);
                SceneManager.SwitchTo(op.m_sceneName);
                op.m_isDone = true;
            }
        }

        /// <summary>Calls a message by name if the class (or a base) declares it, at any access level.</summary>
        internal static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            return m == null ? null : Call(mb, m, null);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>The method of that name on the type or its bases (most derived first); paramCount -1 means 0 or 1.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            (Type, string, int) key = (type, name, paramCount);
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (paramCount == -1 ? n <= 1 : n == paramCount) { found = m; break; }
                }
                if (found != null) break;
            }
            s_methods[key] = found;
            return found;
        }
    }
}
