// Part of the Unity engine stand-in written for this project: UnityEngine.UI.Image and RawImage as
// state holders (sprite/texture, fill, type); nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple
        }

        private Sprite m_Sprite;
        private Type m_Type = Type.Simple;
        private bool m_PreserveAspect;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // The rect takes the sprite's pixel size (one canvas unit per sprite pixel).
        public override void SetNativeSize()
        {
            if (m_Sprite != null)
            {
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = m_Sprite.rect.size;
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
