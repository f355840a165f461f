/*
 * Passes game events to the handlers registered under an event name; an event is sent under the
 * name of its class (typeof(E).Name).
 */
using System.Collections.Generic;

public delegate void LGameEventHandler(object sender, LGameEvent e);

public static class LGameEventDispatcher
{
    private static Dictionary<string, LGameEventHandler> m_handlers = new Dictionary<string, LGameEventHandler>();

    public static void addListener(string eventName, LGameEventHandler handler)
    {
        LGameEventHandler handlers = null;
        m_handlers.TryGetValue(eventName, out handlers);
        m_handlers[eventName] = handlers + handler;
    }

    public static void removeListener(string eventName, LGameEventHandler handler)
    {
        LGameEventHandler handlers = null;
        if (m_handlers.TryGetValue(eventName, out handlers))
        {
            m_handlers[eventName] = handlers - handler;
        }
    }

    public static void dispatchEvent(object sender, LGameEvent e)
    {
        LGameEventHandler handlers = null;
        if (m_handlers.TryGetValue(e.GetType().Name, out handlers) && handlers != null)
        {
            handlers(sender, e);
        }
    }
}
