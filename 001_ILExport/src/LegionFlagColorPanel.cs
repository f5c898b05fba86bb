/*
 * Lists every color element in the LegionFlag configs as selectable items. A change to FrameID,
 * ColorID or SelectedColorID destroys and rebuilds all items. ColorID marks the item in use. The
 * selection is the explicitly chosen color or, if none, the in-use one. A player's click selects
 * that item and raises OnChanged. After each rebuild a coroutine waits a frame, then resizes the
 * container and this panel to fit the grid.
 */
using Core;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class LegionFlagColorPanel : MonoBehaviour
{
    [SerializeField]
    protected RectTransform _uiItemContainer;

    [SerializeField]
    protected float _paddingBottom = 10f;

    [Header("prefab模板-项")]
    [SerializeField]
    protected LegionFlagColorItem _itemTemplate;
    //==============================================
    protected byte _frameID = 0;
    public byte FrameID
    {
        get { return _frameID; }
        set
        {
            // Assigning the same value does nothing, which avoids needless rebuilds.
            if (value != _frameID)
            {
                _frameID = value;
                UpdateState();
            }
        }
    }

    protected byte _colorID = 0;
    public byte ColorID
    {
        get { return _colorID; }
        set
        {
            if (value != _colorID)
            {
                _colorID = value;
                UpdateState();
            }
        }
    }

    protected LegionFlagColorItem _uiCurrentItem;

    protected byte _selectedColorID = 0;
    public byte SelectedColorID
    {
        // If no item is selected yet, this falls back to the in-use color.
        get { return _uiCurrentItem != null ? _uiCurrentItem.ColorID : _colorID; }
        set
        {
            if (value != _selectedColorID)
            {
                _selectedColorID = value;
                UpdateState();
            }
        }
    }

    protected Action _onChanged;
    public event Action OnChanged
    {
        add
        {
            // Removing before adding keeps one handler from being subscribed twice.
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
        // Destroy is deferred until the end of the frame, which is one reason resizing waits a
        // frame.
        foreach (RectTransform child in _uiItemContainer)
        {
            Destroy(child.gameObject);
        }
        foreach (var itemKv in LegionFlag.GetConfigs())
        {
            var item = itemKv.Value;
            if (item.Type != LegionFlag.ElementType.Color)
                continue;
            // The byte cast keeps only the low 8 bits of Sid.
            var colorID = (byte)item.Sid;
            var uiItem = Instantiate(_itemTemplate, _uiItemContainer, false);
            uiItem.FrameID = _frameID;
            uiItem.ColorID = colorID;
            uiItem.InUse = colorID == _colorID;
            // With no explicit choice (0), the in-use item is selected. For example, with _colorID
            // 3 and _selectedColorID 0, item 3 is selected and SelecteItem sets _selectedColorID
            // to 3.
            if ((_selectedColorID == 0 && uiItem.InUse) || colorID == _selectedColorID)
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
        // Waiting a frame lets destroyed children go and new ones join the layout.
        yield return null;
        LayoutRebuilder.ForceRebuildLayoutImmediate(_uiItemContainer);
        var gridLayout = _uiItemContainer.GetComponent<GridLayoutGroup>();
        var lineHeight = gridLayout.preferredHeight;
        _uiItemContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight);
        // This is the container's top edge in parent space. With y -40 and pivot 1, the top is
        // -40, so a grid height of 300 and padding of 10 give the panel a height of 40 + 300 + 10
        // = 350.
        var containerTop = _uiItemContainer.anchoredPosition.y + _uiItemContainer.rect.height * (1 - _uiItemContainer.pivot.y);

        (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -containerTop + lineHeight + _paddingBottom);
    }

    protected void SelecteItem(LegionFlagColorItem uiItem)
    {
        if (_uiCurrentItem != null)
        {
            _uiCurrentItem.Selected = false;
        }
        _uiCurrentItem = uiItem;
        // The selected ID is kept in sync so the next rebuild reselects the same color.
        _selectedColorID = _uiCurrentItem.ColorID;
        _uiCurrentItem.Selected = true;
    }

    protected void OnItemSelected(LegionFlagColorItem uiItem)
    {
        SelecteItem(uiItem);
        // OnChanged fires only for a player's click, never for selections made during a rebuild.
        if (null != _onChanged)
            _onChanged();
    }
}
