// Part of the Unity engine stand-in written for this project: UnityEngine.EventSystems
// event data as plain values, and the EventSystem component they belong to.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
    }

    public class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem)
            : base(eventSystem)
        {
        }

        public GameObject pointerEnter { get; set; }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public InputButton button { get; set; }

        // No raycaster runs, so no camera pressed the pointer (as for a screen-space overlay canvas).
        public Camera pressEventCamera
        {
            get { return null; }
        }
    }
}
