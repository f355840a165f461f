// Part of the Unity engine stand-in: UnityEngine.Events and UnityEngine.EventSystems, plain.

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // A persistent call, as the inspector binds one and a view writes it (a Button's onClick): the handler
    // "Class.Method", run with the argument the view fixes, if any, on that class's component of the object that holds
    // the event or the nearest above it that has one. Listeners added in code run after it.
    [System.Serializable]
    public class UnityEvent
    {
        internal string m_method;
        internal string m_argument;
        internal GameObject m_holder;
        readonly System.Collections.Generic.List<UnityAction> m_listeners = new System.Collections.Generic.List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_listeners.Add(call);
        }

        /// <summary>Whether a tap runs that handler ("Class.Method"), bound in the view or added in code.</summary>
        internal bool Runs(string handler)
        {
            return m_method == handler || m_listeners.Exists(l => l.Method.DeclaringType.Name + "." + l.Method.Name == handler);
        }

        public int GetPersistentEventCount()
        {
            return string.IsNullOrEmpty(m_method) ? 0 : 1;
        }

        public string GetPersistentMethodName(int index)
        {
            return m_method.Substring(m_method.LastIndexOf('.') + 1);
        }

        public Object GetPersistentTarget(int index)
        {
            System.Type type = ViewFile.FindType(m_method.Substring(0, m_method.LastIndexOf('.')));
            for (Transform t = m_holder.transform; t != null && type != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public void Invoke()
        {
            if (GetPersistentEventCount() > 0) InvokePersistent(null);
            foreach (UnityAction call in m_listeners.ToArray()) call();
        }

        /// <summary>The bound handler, with the event's own arguments if it has them, else with the one the view fixes.</summary>
        internal void InvokePersistent(object[] given)
        {
            Object target = GetPersistentTarget(0);
            if (target == null) throw new System.MissingMemberException("no component for " + m_method);
            int count = given != null ? given.Length : m_argument == null ? 0 : 1;
            System.Reflection.MethodInfo method = System.Array.Find(target.GetType().GetMethods(),
                m => m.Name == GetPersistentMethodName(0) && m.GetParameters().Length == count);
            if (method == null) throw new System.MissingMethodException(m_method + " with " + count + " arguments");
            object[] args = given ?? (count == 0 ? new object[0]
                : new[] { System.Convert.ChangeType(m_argument, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
            method.Invoke(target, args);
        }
    }

    // An event raised with its data (an EventTrigger's entry): the bound handler takes it as its argument.
    [System.Serializable]
    public class UnityEvent<T0> : UnityEvent
    {
        public void Invoke(T0 arg0)
        {
            if (GetPersistentEventCount() > 0) InvokePersistent(new object[] { arg0 });
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IPointerDownHandler
    {
    }

    public interface IPointerUpHandler
    {
    }

    public interface IPointerExitHandler
    {
    }

    // An EventTrigger. Its view writes the inspector's drag entries as "beginDrag", "drag" and "endDrag": "Class.Method";
    // each handler runs with the event's BaseEventData on that component of the trigger's object or the nearest above it
    // that has one. The one finger of a drag raises them (Input): begin-drag as it goes down on the trigger, drag as it
    // moves, end-drag as it comes up; the touch is in Input meanwhile.
    public class EventTrigger : MonoBehaviour
    {
        [System.Serializable]
        public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData>
        {
        }

        TriggerEvent m_beginDrag = new TriggerEvent();
        TriggerEvent m_drag = new TriggerEvent();
        TriggerEvent m_endDrag = new TriggerEvent();

        TriggerEvent beginDrag { get { return Entry(m_beginDrag); } }
        TriggerEvent drag { get { return Entry(m_drag); } }
        TriggerEvent endDrag { get { return Entry(m_endDrag); } }

        TriggerEvent Entry(TriggerEvent entry)
        {
            entry.m_holder = gameObject;
            return entry;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            beginDrag.Invoke(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            drag.Invoke(eventData);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            endDrag.Invoke(eventData);
        }
    }
}
