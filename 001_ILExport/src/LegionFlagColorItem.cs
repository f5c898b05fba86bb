/*
 * Shows one colour choice for a legion flag as a frame sprite layered with a colour sprite, both
 * looked up from LegionFlag config records by FrameID and ColorID. Changing either id reloads both
 * sprites through UpdateState, while InUse and Selected only toggle their marker images. Awake
 * wires the attached Clickable so a click passes this item to OnSelected subscribers, and the
 * owner decides what selection means.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团旗帜颜色选项
/// </summary>
public class LegionFlagColorItem : MonoBehaviour
{
    /// <summary>
    /// 边框
    /// </summary>
    protected byte _frameID = 0;
    /// <summary>
    /// 颜色
    /// </summary>
    protected byte _colorID = 0;

    /// <summary>
    /// 边框组件
    /// </summary>
    [SerializeField]
    protected UIImage _uiFrame;
    /// <summary>
    /// 颜色组件
    /// </summary>
    [SerializeField]
    protected UIImage _uiColor;
    /// <summary>
    /// 占用标签
    /// </summary>
    [SerializeField]
    protected Image _uiInUseLabel;
    /// <summary>
    /// 已选中标签
    /// </summary>
    [SerializeField]
    protected Image _uiSelectedLabel;
    /// <summary>
    /// 当选中时
    /// </summary>
    protected Action<LegionFlagColorItem> _onSelected;

    /// <summary>
    /// 边框ID
    /// </summary>
    public byte FrameID
    {
        get
        {
            return _frameID;
        }
        set
        {
            // Assigning the current value does nothing, so a fresh item set to 0 keeps its
            // serialized sprites until a different id arrives.
            if (value == _frameID) return;
            _frameID = value;
            UpdateState();
        }
    }
    /// <summary>
    /// 颜色ID
    /// </summary>
    public byte ColorID
    {
        get
        {
            return _colorID;
        }
        set
        {
            if (value == _colorID) return;
            _colorID = value;
            UpdateState();
        }
    }
    /// <summary>
    /// 当选中时事件
    /// </summary>
    public event Action<LegionFlagColorItem> OnSelected
    {
        add
        {
            // Removing before adding keeps any one handler registered at most once, however many
            // times it is subscribed.
            _onSelected -= value;
            _onSelected += value;
        }
        remove
        {
            _onSelected -= value;
        }
    }
    /// <summary>
    /// 占用中
    /// </summary>
    public bool InUse
    {
        get
        {
            // Both flags are held only in the active state of the marker image objects, with no
            // separate backing field.
            return _uiInUseLabel.gameObject.activeSelf;
        }
        set
        {
            _uiInUseLabel.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 选中中
    /// </summary>
    public bool Selected
    {
        get
        {
            return _uiSelectedLabel.gameObject.activeSelf;
        }
        set
        {
            _uiSelectedLabel.gameObject.SetActive(value);
        }
    }

    // Awake
    protected void Awake()
    {
        // 按钮监听事件
        GetComponent<Clickable>().OnClick.AddListener(OnClick);
    }

    /// <summary>
    /// 状态刷新
    /// </summary>
    protected void UpdateState()
    {
        LegionFlag frameConfig;
        // Id 0 skips the lookup and an id with no record falls back to config 1, so FrameID 7 with
        // no record 7 draws record 1's frame image.
        if (_frameID == 0)
        {
            frameConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(1);
        }
        else
        {
            frameConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(_frameID);
            if (frameConfig == null)
            {
                frameConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(1);
            }
        }
        LegionFlag colorConfig;
        // The colour layer follows the same rule, with config 3 as its default.
        if (_colorID == 0)
        {
            colorConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(3);
        }
        else
        {
            colorConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(_colorID);
            if (colorConfig == null)
            {
                colorConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(3);
            }
        }

        var res = ResourceManager.Instance;
        // Each config's Image is the asset key for its sprite, and both layers are reassigned on
        // every call even if only one id changed.
        _uiFrame.sprite = res.GetAsset<Sprite>(frameConfig.Image);
        _uiColor.sprite = res.GetAsset<Sprite>(colorConfig.Image);
    }

    /// <summary>
    /// 点击
    /// </summary>
    protected void OnClick()
    {
        if (_onSelected != null)
        {
            _onSelected(this);
        }
    }
}
