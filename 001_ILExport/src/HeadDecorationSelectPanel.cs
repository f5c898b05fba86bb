/*
 * Builds the decoration picker from the HeadDecoration config table. UpdateState clears the
 * container and spawns one item for each entry with a non-zero Position. The item whose Sid equals
 * the decoration ID decoded from the player's head photo string is marked selected and in use.
 * Clicks route back to OnSelectedItem, which accepts an item only if VerifyDecoration succeeds,
 * then moves the highlight and raises OnChangedDecorationID. A coroutine then waits a frame and
 * resizes the container and the panel to fit the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像框选择
/// </summary>
public class HeadDecorationSelectPanel : MonoBehaviour
{
    [SerializeField]
    protected RectTransform _uiDecorationContainer;

    [SerializeField]
    protected HeadDecorationSelectItem item_t;

    /// <summary>
    /// 头衔改变时调用
    /// </summary>
    public Action OnChangedDecorationID;

    [SerializeField]
    protected float _paddingBottom = 10f;

    /// <summary>
    /// 当前装饰ID
    /// </summary>
    public ushort DecorationID
    {
        // Returns 2 when no item is current, for example when the player's decoration ID matched
        // no shown entry.
        get { return _uiCurrentItem != null ? _uiCurrentItem.Data.Sid : (ushort)2; }
    }

    /// <summary>
    /// Set directly during the build to the matching item, without verification, and afterwards
    /// only by OnSelectedItem.
    /// </summary>
    protected HeadDecorationSelectItem _uiCurrentItem = null;

    protected void Start()
    {
        UpdateState();
    }

    protected void UpdateState()
    {
        HeadPhotoUtils.DecodeHeadPhotoString(Player.Instance.HeadPhoto, out ushort headResId, out ushort headDecId);
        foreach (Transform trans in _uiDecorationContainer)
        {
            // Destroy is deferred to the end of the frame, so the old children still exist during
            // this call; UpdateSize waits a frame before measuring.
            Destroy(trans.gameObject);
        }

        Dictionary<ushort, HeadDecoration> headsConfig = HeadDecoration.GetConfigs();
        foreach (HeadDecoration data in headsConfig.Values)
        {
            if (data.Position == 0)
                continue; //头像不显示

            HeadDecorationSelectItem obj = Instantiate<HeadDecorationSelectItem>(item_t, _uiDecorationContainer, false);
            obj.Data = data;
            if (data.Sid == headDecId)
            {
                // The chained assignment gives InUse and Selected the same value.
                obj.Selected = obj.InUse = true;
                _uiCurrentItem = obj;
            }
            else
            {
                obj.Selected = obj.InUse = false;
            }

            obj.OnSelectedCall = OnSelectedItem;
        }

        // Re-selecting the already-current item mainly fires OnChangedDecorationID once, so
        // listeners see the starting ID. If nothing matched, the null check makes this do nothing.
        OnSelectedItem(_uiCurrentItem);

        // 滚动区域大小
        StartCoroutine(UpdateSize());
    }

    protected IEnumerator UpdateSize()
    {
        // Waiting one frame lets the destroyed children disappear and the new items join the
        // layout before measurement.
        yield return null;

        // 滚动区域大小
        LayoutRebuilder.ForceRebuildLayoutImmediate(_uiDecorationContainer);
        // 容器的尺寸
        float preferHeight = _uiDecorationContainer.GetComponent<GridLayoutGroup>().preferredHeight;
        // Worked example for the next two steps: with pivot y 1 and anchoredPosition y -50, posY
        // is -50. A preferred height of 300 plus padding 10 then gives the panel 50 + 300 + 10 =
        // 360.
        _uiDecorationContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, preferHeight);

        // container从上往下的坐标
        float posY = _uiDecorationContainer.anchoredPosition.y + _uiDecorationContainer.rect.height * (1 - _uiDecorationContainer.pivot.y);

        // panel尺寸 = container的顶部距离panel的距离 + container的高度 + (panel - container)的距离
        (this.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -posY + preferHeight + _paddingBottom);
    }

    /// <summary>
    /// 选择
    /// </summary>
    /// <param name="item"></param>
    public void OnSelectedItem(HeadDecorationSelectItem item)
    {
        // A null item comes from the startup call when no entry matched the player's decoration.
        if (item == null)
            return;

        ushort sid = item.Data.Sid;
        var vres = HeadPhotoVerifier.VerifyDecoration(sid);
        // A decoration that fails verification is ignored without feedback, and the previous
        // selection stays highlighted.
        if (vres != HeadPhotoVerifier.Result.Succ)
        {
            return; //未解锁，无效头像
        }

        if (_uiCurrentItem != null)
        {
            // Only one item keeps its highlight at a time. The InUse label is never touched here,
            // so it keeps marking the player's saved choice.
            _uiCurrentItem.Selected = false;
        }

        _uiCurrentItem = item;
        _uiCurrentItem.Selected = true;

        OnChangedDecorationID?.Invoke();
    }
}
