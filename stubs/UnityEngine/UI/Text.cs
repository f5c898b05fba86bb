// Part of the Unity engine stand-in written for this project: UnityEngine.UI.Text as a state holder;
// its preferred size is a plain estimate (characters x fontSize), no glyphs are laid out.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        protected string m_Text = string.Empty;
        protected bool m_DisableFontTextureRebuiltCallback = false;

        [SerializeField] private Font m_Font;
        private int m_FontSize = 14;
        private FontStyle m_FontStyle = FontStyle.Normal;
        private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        private TextGenerator m_TextCache;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text))
                    {
                        return;
                    }
                    m_Text = "";
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public Font font
        {
            get { return m_Font; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (m_TextCache == null)
                {
                    m_TextCache = new TextGenerator();
                }
                return m_TextCache;
            }
        }

        // No canvas scaling.
        public float pixelsPerUnit
        {
            get { return 1f; }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // Only extents, font size and pivot are filled in, while Unity also copies the font,
            // colour, style, alignment, line spacing, rich-text, overflow and scale settings from
            // the component.
            TextGenerationSettings settings = new TextGenerationSettings();
            settings.generationExtents = extents;
            settings.fontSize = m_FontSize;
            settings.pivot = rectTransform.pivot;
            return settings;
        }

        // Widest line, each character one fontSize wide.
        public virtual float preferredWidth
        {
            get
            {
                int widest = 0;
                foreach (string line in m_Text.Split('\n'))
                {
                    widest = Mathf.Max(widest, line.Length);
                }
                return widest * m_FontSize;
            }
        }

        // One fontSize per line, lines wrapped at the rect's width.
        public virtual float preferredHeight
        {
            get
            {
                float width = rectTransform.rect.width;
                int lines = 0;
                foreach (string line in m_Text.Split('\n'))
                {
                    float lineWidth = line.Length * m_FontSize;
                    lines += width > 0f && lineWidth > width ? Mathf.CeilToInt(lineWidth / width) : 1;
                }
                return lines * m_FontSize;
            }
        }
    }
}
