/*
 * Lists every emblem element in the LegionFlag configs as selectable items. A change to EmblemID
 * or SelectedEmblemID rebuilds them all. EmblemID marks the item in use. The selection is the
 * explicit choice, or the in-use emblem when the choice is 0. A click raises OnChanged, and one
 * frame after each rebuild the panel height is fitted to the grid.
 */
using Core;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class LegionFlagEmblemPanel : MonoBehaviour
{
    [SerializeField]
    protected RectTransform _uiItemContainer;

    [SerializeField]
    protected float _paddingBottom = 10f;

    [Header("prefab模板-项")]
    [SerializeField]
    protected LegionFlagEmblemItem _itemTemplate;
    //==============================================
    protected byte _emblemID = 0;
    public byte EmblemID
    {
        get { return _emblemID; }
        set
        {
            // Assigning an unchanged ID skips the rebuild.
            if (value != _emblemID)
            {
                _emblemID = value;
                UpdateState();
            }
        }
    }

    protected LegionFlagEmblemItem _uiCurrentItem;

    protected byte _selectedEmblemID = 0;
    public byte SelectedEmblemID
    {
        // With no item selected, this reports the in-use emblem.
        get { return _uiCurrentItem != null ? _uiCurrentItem.EmblemID : _emblemID; }
        set
        {
            if (value != _selectedEmblemID)
            {
                _selectedEmblemID = value;
                UpdateState();
            }
        }
    }

    protected Action _onChanged;
    public event Action OnChanged
    {
        add
        {
            // Removing first keeps each handler subscribed only once.
            _onChanged -= value;
            _onChanged += value;
        }
        remove
        {
            _onChanged -= value;
        }
    }

    //============================================
    protected void UpdateState()
    {
        foreach (RectTransform child in _uiItemContainer)
        {
            Destroy(child.gameObject);
        }
        foreach (var itemKv in LegionFlag.GetConfigs())
        {
            var item = itemKv.Value;
            if (item.Type != LegionFlag.ElementType.Emblem)
                continue;
            // The cast keeps only the low 8 bits of Sid.
            var emblemID = (byte)item.Sid;
            var uiItem = Instantiate(_itemTemplate, _uiItemContainer, false);
            uiItem.EmblemID = emblemID;
            uiItem.InUse = emblemID == _emblemID;
            // Suppose _emblemID is 5 and _selectedEmblemID is 0. Item 5 is in use, so it is
            // selected, and that sets _selectedEmblemID to 5.
            if ((_selectedEmblemID == 0 && uiItem.InUse) || emblemID == _selectedEmblemID)
            {
                //选择显示
                SelecteItem(uiItem);
            }
            uiItem.OnSelected += OnItemSelected;
        }
        //延时重一布局
        StartCoroutine(UpdateSize());
    }

    protected IEnumerator UpdateSize()
    {
        // Resizing waits one frame, so the destroyed items are gone and the new ones are laid out.
        yield return null;
        LayoutRebuilder.ForceRebuildLayoutImmediate(_uiItemContainer);
        var gridLayout = _uiItemContainer.GetComponent<GridLayoutGroup>();
        var lineHeight = gridLayout.preferredHeight;
        _uiItemContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight);
        // This is the container's top edge. The panel height becomes the distance to it plus the
        // grid height and _paddingBottom.
        var containerTop = _uiItemContainer.anchoredPosition.y + _uiItemContainer.rect.height * (1 - _uiItemContainer.pivot.y);

        (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -containerTop + lineHeight + _paddingBottom);
    }

    protected void SelecteItem(LegionFlagEmblemItem uiItem)
    {
        if (_uiCurrentItem != null)
        {
            _uiCurrentItem.Selected = false;
        }
        _uiCurrentItem = uiItem;
        // Storing the ID lets later rebuilds reselect this emblem.
        _selectedEmblemID = _uiCurrentItem.EmblemID;
        _uiCurrentItem.Selected = true;
    }

    protected void OnItemSelected(LegionFlagEmblemItem uiItem)
    {
        SelecteItem(uiItem);
        // A rebuild selects through SelecteItem directly, so only a click raises OnChanged.
        if (null != _onChanged)
            _onChanged();
    }
}
