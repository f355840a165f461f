// Part of the Unity engine stand-in: animation, plain. Parameters are kept; no clip is played.
using System.Collections.Generic;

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
     *   playing then (the engine's frame loop drives MonoBehaviours only).
     * - The controller asset that names the states is not simulated. The stand-in knows that a
     *   state was entered but not what the asset calls it, so IsName takes any non-empty name to be
     *   the current state's name (the state a caller asks about is the one its parameter entered);
     *   an empty name never matches.
     */
    public class Animator : Behaviour
    {
        const float StateLength = 1f;

        readonly Dictionary<int, int> m_integers = new Dictionary<int, int>();
        readonly Dictionary<int, bool> m_bools = new Dictionary<int, bool>();
        float m_stateTime;
        float m_lastTime;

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
            if (enabled && gameObject.activeInHierarchy)
            {
                m_stateTime += Time.time - m_lastTime;
            }
            m_lastTime = Time.time;
            return new AnimatorStateInfo(m_stateTime / StateLength);
        }

        void EnterState()
        {
            m_stateTime = 0f;
            m_lastTime = Time.time;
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
