/*
 * Builds the head picture picker with one tile for every HeadPhoto config entry, with no
 * filtering. The head ID comes from the return value of DecodeHeadPhotoString. The matching tile
 * starts selected and in use. A click passes through OnSelectedItem: when VerifyHead fails it
 * shows a red tip instead of staying silent, otherwise it moves the highlight and raises
 * OnChangedHeadID. A one-frame-delayed coroutine then fits the container and the panel to the
 * grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像选择
/// </summary>
public class HeadPhotoSelectPanel : MonoBehaviour
{
    [SerializeField]
    protected RectTransform _uiHeadsContainer;

    [SerializeField]
    protected HeadPhotoSelectItem item_t;

    /// <summary>
    /// 头像改变时调用
    /// </summary>
    public Action OnChangedHeadID;

    [SerializeField]
    protected float _paddingBottom = 10f;

    /// <summary>
    /// 当前头像ID
    /// </summary>
    public ushort HeadID
    {
        // Returns 1 when no tile is current.
        get { return _uiCurrentItem != null ? _uiCurrentItem.Data.Sid : (ushort)1; }
    }

    /// <summary>
    /// Set without verification during the build and otherwise only by OnSelectedItem.
    /// </summary>
    protected HeadPhotoSelectItem _uiCurrentItem = null;

    protected void Start()
    {
        UpdateState();
    }

    protected void UpdateState()
    {
        ushort headResId = HeadPhotoUtils.DecodeHeadPhotoString(Player.Instance.HeadPhoto, out _, out _);
        foreach (Transform trans in _uiHeadsContainer)
        {
            // The old tiles are destroyed only at frame end, so measuring waits for UpdateSize's
            // one-frame delay.
            Destroy(trans.gameObject);
        }

        Dictionary<ushort, HeadPhoto> headsConfig = HeadPhoto.GetConfigs();
        foreach (HeadPhoto data in headsConfig.Values)
        {
            HeadPhotoSelectItem obj = Instantiate<HeadPhotoSelectItem>(item_t, _uiHeadsContainer, false);
            obj.Data = data;
            if (data.Sid == headResId)
            {
                // InUse and Selected receive the same value.
                obj.Selected = obj.InUse = true;
                _uiCurrentItem = obj;
            }
            else
            {
                obj.Selected = obj.InUse = false;
            }

            obj.OnSelectedCall = OnSelectedItem;
        }

        // Fires OnChangedHeadID once for the starting head if it verifies, and shows the red tip
        // if it does not. It does nothing when no tile matched.
        OnSelectedItem(_uiCurrentItem);

        // 滚动区域大小
        StartCoroutine(UpdateSize());
    }

    protected IEnumerator UpdateSize()
    {
        // The wait lets the destroyed tiles leave and the new ones lay out before the grid height
        // is read.
        yield return null;

        // 滚动区域大小
        LayoutRebuilder.ForceRebuildLayoutImmediate(_uiHeadsContainer);
        // 容器的尺寸
        float preferHeight = _uiHeadsContainer.GetComponent<GridLayoutGroup>().preferredHeight;
        // Worked example: with pivot y 0.5, anchoredPosition y -100 and a height of 200, posY is
        // -100 + 200 × 0.5 = 0. With padding 10 the panel becomes 0 + 200 + 10 = 210 tall.
        _uiHeadsContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, preferHeight);

        // container从上往下的坐标
        float posY = _uiHeadsContainer.anchoredPosition.y + _uiHeadsContainer.rect.height * (1 - _uiHeadsContainer.pivot.y);

        // panel尺寸 = container的顶部距离panel的距离 + container的高度 + (panel - container)的距离
        (this.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -posY + preferHeight + _paddingBottom);
    }

    /// <summary>
    /// 选择
    /// </summary>
    /// <param name="item"></param>
    public void OnSelectedItem(HeadPhotoSelectItem item)
    {
        if (item == null)
            return;

        ushort headResId = item.Data.Sid;
        var vres = HeadPhotoVerifier.VerifyHead(headResId);
        if (vres != HeadPhotoVerifier.Result.Succ)
        {
            // Unlike the frame and decoration pickers, a failed check gives visible feedback. The
            // selection is left unchanged.
            TipsCoontrol.Show(Language.Trans("##CustomHeadPhoto_InvaidHeadTip"), ColorCC.RED);
        }
        else
        {
            if (_uiCurrentItem != null)
            {
                // Only the highlight moves; InUse keeps marking the player's saved head.
                _uiCurrentItem.Selected = false;
            }

            _uiCurrentItem = item;
            _uiCurrentItem.Selected = true;

            OnChangedHeadID?.Invoke();
        }
    }
}
