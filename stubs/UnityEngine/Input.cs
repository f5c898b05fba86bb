// Stand-in of the Unity engine written for this project: input. Nothing is pressed or touched and the
// mouse stays at zero; there is no IMGUI event outside OnGUI, so Event.current is null.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        R = 114,
        T = 116,
        Y = 121
    }

    public static class Input
    {
        public static int touchCount
        {
            get { return 0; }
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3
    }

    public sealed class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }
}
