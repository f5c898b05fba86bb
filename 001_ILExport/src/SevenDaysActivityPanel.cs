/*
 * Shows a seven-day activity. It builds a scrollable row of day buttons joined by line prefabs,
 * score boxes along a progress bar, and the task list for the selected day. Assigning Activity
 * rebuilds everything through UpdateDisplay, which ends by selecting the current day. The button
 * group's listener then rebuilds that day's tasks in ChangeMenuEvent. A partial refresh that
 * carries a task or score target in args[2] updates only the matching item or box. The previous
 * and next buttons step currentPage and slide the row so the chosen button stays in view.
 */
using Core;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SevenDaysActivityPanel : CommonActivityPanel
{
    /// <summary>
    /// 总进度条
    /// </summary>
    [SerializeField] private UIImage totalProgress_Bar = null;

    /// <summary>
    /// 任务描述面板
    /// </summary>
    [SerializeField] private RectTransform taskItem_Panel = null;

    /// <summary>
    /// 按钮组
    /// </summary>
    [SerializeField] private Buttongroup buttonGroup = null;

    /// <summary>
    /// Content and scroll rect of the day-button row. OnAddPage moves this content when it scrolls.
    /// </summary>
    [SerializeField] private RectTransform m_btnContent = null;
    [SerializeField] private UIScrollRect m_btnScroll = null;
    [SerializeField] private UIButton m_lastBtn = null;
    [SerializeField] private UIButton m_nextBtn = null;
    /// <summary>
    /// 子节点的宽度
    /// </summary>
    const float childWidth = 150.0f;
    /// <summary>
    /// 可视区域的宽度
    /// </summary>
    protected float viewWidth = 0.0f;
    /// <summary>
    /// 最后一个积分箱子
    /// </summary>
    [SerializeField] private SevenDaysBox m_finalBox = null;
    /// <summary>
    /// 完成积分
    /// </summary>
    [SerializeField] private UIText m_finishCount = null;

    /// <summary>
    /// 当前显示页
    /// </summary>
    int currentPage = 0;
    /// <summary>
    /// 日期按钮
    /// </summary>
    List<SevenDayRadioBtn> buttons = new List<SevenDayRadioBtn>();
    /// <summary>
    /// 线的资源
    /// </summary>
    const string m_lineUrl = "UPrefabs/Window/Activity/CommonActivity/SevenDays/SevenDayRadioLine.prefab";
    /// <summary>
    /// 活动对象
    /// </summary>
    SevenDays activity = null;

    #region 数据

    /// <summary>
    /// 积分目标及其箱子
    /// </summary>
    Dictionary<ushort, SevenDaysBox> boxs = new Dictionary<ushort, SevenDaysBox>();

    /// <summary>
    /// 目标列表
    /// </summary>
    Dictionary<ushort, SevenDaysActivityTaskItem> taskItems = new Dictionary<ushort, SevenDaysActivityTaskItem>();

    #endregion

    /// <summary>
    /// Any assignment, even of the same object, fully rebuilds the display.
    /// </summary>
    public SevenDays Activity { get { return activity; } set { activity = value; UpdateDisplay(); } }

    /// <summary>
    /// This reads activity directly, so it throws until SetActivity has run.
    /// </summary>
    public override ushort ActivitySid { get { return activity.Sid; } }
    protected override void Awake()
    {
        base.Awake();
        buttonGroup.listener += ChangeMenuEvent;
        m_lastBtn.onClick.AddListener(() =>
        {
            OnAddPage(-1);
        });
        m_nextBtn.onClick.AddListener(() =>
        {
            OnAddPage(1);
        });
    }

    protected void Start()
    {
        // viewWidth stays 0 until Start runs, and OnAddPage uses it to test whether a button is
        // visible.
        viewWidth = m_btnScroll.viewport.rect.width;
    }

    #region 显示层
    private void UpdateDisplay()
    {
        // Old buttons, lines and boxes are removed first, so a repeated assignment does not
        // duplicate them.
        buttonGroup.Clear();

        UIUtils.ClearAll(m_btnContent);

        UIUtils.ClearAll(totalProgress_Bar.transform);
        boxs.Clear();

        int maxNum = activity.TotalDay;

        buttons.Clear();
        // For n days this makes n buttons labelled 1..n and n-1 lines between them. For example, 7
        // days give 7 buttons and 6 lines.
        for (int i = 0; i < maxNum; i++)
        {
            buttons.Add(SevenDayRadioBtn.Create(m_btnContent, i + 1, activity.Sid));
            if (i < maxNum - 1)
            {
                ResourceManager.Instance.InstantiateSync<GameObject>(m_lineUrl, m_btnContent, false);
            }
        }
        //进度箱子
        List<SevenDaysIntegralTarget> integralTargets = activity.IntegralTargets;
        // With a bar 400 wide and 4 targets, perWidth is 100. Three boxes are placed at 100, 200
        // and 300, and the last target goes to m_finalBox. At least one target is needed, or
        // indexing the last target throws.
        var perWidth = (totalProgress_Bar.transform as RectTransform).rect.width / integralTargets.Count;
        for (int i = 0; i < integralTargets.Count - 1; i++)
        {
            boxs.Add(integralTargets[i].Sid, SevenDaysBox.Create(totalProgress_Bar.transform, integralTargets[i], perWidth * (i + 1), true));
        }
        m_finalBox.SetTarget(integralTargets[integralTargets.Count - 1], 0, false);
        // Radio buttons are collected from the content in child order, and that order gives the
        // page indices used by ChangeMenuEvent.
        buttonGroup.AddButtons(m_btnContent.GetComponentsInChildren<RadioButton>());

        UpdateProgress();

        InitTasks();
    }

    private void InitTasks()
    {
        // activity.Day is 1-based and is clamped to indices 0..6. For example, Day 9 selects 6 and
        // Day 0 selects 0.
        var selecteDay = activity.Day - 1;
        selecteDay = selecteDay < 0 ? 0 : selecteDay;//最小第0天显示
        selecteDay = selecteDay > 6 ? 6 : selecteDay;//最大第6天显示
        buttonGroup.SetSelectBtn(selecteDay);
        // Example: a selected index of 2 gives 320 - 300 - 75 = -55 as the row's x offset.
        int endOffSet = 320 - selecteDay * 150 - 75;
        m_btnContent.anchoredPosition = new Vector2(endOffSet, 0);

        //活动任务项的处理在切换选项里面
    }

    /// <summary>
    /// The fill comes from ProgressUtils.GetPercent using the current Integral and IntegralPoints.
    /// The box states are then refreshed.
    /// </summary>
    private void UpdateProgress()
    {
        //取进度
        int targetCnt;
        //取得进度值
        totalProgress_Bar.fillAmount = ProgressUtils.GetPercent(activity.Integral, out targetCnt, activity.IntegralPoints);
        //处理数据
        m_finishCount.text = Language.Trans("##8765", activity.Integral);
        UpdateBox();
    }

    private void UpdateBox()
    {
        // Any target without its own box is assigned to m_finalBox. After UpdateDisplay, that is
        // only the last target.
        List<SevenDaysIntegralTarget> integralTargets = activity.IntegralTargets;
        foreach (var intergral in integralTargets)
        {
            SevenDaysBox box;
            if (boxs.TryGetValue(intergral.Sid, out box))
                box.Target = intergral;
            else
                m_finalBox.Target = intergral;
        }
    }

    public void UpdateButtonTips()
    {
        foreach (var button in buttons)
        {
            // The tip for each button is looked up by its Index.
            button.Tip.Tip = activity.GetTip(button.Index);
        }
    }

    public override void RefreshActivity(params object[] args)
    {
        // args[1] is the whole activity. When a third argument is present, only the target it
        // carries is updated.
        if (args.Length > 2)
        {
            //更新activity
            if (args[2] is SevenDaysTarget)
            {
                UpdateDisplay(args[2] as SevenDaysTarget);
            }
            else if (args[2] is SevenDaysIntegralTarget)
            {
                UpdateDisplay(args[2] as SevenDaysIntegralTarget);
            }
        }
        else
        {
            Activity = args[1] as SevenDays;
        }
    }

    public void UpdateDisplay(SevenDaysTarget task)
    {
        SevenDaysActivityTaskItem item;
        // An item exists only when the task's day is the page on screen. Otherwise only the tip
        // and progress change.
        if (taskItems.TryGetValue(task.Sid, out item))
        {
            item.Target = task;
        }

        // task.Day is 1-based. A day outside 1..buttons.Count throws ArgumentOutOfRangeException.
        buttons[task.Day - 1].Tip.Tip = activity.GetTip(task.Day - 1);

        //更新进度
        UpdateProgress();
    }

    /// <summary>
    /// This does not call UpdateProgress, so the bar fill and score text stay as they were.
    /// </summary>
    public void UpdateDisplay(SevenDaysIntegralTarget integral)
    {
        SevenDaysBox box;
        if (boxs.TryGetValue(integral.Sid, out box))
            box.Target = integral;
        else
            m_finalBox.Target = integral;
    }

    public override void SetActivity(ActivityType activity)
    {
        this.Activity = activity as SevenDays;
    }
    #endregion

    #region 业务逻辑
    /// <summary>
    /// 切换当前页
    /// </summary>
    private void ChangeMenuEvent(RadioButton button)
    {
        // The button Index is a 0-based page, and the page is day Index + 1.
        currentPage = button.Index;

        UIUtils.ClearAll(taskItem_Panel);
        taskItems.Clear();
        List<SevenDaysTarget> targets = activity.GetTargetsByDay(currentPage + 1);
        int day = activity.Day;
        foreach (var target in targets)
        {
            // The third argument is true for tasks on days later than the activity's current day.
            taskItems.Add(target.Sid, SevenDaysActivityTaskItem.Create(taskItem_Panel, target, target.Day > day));
        }
    }
    /// <summary>
    /// 跳转页面
    /// </summary>
    private void OnAddPage(int addPage)
    {
        currentPage += addPage;
        // Stepping past either end clamps currentPage and returns without selecting anything or
        // scrolling.
        if (currentPage < 0)
        {
            currentPage = 0;
            return;
        }
        else if (currentPage >= buttons.Count)
        {
            currentPage = buttons.Count - 1;
            return;
        }
        //-1表示<- 1：表示->
        float endPos = 0;
        //当前content距离左边的距离
        float moveOffset = m_btnContent.anchoredPosition.x;

        //当前要处理的按钮距离content左边的距离
        float btnOffset = buttons[currentPage].transform.localPosition.x;

        //判定要处理的按钮是不是在可见区域之外
        if (-moveOffset > btnOffset)
        {
            //按钮只会跑道左边
            endPos = -btnOffset;
        }
        else if (btnOffset + childWidth > viewWidth - moveOffset)
        {
            //viewWidth - btnOffset - childWidth是按钮居于右边框 - moveOffset 是保证按钮到右边框距离不变
            endPos = viewWidth - btnOffset - childWidth;
        }
        else
        {
            //不在区域之外，直接返回
            buttonGroup.SetSelectBtn(currentPage);
            return;
        }
        // Reached only when the button lies outside the view. Example: with viewWidth 640, an
        // offset of -55 and a button at x 600, 750 is greater than 695, so endPos is 640 - 600 -
        // 150 = -110. With an offset of -300 and a button at 150, endPos is -150.
        m_lastBtn.interactable = false;
        m_nextBtn.interactable = false;
        buttonGroup.SetSelectBtn(currentPage);
        // Both page buttons stay disabled during the 0.3 second tween, so rapid clicks cannot
        // start overlapping moves.
        m_btnContent.DOAnchorPosX(endPos, 0.3f).OnComplete(() =>
        {
            m_lastBtn.interactable = true;
            m_nextBtn.interactable = true;
        });
    }
    #endregion

    public static SevenDaysActivityPanel Create()
    {
        // The prefab is created synchronously with no parent, so the caller must place it.
        GameObject panel = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/SevenDays/SevenDaysActivityPanel.prefab", null, false);
        SevenDaysActivityPanel ui = panel.GetComponent<SevenDaysActivityPanel>();
        return ui;
    }
}
