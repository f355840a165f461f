// Part of the Unity engine stand-in: UnityEngine.Events and UnityEngine.EventSystems, plain.

namespace UnityEngine.Events
{
    // No listeners: the game adds none in code, and no view sets any.
    public class UnityEvent
    {
        public void Invoke() { }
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
