// Part of the Unity engine stand-in written for this project: UnityEngine.UI layout components.
// Nothing is arranged (layout passes are no-ops); a group's preferred height is worked out from its
// active children's sizes, padding and spacing, as for children whose size the group does not control.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        private RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
        }

        public virtual float minHeight
        {
            get { return preferredHeight; }
        }

        public virtual float preferredHeight
        {
            get { return m_Padding.vertical + ContentHeight(rectChildren); }
        }

        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // The active children, in sibling order.
        protected List<RectTransform> rectChildren
        {
            get
            {
                List<RectTransform> children = new List<RectTransform>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    RectTransform child = transform.GetChild(i) as RectTransform;
                    // A child whose layout element asks to be ignored by layout is still counted
                    // here, whereas Unity leaves it out of rectChildren.
                    if (child != null && child.gameObject.activeInHierarchy)
                    {
                        children.Add(child);
                    }
                }
                return children;
            }
        }

        protected abstract float ContentHeight(List<RectTransform> children);

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        private float m_Spacing = 0f;

        public float spacing
        {
            get { return m_Spacing; }
        }

        public override void SetLayoutHorizontal()
        {
        }

        public override void SetLayoutVertical()
        {
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override float ContentHeight(List<RectTransform> children)
        {
            float height = 0f;
            foreach (RectTransform child in children)
            {
                height += child.sizeDelta.y;
            }
            return children.Count > 0 ? height + spacing * (children.Count - 1) : 0f;
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override float ContentHeight(List<RectTransform> children)
        {
            float height = 0f;
            foreach (RectTransform child in children)
            {
                height = Mathf.Max(height, child.sizeDelta.y);
            }
            return height;
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        private Axis m_StartAxis = Axis.Horizontal;
        private Vector2 m_CellSize = new Vector2(100f, 100f);
        private Vector2 m_Spacing = Vector2.zero;
        private Constraint m_Constraint = Constraint.Flexible;
        private int m_ConstraintCount = 2;

        public Axis startAxis
        {
            get { return m_StartAxis; }
        }

        public Vector2 cellSize
        {
            get { return m_CellSize; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
        }

        public Constraint constraint
        {
            get { return m_Constraint; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
        }

        // Rows of cells: fixed, or as many as the children need at the columns that fit the width.
        protected override float ContentHeight(List<RectTransform> children)
        {
            int rows;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                rows = Mathf.CeilToInt(children.Count / (float)m_ConstraintCount - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                rows = m_ConstraintCount;
            }
            else
            {
                float width = rectTransform.rect.width;
                int columns = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                rows = Mathf.CeilToInt(children.Count / (float)columns);
            }
            return (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
        }

        public override void SetLayoutHorizontal()
        {
        }

        public override void SetLayoutVertical()
        {
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        /// <summary>
        /// Unity resizes the rect here to its preferred or minimum height, according to the fit
        /// mode, but this stub leaves the rect as it is.
        /// </summary>
        public virtual void SetLayoutVertical()
        {
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }

        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        private float m_MatchWidthOrHeight = 0f;

        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
        }

        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }
}
