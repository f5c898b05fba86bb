/*
 * Lets the player build a legion flag from frame, emblem and colour panels and returns the result
 * as one encoded int. Show opens the prefab, decodes the given code into the panels and stores the
 * callback. Each panel change re-encodes the three selected ids into the preview flag. Confirm
 * passes the preview's code to the callback and closes, while the close button passes 0, and the
 * frame and colour panels are kept in step so each shows the other's current choice.
 */
using System;
using System.Collections;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 军团旗帜编辑面板
/// </summary>
public class LegionFlagEditPrompt : UIPrompt, IPointerClickHandler
{
    /// <summary>
    /// Receives the final code on confirm or 0 on close, and Show assigns it only after Data has
    /// been set.
    /// </summary>
    protected Action<int> _callback;

    [SerializeField]
    protected LegionFlagView _uiFlag;
    [SerializeField]
    protected LegionFlagFramePanel _uiFramePanel;
    [SerializeField]
    protected LegionFlagEmblemPanel _uiEmblemPanel;
    [SerializeField]
    protected LegionFlagColorPanel _uiColorPanel;
    [SerializeField]
    protected RectTransform _uiVBox;
    [SerializeField]
    protected RichText _uiSureText;

    /// <summary>
    /// 数据，旗帜编码
    /// </summary>
    public int Data
    {
        get
        {
            return _uiFlag.Data;
        }
        set
        {
            _uiFlag.Data = value;
            // 解码
            byte frameID;
            byte emblemID;
            byte colorID;
            // A code of 0 is replaced by the default triple 1, 2, 3, which matches the fallback
            // configs the item views use, and the preview is re-encoded from it.
            if (value == 0)
            {
                frameID = 1;
                emblemID = 2;
                colorID = 3;
                _uiFlag.Data = LegionFlagUtils.Encode(frameID, emblemID, colorID);
            }
            else
            {
                LegionFlagUtils.Decode(value, out frameID, out emblemID, out colorID);
            }
            // 显示
            _uiFramePanel.FrameID = _uiColorPanel.FrameID = frameID;
            // Frame and colour panels both receive the frame and colour ids, so frame choices can
            // be drawn in the current colour and colour choices on the current frame.
            _uiColorPanel.ColorID = _uiFramePanel.ColorID = colorID;
            _uiEmblemPanel.EmblemID = emblemID;
            StartCoroutine(UpdateSize());
        }
    }

    /// <summary>
    /// 构造完成
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        _uiFramePanel.OnChanged += OnFrameChanged;
        _uiEmblemPanel.OnChanged += OnEmblemChanged;
        _uiColorPanel.OnChanged += OnColorChanged;
    }

    // Use this for initialization
    void Start ()
    {
        _uiSureText.text = Language.Trans("##14051", LegionCfg.LegionChangeFlag);
    }

    /// <summary>
    /// 旗帜更新
    /// </summary>
    protected void UpdateState()
    {
        // The preview is built from the panels' selected ids, not from Data, so it matches what
        // the panels report at that moment.
        var frameID = _uiFramePanel.SelectedFrameID;
        var emblemID = _uiEmblemPanel.SelectedEmblemID;
        var colorID = _uiColorPanel.SelectedColorID;
        _uiFlag.Data = LegionFlagUtils.Encode(frameID, emblemID, colorID);
    }
    /// <summary>
    /// 边框变更
    /// </summary>
    protected void OnFrameChanged()
    {
        _uiColorPanel.FrameID = _uiFramePanel.SelectedFrameID;
        StartCoroutine(UpdateSize());
        UpdateState();
    }
    /// <summary>
    /// 徽记变更
    /// </summary>
    protected void OnEmblemChanged()
    {
        UpdateState();
    }
    /// <summary>
    /// 颜色变更
    /// </summary>
    protected void OnColorChanged()
    {
        _uiFramePanel.ColorID = _uiColorPanel.SelectedColorID;
        StartCoroutine(UpdateSize());
        UpdateState();
    }
    /// <summary>
    /// 点击确定按钮
    /// </summary>
    public void OnClickConfirmButton()
    {
        if (_callback != null)
        {
            _callback(_uiFlag.Data);
        }
        Close();
    }

    /// <summary>
    /// 尺寸刷新
    /// </summary>
    protected IEnumerator UpdateSize()
    {
        // Waiting one frame lets the panels apply their changes before the vertical box is marked
        // for a layout rebuild.
        yield return null;
        LayoutRebuilder.MarkLayoutForRebuild(_uiVBox);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnClickCloseButton()
    {
        if (_callback != null)
        {
            _callback(0);
        }
        Close();
    }

    // Show方法
    public static void Show(int flagCode, Action<int> callback)
    {
        var prompt = Show("UPrefabs/Window/Legion/LegionFlagEdit/LegionFlagEditPrompt.prefab");
        prompt.GetComponent<LegionFlagEditPrompt>().Data = flagCode;
        prompt.GetComponent<LegionFlagEditPrompt>()._callback = callback;
    }

    // 当鼠标点击时
    public void OnPointerClick(PointerEventData eventData)
    {
        // Only a click that lands directly on the prompt's own object, not on a child, closes it,
        // and this path does not invoke the callback.
        if (eventData.pointerEnter == this.gameObject)
        {
            this.Close();
        }
    }
}
