/*
 * Builds the frame picker from the same HeadDecoration config table as the decoration picker, but
 * keeps only entries whose Position is 0. The entry whose Sid equals the first value decoded from
 * the player's head photo string starts selected and in use. Clicks go through OnSelectedItem,
 * which requires VerifyDecoration to succeed before it moves the highlight and raises
 * OnChangedFrameID. After a one-frame wait, the container and the panel are resized to the grid's
 * preferred height.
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
public class HeadFrameSelectPanel : MonoBehaviour
{
    [SerializeField]
    protected RectTransform _uiFramesContainer;

    [SerializeField]
    protected HeadFrameSelectItem item_t;

    /// <summary>
    /// 头像改变时调用
    /// </summary>
    public Action OnChangedFrameID;

    [SerializeField]
    protected float _paddingBottom = 10f;

    /// <summary>
    /// 当前头像框ID
    /// </summary>
    public ushort FrameID
    {
        // Falls back to 1 while no item is current.
        get { return _uiCurrentItem != null ? _uiCurrentItem.Data.Sid : (ushort)1; }
    }

    /// <summary>
    /// Assigned unverified during the build, then only through OnSelectedItem.
    /// </summary>
    protected HeadFrameSelectItem _uiCurrentItem = null;

    protected void Start()
    {
        UpdateState();
    }

    protected void UpdateState()
    {
        HeadPhotoUtils.DecodeHeadPhotoString(Player.Instance.HeadPhoto, out ushort headResId, out ushort headFrcId);
        foreach (Transform trans in _uiFramesContainer)
        {
            // Deferred destruction means the old tiles linger until the frame ends, which is why
            // the resize runs a frame later.
            Destroy(trans.gameObject);
        }

        Dictionary<ushort, HeadDecoration> framesConfig = HeadDecoration.GetConfigs();
        foreach (HeadDecoration data in framesConfig.Values)
        {
            // The check is the reverse of the decoration panel's, so each config entry lands in
            // exactly one of the two pickers.
            if (data.Position != 0)
                continue; //头像框显示

            HeadFrameSelectItem obj = Instantiate<HeadFrameSelectItem>(item_t, _uiFramesContainer, false);
            obj.Data = data;
            if (data.Sid == headResId)
            {
                // Both flags get the same value through the chained assignment.
                obj.Selected = obj.InUse = true;
                _uiCurrentItem = obj;
            }
            else
            {
                obj.Selected = obj.InUse = false;
            }

            obj.OnSelectedCall = OnSelectedItem;
        }

        // Calling this on the pre-marked item fires OnChangedFrameID once at startup. It is a
        // no-op when no frame matched.
        OnSelectedItem(_uiCurrentItem);

        // 滚动区域大小
        StartCoroutine(UpdateSize());
    }

    protected IEnumerator UpdateSize()
    {
        // Skipping a frame lets the new tiles be laid out and the destroyed ones vanish before
        // measuring.
        yield return null;

        // 滚动区域大小
        LayoutRebuilder.ForceRebuildLayoutImmediate(_uiFramesContainer);
        // 容器的尺寸
        float preferHeight = _uiFramesContainer.GetComponent<GridLayoutGroup>().preferredHeight;
        // Worked example: with container pivot y 1, anchoredPosition y -40, a preferred height of
        // 200 and padding 10, posY is -40, so the panel becomes 40 + 200 + 10 = 250 tall.
        _uiFramesContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, preferHeight);

        // container从上往下的坐标
        float posY = _uiFramesContainer.anchoredPosition.y + _uiFramesContainer.rect.height * (1 - _uiFramesContainer.pivot.y);

        // panel尺寸 = container的顶部距离panel的距离 + container的高度 + (panel - container)的距离
        (this.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -posY + preferHeight + _paddingBottom);
    }

    /// <summary>
    /// 选择
    /// </summary>
    /// <param name="item"></param>
    public void OnSelectedItem(HeadFrameSelectItem item)
    {
        // A null item happens only on the startup call when nothing matched.
        if (item == null)
            return;

        ushort sid = item.Data.Sid;
        var vres = HeadPhotoVerifier.VerifyDecoration(sid);
        if (vres != HeadPhotoVerifier.Result.Succ)
        {
            // A rejected frame leaves the current selection unchanged and shows nothing to the
            // player.
            return; //未解锁，无效头像
        }

        if (_uiCurrentItem != null)
        {
            // Clearing the old highlight first keeps a single selected tile. InUse stays on the
            // saved frame.
            _uiCurrentItem.Selected = false;
        }

        _uiCurrentItem = item;
        _uiCurrentItem.Selected = true;

        OnChangedFrameID?.Invoke();
    }
}
