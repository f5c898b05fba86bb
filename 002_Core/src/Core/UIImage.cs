using UnityEngine;
using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// An Image that can be grayed (see GrayTint); with all, the graphics under it are grayed too.
    /// </summary>
    public class UIImage : Image
    {
        readonly GrayTint grayTint = new GrayTint();

        public bool IsGray { get; private set; }

        public void SetGray(bool gray, bool all = false)
        {
            IsGray = gray;
            grayTint.Apply(all ? GetComponentsInChildren<Graphic>(true) : new Graphic[] { this }, gray);
        }

        public void SetSpriteWithNativeSize(Sprite value)
        {
            sprite = value;
            SetNativeSize();
        }
    }
}
