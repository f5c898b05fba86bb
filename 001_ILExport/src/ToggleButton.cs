/*
 * Two-state icon toggle: Selected is read and written as the icon sprite, and Enabled as the
 * image's raycast target, with a matching grey state.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    [SerializeField]
    protected Image _uiIcon;
    [SerializeField]
    protected Sprite _openStateSprite;
    [SerializeField]
    protected Sprite _closeStateSprite;

    protected UIImage _image;
    protected void Awake()
    {
        _image = GetComponent<UIImage>();
    }

    public bool Selected
    {
        get { return _uiIcon.sprite == _openStateSprite; }
        set
        {
            _uiIcon.sprite = value ? _openStateSprite : _closeStateSprite;
        }
    }

    public bool Enabled
    {
        // Relies on Awake having fetched the UIImage from this same object.
        get { return _image.raycastTarget; }
        set
        {
            _image.raycastTarget = value;
            _image.SetGray(!value, true);
        }
    }
}
