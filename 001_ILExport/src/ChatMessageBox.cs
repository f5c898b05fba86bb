/*
 * Sizes a chat bubble to fit its message: text wraps at maxTextWidth, a one-line message shrinks
 * to its own width, and the bubble adds padding around the text rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatMessageBox : MonoBehaviour
{

    [SerializeField]
    protected Text uiText;

    [SerializeField]
    protected float minTextWidth = 76f;
    [SerializeField]
    protected float maxTextWidth = 454f;
    [SerializeField]
    protected float minTextHeight = 25f;

    [SerializeField]
    protected float paddingTop = 12f;
    [SerializeField]
    protected float paddingBottom = 20f;
    [SerializeField]
    protected float paddingLeft = 16f;
    [SerializeField]
    protected float paddingRight = 16f;

    public void SetMessageText(string text)
    {
        RectTransform rt = uiText.transform as RectTransform;
        uiText.text = text;
        float width = maxTextWidth;
        // Laying the text out at full width first makes preferredHeight the wrapped height.
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxTextWidth);
        float height = uiText.preferredHeight;

        // For one line, width becomes the preferred width raised to at least minTextWidth, so 50
        // gives 76 and 200 gives 200, and height is fixed at 25; the 200 case yields a 232 by 57
        // bubble.
        if (height <= minTextHeight)
        {
            float length = uiText.preferredWidth;
            if (length < maxTextWidth)
            {
                width = length < minTextWidth ? minTextWidth : length;
            }

            height = minTextHeight;
        }

        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        (this.transform as RectTransform).sizeDelta = new Vector2(width + paddingLeft + paddingRight, height + paddingTop + paddingBottom);
    }
}
