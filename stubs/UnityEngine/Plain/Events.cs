// Part of the Unity engine stand-in: UnityEngine.Events and UnityEngine.EventSystems, plain.

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // A persistent call, as the inspector binds one and a view writes it (a Button's onClick): the handler
    // "Class.Method", run with the argument the view fixes, if any, on that class's component of the target object or
    // the nearest above it that has one. The target is the view's, else the object that holds the event. Listeners
    // added in code run after it.
    [System.Serializable]
    public class UnityEvent
    {
        internal string m_method;
        internal string m_argument;
        internal GameObject m_target;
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
            for (Transform t = (m_target ?? m_holder).transform; t != null && type != null; t = t.parent)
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
            System.Reflection.MethodInfo method = System.Array.Find(target.GetType().GetMethods(), m => m.Name == GetPersistentMethodName(0)
                && (m.GetParameters().Length == count || (count == 0 && m.GetParameters().Length == 1 && m.GetParameters()[0].IsOptional)));
            if (method == null) throw new System.MissingMethodException(m_method + " with " + count + " arguments");
            System.Reflection.ParameterInfo[] ps = method.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length > 0) args[0] = count == 0 ? ps[0].DefaultValue : Convert(m_argument, ps[0].ParameterType);
            method.Invoke(target, args);
        }

        static object Convert(string text, System.Type type)
        {
            if (type.IsEnum) return System.Enum.Parse(type, text);
            return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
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
