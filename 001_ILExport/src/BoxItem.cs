/*
 * Shows one reward box that holds a score and a reward id, and changes how it looks and what a
 * click does based on its state. InitBoxItemData stores the id and score and writes the score to
 * the label. Each assignment to BoxState then replaces the button's click handler and shows or
 * hides the box, glow and opened images. A clickable box sends a reward request with the stored
 * id, while gray and opened boxes open a detail window and pass this component to it.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class BoxItem : MonoBehaviour
{
    public enum BoxItemState
    {
        Gray = 1, //不可点击状态
        CanOpen = 2, //可点击状态
        Opened = 3, //开启状态
    }


    private int _boxItemIntegral; //单个宝箱积分

    private ushort _boxAwardSid; //宝箱物品

    /// <summary>
    /// Holds a BoxItemState value as an int. A value outside 1–3 matches no branch, so the previous
    /// click listener stays and all three images are hidden.
    /// </summary>
    private int _boxState; //状态

    [SerializeField] private UIButton BoxBtn = null;
    [SerializeField] private UIImage boxImg = null;
    [SerializeField] private GameObject lightImg = null;
    [SerializeField] private Image OpenedImg = null;
    [SerializeField] private Text boxIntegral = null;


    public int BoxItemIntegral
    {
        get { return _boxItemIntegral; }
    }

    public ushort BoxAwardSid
    {
        get { return _boxAwardSid; }
    }

    public int BoxState
    {
        // Every assignment reapplies the visuals, even when the value is unchanged, so setting
        // CanOpen twice calls AddJumpBoxEffect twice.
        set
        {
            _boxState = value;
            UpdateBoxState();
        }
        get { return _boxState; }
    }

    /// <summary>
    /// 更新箱子状态
    /// </summary>
    private void UpdateBoxState()
    {
        var GrayState = _boxState == (int) BoxItemState.Gray;
        var canOpenState = _boxState == (int) BoxItemState.CanOpen;
        var openedState = _boxState == (int) BoxItemState.Opened;

        if (GrayState)
        {
            // Removing all listeners before adding one leaves the button with a single handler
            // across repeated state changes.
            BoxBtn.onClick.RemoveAllListeners();
            BoxBtn.onClick.AddListener(OnClick_GrayBox);
        }
        else if (canOpenState)
        {
            EffectBox.AddJumpBoxEffect(boxImg);
            BoxBtn.onClick.RemoveAllListeners();
            BoxBtn.onClick.AddListener(OnClick_CanOpenBox);
        }
        else if (openedState)
        {
            BoxBtn.onClick.RemoveAllListeners();
            BoxBtn.onClick.AddListener(OnClick_OpenedBox);
        }

        // The box image shows for Gray and CanOpen, the glow only for CanOpen, and the opened
        // image only for Opened. For example, state 3 hides both the box and the glow.
        boxImg.gameObject.SetActive(canOpenState | GrayState);
        lightImg.gameObject.SetActive(canOpenState);
        OpenedImg.gameObject.SetActive(openedState);
    }

    /// <summary>
    /// 点击可开启的箱子
    /// </summary>
    private void OnClick_CanOpenBox()
    {
        Debug.Log("可开启的箱子有什么奖励？");
        var request = new RqtBoxAward(this._boxAwardSid);
        request.Exec();
    }

    /// <summary>
    /// 点击灰色置灰箱子
    /// </summary>
    private void OnClick_GrayBox()
    {
        Debug.Log("置灰的箱子有什么奖励？");
        UIManager.Instance.ShowWindow(WINDOW_DEF.DailyRewardDetailWindow, this);
    }

    /// <summary>
    /// 点击开启过的箱子
    /// </summary>
    private void OnClick_OpenedBox()
    {
        Debug.Log("已经打开的箱子有什么奖励？");
        UIManager.Instance.ShowWindow(WINDOW_DEF.DailyRewardDetailWindow, this);
    }


    /// <summary>
    /// 初始化箱子
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="integral"></param>
    public BoxItem InitBoxItemData(ushort sid, int integral)
    {
        _boxAwardSid = sid;
        _boxItemIntegral = integral;

        boxIntegral.text = _boxItemIntegral.ToString();

        // Returns this so a caller can chain calls, such as setting BoxState right after
        // initialising.
        return this;
    }
}
