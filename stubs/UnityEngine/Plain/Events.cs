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
            if (GetPersistentEventCount() > 0) InvokePersistent();
            foreach (UnityAction call in m_listeners.ToArray()) call();
        }

        void InvokePersistent()
        {
            Object target = GetPersistentTarget(0);
            if (target == null) throw new System.MissingMemberException("no component for " + m_method);
            int count = m_argument == null ? 0 : 1;
            System.Reflection.MethodInfo method = System.Array.Find(target.GetType().GetMethods(),
                m => m.Name == GetPersistentMethodName(0) && m.GetParameters().Length == count);
            if (method == null) throw new System.MissingMethodException(m_method + " with " + count + " arguments");
            object[] args = count == 0 ? new object[0]
                : new[] { System.Convert.ChangeType(m_argument, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            method.Invoke(target, args);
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
}
