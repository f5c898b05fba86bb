using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// Grays graphics by tinting them with the gray of their own color, and gives each its color
    /// back when ungrayed. Used by UIImage and UIButton.
    /// </summary>
    internal sealed class GrayTint
    {
        readonly Dictionary<Graphic, Color> normalColors = new Dictionary<Graphic, Color>();

        public void Apply(Graphic[] graphics, bool gray)
        {
            for (int i = 0; i < graphics.Length; i++)
            {
                Graphic graphic = graphics[i];
                if (graphic == null)
                {
                    continue;
                }
                Color normal;
                bool grayed = normalColors.TryGetValue(graphic, out normal);
                if (gray && !grayed)
                {
                    Color c = graphic.color;
                    float l = 0.299f * c.r + 0.587f * c.g + 0.114f * c.b;
                    normalColors.Add(graphic, c);
                    graphic.color = new Color(l, l, l, c.a);
                }
                else if (!gray && grayed)
                {
                    normalColors.Remove(graphic);
                    graphic.color = normal;
                }
            }
        }
    }
}
