// Part of the Unity engine stand-in: coroutines and what they can wait on (null, WaitForSeconds,
// WaitForEndOfFrame, a nested IEnumerator or Coroutine, an AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Resume runs a routine to its next yield and turns what it yielded into a Wait kind plus a
    /// frame or time, which EngineLoop polls through the shared s_coroutines list. A yielded
    /// IEnumerator becomes its own Coroutine, run at once, which the outer one waits on. Finish
    /// resumes those waiters inside the same call, while Stop leaves them waiting.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        /// <summary>Counts scaled time: never ends while Time.timeScale is 0.</summary>
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, Inner, Operation }

        internal readonly MonoBehaviour m_owner;
        internal readonly string m_methodName;
        readonly IEnumerator m_routine;
        internal bool m_done;
        internal Wait m_wait;
        internal int m_frame;
        internal float m_until;
        internal AsyncOperation m_operation;
        readonly List<Coroutine> m_waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            m_routine = routine;
            m_methodName = methodName;
        }

        /// <summary>Runs the routine up to its next yield and records what it waits on.</summary>
        internal void Resume()
        {
            if (m_done) return;
            m_wait = Wait.None;
            object current;
            try
            {
                if (!m_routine.MoveNext())
                {
                    Finish();
                    return;
                }
                current = m_routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish();
                return;
            }
            m_frame = Time.frameCount;
            if (current is IEnumerator)
            {
                Coroutine inner = new Coroutine(m_owner, (IEnumerator)current, null);
                EngineLoop.s_coroutines.Add(inner);
                inner.Resume();
                current = inner;
            }
            if (current is Coroutine)
            {
                Coroutine inner = (Coroutine)current;
                if (inner.m_done) m_wait = Wait.NextFrame;
                else
                {
                    m_wait = Wait.Inner;
                    inner.m_waiters.Add(this);
                }
            }
            else if (current is AsyncOperation)
            {
                m_wait = Wait.Operation;
                m_operation = (AsyncOperation)current;
            }
            else if (current is WaitForSeconds)
            {
                m_wait = Wait.Seconds;
                m_until = Time.time + ((WaitForSeconds)current).m_Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                m_wait = Wait.EndOfFrame;
                if (EngineLoop.s_inEndOfFrame) m_frame++;
                else m_frame--;
            }
            else m_wait = Wait.NextFrame;
        }

        /// <summary>Ends the routine; the routines waiting on it go on at once.</summary>
        internal void Finish()
        {
            if (m_done) return;
            m_done = true;
            EngineLoop.s_coroutines.Remove(this);
            foreach (Coroutine waiter in m_waiters.ToArray())
            {
                if (!waiter.m_done && waiter.m_wait == Wait.Inner) waiter.Resume();
            }
            m_waiters.Clear();
        }

        /// <summary>Stopped from outside: no waiter goes on.</summary>
        internal void Stop()
        {
            m_done = true;
            EngineLoop.s_coroutines.Remove(this);
            m_waiters.Clear();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_isDone;
        internal bool m_allowSceneActivation = true;
        internal string m_sceneName;

        public AsyncOperation() { }

        public bool isDone { get { return m_isDone; } }

        /// <summary>A scene load reports 0.9 at once while it waits for allowSceneActivation, then 1 once switched.</summary>
        public float progress { get { return m_isDone ? 1f : 0.9f; } }

        public bool allowSceneActivation
        {
            get { return m_allowSceneActivation; }
            set { m_allowSceneActivation = value; }
        }
    }
}
