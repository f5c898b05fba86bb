/*
 * Shows one frame choice for a legion flag as a frame sprite over a colour sprite, so each frame
 * can be previewed in the colour currently chosen. Changing FrameID or ColorID reloads both
 * sprites from LegionFlag config records. InUse and Selected toggle marker images, and clicks from
 * the attached Clickable reach OnSelected subscribers with this item.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团旗帜边框选项
/// </summary>
public class LegionFlagFrameItem : MonoBehaviour
{
    /// <summary>
    /// 边框编号
    /// </summary>
    protected byte _frameID = 0;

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
    protected Action<LegionFlagFrameItem> _onSelected;
    /// <summary>
    /// Colour id used only to tint the preview, where 0 means the default colour config 3.
    /// </summary>
    protected byte _colorID = 0;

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
            // Equal values are ignored, so UpdateState runs only on a real change.
            if (value == _frameID) return;
            _frameID = value;
            UpdateState();
        }
    }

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
    public event Action<LegionFlagFrameItem> OnSelected
    {
        add
        {
            // Subscribing the same handler again still leaves a single registration.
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
        // For the frame, 0 goes straight to config 1, and an id with no record also falls back to
        // 1.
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
        // The colour lookup follows the same rule with config 3, so ColorID 0 shows record 3's
        // image.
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
        // Both sprites are reassigned whenever either id changes.
        _uiFrame.sprite = res.GetAsset<Sprite>(frameConfig.Image);
        _uiColor.sprite = res.GetAsset<Sprite>(colorConfig.Image);
    }

    /// <summary>
    /// 点击
    /// </summary>
    protected void OnClick()
    {
        // The item passes itself, so a handler can read its FrameID.
        if (_onSelected != null)
        {
            _onSelected(this);
        }
    }
}
