/*
 * Shows one emblem choice for a legion flag and loads its sprite from the LegionFlag config record
 * that matches EmblemID. Setting a new EmblemID reloads the sprite, and InUse and Selected toggle
 * marker images. Clicks from the attached Clickable pass this item to OnSelected subscribers.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 旗帜徽记选项
/// </summary>
public class LegionFlagEmblemItem : MonoBehaviour
{
    /// <summary>
    /// 徽记编号
    /// </summary>
    protected byte _emblemID = 0;

    /// <summary>
    /// 徽记组件
    /// </summary>
    [SerializeField]
    protected UIImage _uiEmblem;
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
    protected Action<LegionFlagEmblemItem> _onSelected;

    /// <summary>
    /// 徽记ID
    /// </summary>
    public byte EmblemID
    {
        get
        {
            return _emblemID;
        }
        set
        {
            // An equal value is ignored, so the sprite is loaded only when the id actually
            // changes.
            if (value == _emblemID) return;
            _emblemID = value;
            UpdateState();
        }
    }

    /// <summary>
    /// 当选中时事件
    /// </summary>
    public event Action<LegionFlagEmblemItem> OnSelected
    {
        add
        {
            // Removing before adding means a handler subscribed twice is still registered only
            // once.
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
        LegionFlag emblemConfig;
        // Id 0 and ids with no config record both resolve to config 2, so EmblemID 0 draws record
        // 2's image without looking up record 0.
        if (_emblemID == 0)
        {
            emblemConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(2);
        }
        else
        {
            emblemConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(_emblemID);
            if (emblemConfig == null)
            {
                emblemConfig = BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(2);
            }
        }
        // The config's Image string is the asset key passed to ResourceManager.
        _uiEmblem.sprite = ResourceManager.Instance.GetAsset<Sprite>(emblemConfig.Image);
    }

    /// <summary>
    /// 点击
    /// </summary>
    protected void OnClick()
    {
        // A click does nothing when no handler is subscribed.
        if (_onSelected != null)
        {
            _onSelected(this);
        }
    }
}
