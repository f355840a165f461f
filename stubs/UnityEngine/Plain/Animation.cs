// Part of the Unity engine stand-in: animation, plain. Parameters are kept; no clip is played, but the clip events
// that a view binds to a state are sent (see Animator).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    // A curve edited in the inspector; the game only declares fields of this type.
    public class AnimationCurve
    {
    }

    /*
     * The model of states, kept plain and predictable for tests:
     * - The base layer is always in one state. Setting a parameter to a value it does not already
     *   hold (SetInteger, SetBool) or setting a trigger (SetTrigger) enters a new state at once,
     *   as the controller's transition on that parameter would; the new state's time starts at 0.
     * - Every state lasts 1 s: normalizedTime grows with Time.time (scaled time, so it stops while
     *   timeScale is 0) while the Animator is enabled on an active object, and reaches 1 when the
     *   state has played once (it keeps growing, as in Unity for a looping clip). The time is taken
     *   up when the state is read, counting the time since the last read only if the Animator is
     *   playing then (the frame loop reads it each frame only for an Animator with clip events, below).
     * - The controller asset that names the states is not simulated. The stand-in knows that a
     *   state was entered but not what the asset calls it, so IsName takes any non-empty name to be
     *   the current state's name (the state a caller asks about is the one its parameter entered);
     *   an empty name never matches.
     * - Clip events: a view lists them on the Animator, as the clips of the controller hold them:
     *   "events": [ {"state": "StateI=10 IsOnMount=true", "time": 0.15, "method": "AnimationLaunchBulletEve"} ]
     *   where "state" is the parameter values (ints or bools, space-separated, all must hold) that put the current
     *   state in play, and "time" is the normalized time into it. Each frame, after Update and its coroutines and
     *   before LateUpdate, an enabled Animator on an active object sends the method of every event whose state holds
     *   and whose time the state passed in that frame (on every pass of a state that plays on) to the components of
     *   its object, as the engine's animation event (one that returns IEnumerator starts as a coroutine).
     */
    public class Animator : Behaviour
    {
        const float StateLength = 1f;

        [Serializable]
        class ClipEvent
        {
            public string state;
            public float time;
            public string method;
        }

        static readonly List<Animator> s_animators = new List<Animator>();

        readonly Dictionary<int, int> m_integers = new Dictionary<int, int>();
        readonly Dictionary<int, bool> m_bools = new Dictionary<int, bool>();
        float m_stateTime;
        float m_lastTime;
        ClipEvent[] events;
        float m_eventTime;

        public Animator()
        {
            s_animators.Add(this);
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        // A stable hash of the name (FNV-1a), so the same name always gives the same id.
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        public void SetInteger(string name, int value)
        {
            SetInteger(StringToHash(name), value);
        }

        public void SetInteger(int id, int value)
        {
            int old;
            if (!m_integers.TryGetValue(id, out old) || old != value)
            {
                m_integers[id] = value;
                EnterState();
            }
        }

        public void SetBool(string name, bool value)
        {
            int id = StringToHash(name);
            bool old;
            if (!m_bools.TryGetValue(id, out old) || old != value)
            {
                m_bools[id] = value;
                EnterState();
            }
        }

        public void SetTrigger(string name)
        {
            EnterState();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            TakeUpTime();
            return new AnimatorStateInfo(m_stateTime / StateLength);
        }

        bool TakeUpTime()
        {
            bool playing = enabled && gameObject.activeInHierarchy;
            if (playing)
            {
                m_stateTime += Time.time - m_lastTime;
            }
            m_lastTime = Time.time;
            return playing;
        }

        void EnterState()
        {
            m_stateTime = 0f;
            m_eventTime = 0f;
            m_lastTime = Time.time;
        }

        /// <summary>The frame's clip events of every Animator (called by the frame loop).</summary>
        internal static void SendClipEvents()
        {
            // a view or Instantiate gives an Animator its events before any frame runs
            s_animators.RemoveAll(a => a.m_destroyed || a.events == null || a.events.Length == 0);
            foreach (Animator a in s_animators.ToArray())
            {
                if (a.m_destroyed || !a.TakeUpTime()) continue;
                float from = a.m_eventTime / StateLength, to = a.m_stateTime / StateLength;
                a.m_eventTime = a.m_stateTime;
                foreach (ClipEvent e in a.events)
                {
                    for (float k = Mathf.Floor(from - e.time) + 1; e.time + k <= to && a.Holds(e.state); k++) a.Send(e.method);
                }
            }
        }

        bool Holds(string state)
        {
            foreach (string condition in state.Split(' '))
            {
                string[] pair = condition.Split('=');
                int id = StringToHash(pair[0]), i;
                bool b;
                if (!(m_integers.TryGetValue(id, out i) ? i.ToString() == pair[1] : m_bools.TryGetValue(id, out b) && (b ? "true" : "false") == pair[1])) return false;
            }
            return true;
        }

        void Send(string method)
        {
            bool received = false;
            foreach (Component c in m_gameObject.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                MethodInfo m = mb == null || mb.m_destroyed ? null : EngineLoop.FindMethod(mb.GetType(), method, 0);
                if (m == null) continue;
                received = true;
                IEnumerator routine = EngineLoop.Call(mb, m, null) as IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
            }
            if (!received) Debug.LogError("AnimationEvent '" + method + "' has no receiver! Are you missing a component?");
        }
    }

    public struct AnimatorStateInfo
    {
        readonly float m_normalizedTime;
        readonly bool m_valid;

        internal AnimatorStateInfo(float normalizedTime)
        {
            m_normalizedTime = normalizedTime;
            m_valid = true;
        }

        public float normalizedTime { get { return m_normalizedTime; } }

        // See the model above Animator: any non-empty name is the current state's.
        public bool IsName(string name)
        {
            return m_valid && !string.IsNullOrEmpty(name);
        }
    }
}
