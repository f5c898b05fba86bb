/*
 * Builds a grid of frame choices for a legion flag from every LegionFlag config of type Frame,
 * marks the frame in use and the selected one, and resizes the panel to fit. Changing FrameID,
 * ColorID or SelectedFrameID through their setters rebuilds the whole grid via UpdateState, which
 * then starts the UpdateSize coroutine. Clicking an item goes through OnItemSelected to
 * SelecteItem, which keeps a single highlighted item, and then raises OnChanged so the owner can
 * read SelectedFrameID.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Lang = Core.Language;
using System.Collections;
using Core;

public class LegionFlagFramePanel : MonoBehaviour
{
    protected byte _frameID = 0;
    public byte FrameID
    {
        get { return _frameID; }
        set
        {
            // Equal values are ignored, so the grid is rebuilt only when the frame actually
            // changes; the other two setters behave the same way.
            if (value != _frameID)
            {
                _frameID = value;
                UpdateState();
            }
        }
    }

    protected byte _colorID = 0;
    /// <summary>
    /// 颜色
    /// </summary>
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

    protected byte _selectedFrameID = 0;
    public byte SelectedFrameID
    {
        get { return _selectedFrameID; }
        set
        {
            if (value != _selectedFrameID)
            {
                _selectedFrameID = value;
                UpdateState();
            }
        }
    }

    protected Action _onChanged;
    public event Action OnChanged
    {
        add
        {
            // Removing first keeps a handler from being registered twice, so subscribing the same
            // method again still gives one call per change.
            _onChanged -= value;
            _onChanged += value;
        }
        remove
        {
            _onChanged -= value;
        }
    }

    [SerializeField]
    protected RectTransform _uiItemContainer;
    [SerializeField]
    protected float _paddingBottom = 10;
    [Header("prefab模板-项")]
    [SerializeField]
    protected LegionFlagFrameItem _itemTemplate;
    protected LegionFlagFrameItem _uiCurrentItem;

    protected void UpdateState()
    {
        // Old items are destroyed before new ones are created. Unity removes them only at the end
        // of the frame, so UpdateSize waits one frame before it measures the grid.
        foreach (var v in _uiItemContainer)
        {
            GameObject.Destroy(((Transform)v).gameObject);
        }

        var iter = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfigs().GetEnumerator();
        while (iter.MoveNext())
        {
            var config = iter.Current.Value as LegionFlag;
            if(config.Type != LegionFlag.ElementType.Frame)
            {
                continue;
            }
            var frameID = (byte)config.Sid;
            var item = GameObject.Instantiate(_itemTemplate, _uiItemContainer, false);
            item.FrameID = (Byte)config.Sid;
            item.ColorID = _colorID;
            item.InUse = frameID == _frameID;
            // With no selection (0), the frame in use becomes selected. For example, with _frameID
            // 3 and _selectedFrameID 0, item 3 is selected, and SelecteItem then sets
            // _selectedFrameID to 3, so later items are matched by ID.
            if ((_selectedFrameID == 0 && item.InUse) || frameID == _selectedFrameID)
            {
                SelecteItem(item);
            }
            item.OnSelected += OnItemSelected;
        }

        StartCoroutine(UpdateSize());
    }

    protected IEnumerator UpdateSize()
    {
        yield return null;
        LayoutRebuilder.ForceRebuildLayoutImmediate(_uiItemContainer);
        var itemContainerHeight = _uiItemContainer.GetComponent<GridLayoutGroup>().preferredHeight;
        _uiItemContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemContainerHeight);

        // viewBottom works out to the container's top edge relative to its anchor. The panel
        // height is its negation plus the grid height plus padding: anchoredPosition.y -50,
        // pivot.y 1 and grid height 300 give viewBottom -50, so the panel becomes 50 + 300 + 10 =
        // 360 tall.
        var viewBottom = _uiItemContainer.anchoredPosition.y + _uiItemContainer.rect.height * (1 - _uiItemContainer.pivot.y);
        (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -viewBottom + itemContainerHeight + _paddingBottom);
    }

    protected void SelecteItem(LegionFlagFrameItem uiItem)
    {
        if (_uiCurrentItem != null)
        {
            _uiCurrentItem.Selected = false;
        }
        _uiCurrentItem = uiItem;
        // Writes the field, not SelectedFrameID, so selecting an item does not trigger another
        // UpdateState rebuild.
        _selectedFrameID = _uiCurrentItem.FrameID;
        _uiCurrentItem.Selected = true;
    }

    protected void OnItemSelected(LegionFlagFrameItem uiItem)
    {
        SelecteItem(uiItem);
        // Only clicks raise OnChanged; a selection made while UpdateState builds the grid does
        // not.
        _onChanged?.Invoke();
    }
}
