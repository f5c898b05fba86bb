/*
 * One tile in the head picture picker. Setting Data to a HeadPhoto entry loads its icon and greys
 * it when QuickVerifyHead fails for the Sid. Selected and InUse are label toggles, and OnClick
 * hands the tile to OnSelectedCall.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像选择
/// </summary>
public class HeadPhotoSelectItem : MonoBehaviour
{
    [SerializeField]
    protected UIImage _uiHead;

    [SerializeField]
    protected GameObject _uiInUseLabel;

    [SerializeField]
    protected Image _uiSelectedLabel;

    public Action<HeadPhotoSelectItem> OnSelectedCall;

    protected HeadPhoto _data;

    protected void UpdateState()
    {
        _uiHead.sprite = ResourceManager.Instance.GetAsset<Sprite>(_data.Icon);
        // Greying here only changes how the tile looks; the panel still runs the full check when
        // the tile is clicked.
        bool grey = !HeadPhotoVerifier.QuickVerifyHead(_data.Sid);
        _uiHead.SetGray(grey, true);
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
    public HeadPhoto Data
    {
        get { return _data; }
        set
        {
            // An equal value skips UpdateState, so a repeated assignment does not reload the
            // sprite.
            if (_data != value)
            {
                _data = value;
                UpdateState();
            }
        }
    }

    public void OnClick()
    {
        // Does nothing until the panel assigns a callback.
        OnSelectedCall?.Invoke(this);
    }
}
