/*
 * Collapsible category section of the legion member list. The toggle button hides or shows the
 * member container, then a coroutine waits a frame. It then resizes this item to the container's
 * offset plus the container's preferred height and raises OnResize so the enclosing window can
 * relayout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成员类别基类
/// </summary>
public class LegionMemberCategoryItem : MonoBehaviour
{
    public System.Action OnResize;
    [SerializeField]
    protected Text _uiMemberCount;
    [SerializeField]
    protected Text _uiCategoryName;
    [SerializeField]
    protected ToggleButton _uiToggleButton;
    [SerializeField]
    protected RectTransform _uiItemContainer;
    [SerializeField]
    protected LegionMemberItem memberItem_t;

    public bool IsOpenList
    {
        get
        {
            return _uiToggleButton.Selected;
        }
    }

    public void OnClickToggleButton()
    {
        if (_uiToggleButton.Selected)
        {
            CloseList();
        }
        else
        {
            OpenList();
        }
        // The branch above reads the state before this flip, so a selected toggle closes the list
        // and an unselected one opens it.
        _uiToggleButton.Selected = !_uiToggleButton.Selected;
    }

    public virtual void OpenList()
    {
        _uiItemContainer.gameObject.SetActive(true);
        StartCoroutine(UpdateSize());
    }

    public virtual void CloseList()
    {
        _uiItemContainer.gameObject.SetActive(false);
        StartCoroutine(UpdateSize());
    }

    protected IEnumerator UpdateSize()
    {
        yield return null;

        // Upper edge of the container in parent space; with pivot y 0.5, position y -60 and height
        // 100 this is -10, so a hidden container leaves the item 10 high.
        float item_container_last_y = _uiItemContainer.anchoredPosition.y + _uiItemContainer.rect.height * (1 - _uiItemContainer.pivot.y);

        float height = 0.0f;

        if (_uiItemContainer.gameObject.activeSelf)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(_uiItemContainer);
            height = _uiItemContainer.GetComponent<VerticalLayoutGroup>().preferredHeight;

            _uiItemContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        }

        (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -item_container_last_y + height);

        OnResize?.Invoke();
    }
}
