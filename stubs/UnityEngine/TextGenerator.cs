// Stand-in of the Unity engine written for this project: text layout types used by the UI. No
// glyphs exist: each character is one fontSize wide, laid out on one line from the top-left.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector4 uv0;
    }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    // Named only in the project's delegate registrations.
    public struct UICharInfo
    {
    }

    public struct UILineInfo
    {
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    public sealed class TextGenerator
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();

        public IList<UIVertex> verts
        {
            get { return m_Verts; }
        }

        // Four vertices per character, and the closing four Unity adds after the last one.
        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context)
        {
            m_Verts.Clear();
            float size = settings.fontSize;
            float left = -settings.pivot.x * settings.generationExtents.x;
            float top = (1f - settings.pivot.y) * settings.generationExtents.y;
            int count = str == null ? 0 : str.Length;
            for (int i = 0; i <= count; i++)
            {
                float x = left + i * size;
                AddVertex(new Vector3(x, top));
                AddVertex(new Vector3(x + size, top));
                AddVertex(new Vector3(x + size, top - size));
                AddVertex(new Vector3(x, top - size));
            }
            return true;
        }

        void AddVertex(Vector3 position)
        {
            UIVertex v = new UIVertex();
            v.position = position;
            m_Verts.Add(v);
        }
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }

        public int horizontal
        {
            get { return left + right; }
        }

        public int vertical
        {
            get { return top + bottom; }
        }
    }
}
