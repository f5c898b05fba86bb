/*
 * Shows the title row for one view type. Create instantiates the prefab under the given parent and
 * sets Type. Setting Type refreshes the icon and the translated title.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class OvervoewTitleItem : MonoBehaviour
{
    public static OvervoewTitleItem Create(Transform parent, ViewType type)
    {
        OvervoewTitleItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/OverviewTitleItem.prefab", parent, false).GetComponent<OvervoewTitleItem>();
        item.Type = type;
        return item;
    }

    [SerializeField]
    private Core.UIImage m_icon = null;
    [SerializeField]
    private Core.UIText m_title = null;
    [SerializeField]
    private Sprite[] icons = null;
    private ViewType type = ViewType.Building;
    private string[] keys = new string[]{ "##8411", "##8412", "##8413", "##8414", "##8415","##8416" };
    public ViewType Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        // The enum's integer value indexes both icons and keys, so both arrays must follow
        // ViewType's numeric order. A value past either array's length throws
        // IndexOutOfRangeException.
        int index = (int)type;
        m_icon.sprite = icons[index];
        m_title.text = Language.Trans(keys[index]);
    }
}
