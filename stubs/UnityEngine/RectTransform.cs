// Stand-in of the Unity engine written for this project: UnityEngine.RectTransform. Keeps Unity's
// stored values (anchors, pivot, anchoredPosition, sizeDelta); rect and localPosition follow from them
// and from the parent's rect.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        /// <summary>
        /// Right, which Unity numbers 1, is absent, so only the left, top and bottom edges can
        /// reach SetInsetAndSizeFromParentEdge.
        /// </summary>
        public enum Edge
        {
            Left = 0,
            Top = 2,
            Bottom = 3
        }

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchoredPosition;
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        Vector2 ParentSize
        {
            get
            {
                RectTransform p = m_Parent as RectTransform;
                return p == null ? Vector2.zero : p.rect.size;
            }
        }

        // Point of the parent's rect from which anchoredPosition is measured.
        Vector2 AnchorReference()
        {
            RectTransform p = m_Parent as RectTransform;
            if (p == null)
            {
                return Vector2.zero;
            }
            Rect pr = p.rect;
            Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return pr.min + Vector2.Scale(pr.size, anchor);
        }

        internal override Vector3 GetLocalPosition()
        {
            Vector2 p = AnchorReference() + m_AnchoredPosition;
            return new Vector3(p.x, p.y, m_LocalPosition.z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            m_AnchoredPosition = new Vector2(value.x, value.y) - AnchorReference();
            m_LocalPosition.z = value.z;
        }

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            RectTransform s = source as RectTransform;
            if (s != null)
            {
                m_AnchorMin = s.m_AnchorMin;
                m_AnchorMax = s.m_AnchorMax;
                m_AnchoredPosition = s.m_AnchoredPosition;
                m_SizeDelta = s.m_SizeDelta;
                m_Pivot = s.m_Pivot;
            }
        }

        public Vector2 anchoredPosition
        {
            get { return m_AnchoredPosition; }
            set { m_AnchoredPosition = value; }
        }

        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalPosition.z); }
            set { m_AnchoredPosition = new Vector2(value.x, value.y); m_LocalPosition.z = value.z; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 offsetMin
        {
            get
            {
                return m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            }
            set
            {
                Vector2 offset = value - offsetMin;
                m_SizeDelta -= offset;
                m_AnchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get
            {
                return m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            }
            set
            {
                Vector2 offset = value - offsetMax;
                m_SizeDelta += offset;
                m_AnchoredPosition += Vector2.Scale(offset, m_Pivot);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + Vector2.Scale(ParentSize, m_AnchorMax - m_AnchorMin);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            m_SizeDelta[i] = size - ParentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int i = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top;
            m_AnchorMin[i] = end ? 1f : 0f;
            m_AnchorMax[i] = end ? 1f : 0f;
            m_SizeDelta[i] = size;
            m_AnchoredPosition[i] = end ? -inset - size * (1f - m_Pivot[i]) : inset + size * m_Pivot[i];
        }
    }
}
