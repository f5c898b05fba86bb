// Stand-in of the Unity engine written for this project: the immediate-mode GUI types, as value
// holders (nothing is drawn; OnGUI is never called).
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
        public Texture2D background { get; set; }
    }

    public sealed class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }

    // No system clipboard here: Copy keeps nothing.
    public class TextEditor
    {
        public string text { get; set; } = "";

        public void OnFocus()
        {
        }

        public void Copy()
        {
        }
    }
}
