using UnityEngine;

namespace Core
{
    /// <summary>
    /// Places a rect against another. Each axis is given as (target fraction, self fraction,
    /// offset): the point of self at its fraction of the axis (0 left or bottom, 1 right or top) is
    /// moved onto the point of target at its fraction, then by offset. E.g. horizontal (1, 0, 10)
    /// puts self's left edge 10 to the right of target's right edge. Only self moves. The three
    /// forms are for self beside target (same parent), inside it (target is the parent), or
    /// anywhere else.
    /// </summary>
    public static class RelativeCoord
    {
        public static void SameRelative(RectTransform self, RectTransform target, Vector3 horizontal, Vector3 vertical)
        {
            SameRelative(self, target, ref horizontal, ref vertical);
        }

        public static void SameRelative(RectTransform self, RectTransform target, ref Vector3 horizontal, ref Vector3 vertical)
        {
            Vector3 to = target.localPosition + Vector3.Scale(target.localScale, PointOf(target, horizontal.x, vertical.x));
            MoveOnto(self, to, ref horizontal, ref vertical);
        }

        public static void InnerRelative(RectTransform self, RectTransform target, Vector3 horizontal, Vector3 vertical)
        {
            InnerRelative(self, target, ref horizontal, ref vertical);
        }

        public static void InnerRelative(RectTransform self, RectTransform target, ref Vector3 horizontal, ref Vector3 vertical)
        {
            MoveOnto(self, PointOf(target, horizontal.x, vertical.x), ref horizontal, ref vertical);
        }

        /// <summary>
        /// Centre on centre.
        /// </summary>
        public static void SuperRelative(RectTransform self, RectTransform target)
        {
            Vector3 center = new Vector3(0.5f, 0.5f, 0);
            SuperRelative(self, target, ref center, ref center);
        }

        public static void SuperRelative(RectTransform self, RectTransform target, Vector3 horizontal, Vector3 vertical)
        {
            SuperRelative(self, target, ref horizontal, ref vertical);
        }

        public static void SuperRelative(RectTransform self, RectTransform target, ref Vector3 horizontal, ref Vector3 vertical)
        {
            Vector3 world = target.TransformPoint(PointOf(target, horizontal.x, vertical.x));
            Vector3 to = self.parent == null ? world : self.parent.InverseTransformPoint(world);
            MoveOnto(self, to, ref horizontal, ref vertical);
        }

        /// <summary>
        /// The point at these fractions of the rect, in the rect's own space.
        /// </summary>
        static Vector3 PointOf(RectTransform rt, float x, float y)
        {
            Rect r = rt.rect;
            return new Vector3(r.xMin + x * r.width, r.yMin + y * r.height, 0);
        }

        /// <summary>
        /// Moves self so its point at the self fractions lands on to (in self's parent space) plus
        /// the offsets.
        /// </summary>
        static void MoveOnto(RectTransform self, Vector3 to, ref Vector3 horizontal, ref Vector3 vertical)
        {
            Vector3 from = self.localPosition + Vector3.Scale(self.localScale, PointOf(self, horizontal.y, vertical.y));
            Vector3 position = self.localPosition;
            position.x += to.x + horizontal.z - from.x;
            position.y += to.y + vertical.z - from.y;
            self.localPosition = position;
        }
    }
}
