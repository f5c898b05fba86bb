/*
 * Shows a smoke puff fully visible in white while its animation plays, and makes it fully
 * transparent when the animation ends. It uses the Image found on the same object at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class WoodenFrameSmoke : RandomAnimation
{
    protected Image _image;

    protected override void Awake()
    {
        base.Awake();
        _image = GetComponent<Image>();
    }

    protected override void OnAnimationStart(string animationName)
    {
        base.OnAnimationStart(animationName);
        _image.color = Color.white;
    }


    protected override void OnAnimationEnd(string animationName)
    {
        base.OnAnimationEnd(animationName);
        _image.color = new Color(0f, 0f, 0f, 0f);
    }
}
