/*
 * One tile in the frame picker, backed by a HeadDecoration config entry. Assigning Data loads the
 * icon and greys it when QuickVerifyDecorationn rejects the Sid. The Selected and InUse flags show
 * or hide their labels, and a click is forwarded to OnSelectedCall for the panel to judge.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像框选择
/// </summary>
public class HeadFrameSelectItem : MonoBehaviour
{
    [SerializeField]
    protected UIImage _uiFrame;

    [SerializeField]
    protected GameObject _uiInUseLabel;

    [SerializeField]
    protected Image _uiSelectedLabel;

    public Action<HeadFrameSelectItem> OnSelectedCall;

    protected HeadDecoration _data;

    protected void UpdateState()
    {
        _uiFrame.sprite = ResourceManager.Instance.GetAsset<Sprite>(_data.Icon);
        // The greying is purely visual; clicking a greyed tile still reaches the panel.
        bool grey = !HeadPhotoVerifier.QuickVerifyDecorationn(_data.Sid);
        _uiFrame.SetGray(grey, true);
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
            // A value that compares equal skips the reload of the sprite and the grey state.
            if (_data != value)
            {
                _data = value;
                UpdateState();
            }
        }
    }

    public void OnClick()
    {
        // The panel sets this callback when it spawns the tile.
        OnSelectedCall?.Invoke(this);
    }
}
