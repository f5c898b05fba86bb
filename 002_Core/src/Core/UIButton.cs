using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// A Button with its label (uiText, set in the prefab) and a gray look (see GrayTint) for its
    /// target graphic, or with all for every graphic under it. Graying does not change whether it
    /// can be clicked.
    /// </summary>
    public class UIButton : Button
    {
        public Text uiText;

        public bool IsGray { get; private set; }

        readonly GrayTint grayTint = new GrayTint();

        public string Text
        {
            get { return uiText.text; }
            set { uiText.text = value; }
        }

        public void SetGray(bool gray, bool all = false)
        {
            IsGray = gray;
            grayTint.Apply(all ? GetComponentsInChildren<Graphic>(true) : new Graphic[] { targetGraphic }, gray);
        }
    }
}
