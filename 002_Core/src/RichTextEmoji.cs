/*
 * An Image that shows one emoji sprite over the square quad reserved for it in the text. RichText
 * sizes it with SetFontSize and assigns its Info, which picks the sprite and centres it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RichTextEmoji : Image
{
    protected RichText.EmojiInfo _info;

    public RichText.EmojiInfo Info
    {
        set
        {
            _info = value;

            // When the record carries no sprite, the sprite is looked up again by the record's
            // character.
            sprite = (_info.CharSprite == null) ? EmojisElementManager.Instance.GetEmoji(_info.EmojiChar) : _info.CharSprite;

            var offset = (_info.LTPosition + _info.RBPosition) * 0.5f;

            transform.localPosition = offset;

            Debug.LogFormat("emoji: {0} {1}", _info.CharUTF32Code, offset);
        }

        get { return _info; }
    }

    public RichTextEmoji SetFontSize(int value)
    {
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value);
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value);

        return this;
    }

    protected override void Reset()
    {
        // Reset turns raycastTarget off so the image does not catch pointer raycasts meant for the
        // text's hyperlink clicks.
        base.Reset();

        // 统一一下默认设置
        raycastTarget = false;
    }
}
