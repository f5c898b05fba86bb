/*
 * Extension that hands two transforms, cast to RectTransform, to one of three RelativeCoord
 * routines chosen by hierarchy: shared parent, self directly under target, or any other
 * arrangement.
 */
using UnityEngine;

namespace Core
{
    public static class RelativeRectEx
    {
        public static void RelativeRect(this Transform self, Transform target, Vector3 horizontal, Vector3 vertical)
        {
            // A transform that is not a RectTransform becomes null here.
            RectTransform sel = self as RectTransform;
            RectTransform tar = target as RectTransform;

            if (self.parent == target.parent)
            {
                RelativeCoord.SameRelative(sel, tar, ref horizontal, ref vertical);
            }
            else if(self.parent == target)
            {
                RelativeCoord.InnerRelative(sel, tar, ref horizontal, ref vertical);
            }
            else
            {
                RelativeCoord.SuperRelative(sel, tar, ref horizontal, ref vertical);
            }
        }
    }
}
