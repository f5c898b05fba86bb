/*
 * One clickable tile in a decoration picker. Setting Data loads the icon sprite and greys it when
 * the quick unlock check for its Sid fails. Selected and InUse only toggle their label objects,
 * and OnClick passes the tile to OnSelectedCall so the owning panel decides whether the click
 * counts.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像框选择
/// </summary>
public class HeadDecorationSelectItem : MonoBehaviour
{
    [SerializeField]
    protected UIImage _uiDecoration;

    [SerializeField]
    protected GameObject _uiInUseLabel;

    [SerializeField]
    protected Image _uiSelectedLabel;

    public Action<HeadDecorationSelectItem> OnSelectedCall;

    protected HeadDecoration _data;

    protected void UpdateState()
    {
        _uiDecoration.sprite = ResourceManager.Instance.GetAsset<Sprite>(_data.Icon);
        // The grey tint is display only; a greyed tile still raises OnSelectedCall when clicked.
        bool grey = !HeadPhotoVerifier.QuickVerifyDecorationn(_data.Sid);
        _uiDecoration.SetGray(grey, true);
    }

    /// <summary>
    /// 正在使用
    /// </summary>
    public bool InUse
    {
        get { return _uiInUseLabel.activeSelf; }
        set { _uiInUseLabel.SetActive(value); }
    }

    /// <summary>
    /// 选中状态
    /// </summary>
    public bool Selected
    {
        get { return _uiSelectedLabel.gameObject.activeSelf; }
        set { _uiSelectedLabel.gameObject.SetActive(value); }
    }

    /// <summary>
    /// 数据
    /// </summary>
    public HeadDecoration Data
    {
        get { return _data; }
        set
        {
            // When the new value compares equal, UpdateState is skipped, so the sprite and grey
            // state refresh only when the data actually changes.
            if (_data != value)
            {
                _data = value;
                UpdateState();
            }
        }
    }

    public void OnClick()
    {
        // With no subscriber, a click does nothing.
        OnSelectedCall?.Invoke(this);
    }
}
