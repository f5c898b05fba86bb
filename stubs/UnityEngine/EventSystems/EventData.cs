// Part of the Unity engine stand-in written for this project: UnityEngine.EventSystems
// event data as plain values.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0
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
