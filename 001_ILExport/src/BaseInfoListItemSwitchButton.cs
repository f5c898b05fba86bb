/*
 * A switch button that shows the open or closed sprite through Selected; through Enabled it stops
 * taking clicks by turning off raycast hits, and greys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseInfoListItemSwitchButton : MonoBehaviour {
    [SerializeField]
    protected Image _uiIcon;
    [SerializeField]
    protected Sprite _openStateSprite;
    [SerializeField]
    protected Sprite _closeStateSprite;

    protected Core.UIImage _image;

    protected void Awake() {
        _image = GetComponent<Core.UIImage>();
    }

    public bool Selected
    {
        get { return _uiIcon.sprite == _openStateSprite; }
        set { _uiIcon.sprite = value ? _openStateSprite : _closeStateSprite; }
    }

    public bool Enabled
    {
        // Reads _image, which is fetched in Awake, so Awake must have run first.
        get { return _image.raycastTarget; }
        set
        {
            _image.raycastTarget = value;
            _image.SetGray(!value, true);
        }
    }
}
