// Part of the Unity engine stand-in written for this project: UnityEngine.UI.Graphic and
// MaskableGraphic as state holders (colour, material, raycast flag); nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultUI;

        protected Material m_Material;
        private Color m_Color = Color.white;
        private bool m_RaycastTarget = true;

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                {
                    s_DefaultUI = new Material(Shader.Find("UI/Default"));
                }
                return s_DefaultUI;
            }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color != value)
                {
                    m_Color = value;
                    SetVerticesDirty();
                }
            }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; }
        }

        // Nothing is rebuilt: there is no canvas rendering, so marking dirty has no effect.
        public virtual void SetLayoutDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }

        // No pixel-perfect canvas: points are left as they are.
        public Vector2 PixelAdjustPoint(Vector2 point)
        {
            return point;
        }

        // The default mesh: one quad over the rect.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            UIVertex[] quad = new UIVertex[4];
            Vector3[] corners =
            {
                new Vector3(r.xMin, r.yMin), new Vector3(r.xMin, r.yMax),
                new Vector3(r.xMax, r.yMax), new Vector3(r.xMax, r.yMin)
            };
            for (int i = 0; i < 4; i++)
            {
                quad[i].position = corners[i];
            }
            vh.Clear();
            vh.AddUIVertexQuad(quad);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
