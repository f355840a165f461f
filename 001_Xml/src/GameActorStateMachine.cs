/*
 * Base of PlayerStateMachine: one action per ActionType and a table of transitions, each guarded
 * by an event. Every fixed frame it moves the actor's physics, takes the first registered
 * transition of the current state whose event holds (the transitions from all states come first),
 * and runs the current action.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GameActorStateMachine : MonoBehaviour
{
    /// <summary>
    /// except is set only for transitions from all states; per-state transitions leave it null.
    /// </summary>
    private class Transition
    {
        public ActionType to;
        public BaseEvent evt;
        public ActionType[] except;
    }

    protected GameActor m_actor;

    private Dictionary<ActionType, BaseAction> m_actions = new Dictionary<ActionType, BaseAction>();
    private Dictionary<ActionType, List<Transition>> m_transitions = new Dictionary<ActionType, List<Transition>>();
    private List<Transition> m_allStatesTransitions = new List<Transition>();
    /// <summary>
    /// Stays None until InitStateMachine forces Run.
    /// </summary>
    private ActionType m_currentState = ActionType.None;
    private BaseAction m_currentAction;

    protected abstract void InitActions();

    protected abstract void InitEventMatrix();

    public abstract bool Jump();

    public abstract bool Attack();

    public void InitStateMachine()
    {
        // m_actor must be set before InitEventMatrix, because GetTransition reads its flags and
        // physics.
        m_actor = GetComponent<GameActor>();
        m_actions.Clear();
        m_transitions.Clear();
        m_allStatesTransitions.Clear();
        // Cleared before the forced Run, so calling this again does not call SetStateEnd on the
        // action that was running before.
        m_currentAction = null;
        InitActions();
        InitEventMatrix();
        SetNewStateForcely(ActionType.Run);
    }

    public void AddAction(BaseAction action)
    {
        // One action per type; a second action of the same type replaces the first.
        m_actions[action.GetActionType()] = action;
    }

    public void AddEventTransition(ActionType from, ActionType to, BaseEvent evt)
    {
        List<Transition> list;
        if (!m_transitions.TryGetValue(from, out list))
        {
            list = new List<Transition>();
            m_transitions.Add(from, list);
        }
        // Transitions are tried in the order they were added, so the first one added wins when
        // several events hold.
        list.Add(GetTransition(to, evt, null));
    }

    public void AddEventTransitionFromAllStates(ActionType to, BaseEvent evt, ActionType[] except)
    {
        m_allStatesTransitions.Add(GetTransition(to, evt, except));
    }

    private Transition GetTransition(ActionType to, BaseEvent evt, ActionType[] except)
    {
        // Every event is given this actor's flags and physics when it is registered, so
        // m_actor.m_flags must already be set.
        evt.m_flags = m_actor.m_flags;
        evt.m_physics = m_actor.m_physics;
        Transition t = new Transition();
        t.to = to;
        t.evt = evt;
        t.except = except;
        return t;
    }

    public void UpdateStateMachine()
    {
        // Physics runs before the events are checked, so the events see the position and the floor
        // state of this step.
        m_actor.m_physics.UpdatePhysics(Time.deltaTime);
        CheckEvents();
        if (m_currentAction != null)
        {
            m_currentAction.SetStateLast();
        }
    }

    /// <summary>
    /// 检测当前状态的事件，满足则切换状态（每次最多切换一次）
    /// </summary>
    public void CheckEvents()
    {
        for (int i = 0; i < m_allStatesTransitions.Count; i++)
        {
            Transition t = m_allStatesTransitions[i];
            bool isExcept = false;
            // A transition is skipped when the current state is in its except list; with except
            // null it applies in every state.
            for (int j = 0; t.except != null && j < t.except.Length; j++)
            {
                if (t.except[j] == m_currentState)
                {
                    isExcept = true;
                }
            }
            if (!isExcept && t.evt.Check())
            {
                SetNewStateForcely(t.to);
                return;
            }
        }
        List<Transition> list;
        if (m_transitions.TryGetValue(m_currentState, out list))
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].evt.Check())
                {
                    SetNewStateForcely(list[i].to);
                    return;
                }
            }
        }
    }

    public ActionType GetCurrentState()
    {
        return m_currentState;
    }

    public void SetNewStateForcely(ActionType state)
    {
        // SetStateEnd and SetStateBegin run even when the state does not change, so re-entering
        // the same state restarts its action. If no action is registered for the state, the state
        // still changes and nothing runs.
        if (m_currentAction != null)
        {
            m_currentAction.SetStateEnd();
        }
        m_currentState = state;
        m_actions.TryGetValue(state, out m_currentAction);
        if (m_currentAction != null)
        {
            m_currentAction.SetStateBegin();
        }
    }
}
