/*
 * Column caption for one legion post. Assigning Data loads the post's Icon sprite through
 * ResourceManager and shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class LegionPostCaption : MonoBehaviour
{
    [SerializeField]
    protected Image _uiIcon;

    protected LegionPost _data;
    public LegionPost Data
    {
        get { return _data; }
        set { _data = value;
            _uiIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_data.Icon);
        }
    }
}
