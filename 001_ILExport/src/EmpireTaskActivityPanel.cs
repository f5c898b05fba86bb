/*
 * Renders an empire task activity panel with two tabs, awards and tasks, switched through a radio
 * button group. Assigning EmpireTask rebuilds everything: the unlock state, a horizontal track of
 * integral points with a free and a paid award box under each, and the task panel, followed by
 * progress, red-point tips and remaining time. RefreshActivity applies smaller updates chosen by
 * the runtime type of args[2]: a task target, an integral target box, or a new integral value. A
 * ServerTime command refreshes only the time text. Start selects the first tab and scrolls the
 * track so current progress sits 360 units into the view.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;

public class EmpireTaskActivityPanel : CommonActivityPanel {
    #region 属性
    /// <summary>
    /// Dereferences empireTask, so it is valid only after an activity has been set.
    /// </summary>
    public override ushort ActivitySid { get { return empireTask.Sid; } }

    private RedPoint taskTip = null;
    /// <summary>
    /// Created on first access on the second tab button (index 1); IntegralTip uses the first
    /// button.
    /// </summary>
    public RedPoint TaskTip
    {
        get
        {
            if (taskTip == null)
            {
                taskTip = RedPoint.Create(btnGroup.buttons[1], IconAnchor.UpperRight);
            }
            return taskTip;
        }
    }

    private RedPoint integralTip = null;
    public RedPoint IntegralTip
    {
        get
        {
            if(integralTip == null)
            {
                integralTip = RedPoint.Create(btnGroup.buttons[0], IconAnchor.UpperRight);
            }
            return integralTip;
        }
    }

    private EmpireTask empireTask = null;
    public EmpireTask EmpireTask
    {
        get
        {
            return empireTask;
        }
        // Any non-null assignment triggers a full rebuild; assigning null only clears the
        // reference.
        set
        {
            empireTask = value;
            if (empireTask != null)
            {
                UpdateDisplay();
            }
        }
    }
    #endregion
    #region Inspector
    [Header("广告图片")]
    [SerializeField]
    private UIImage advert_Img = null; // 广告图片
    [Header("按钮组")]
    [SerializeField]
    private Buttongroup btnGroup = null;
    [SerializeField, Header("积分文本")]
    private UIText integral_Text = null; // 积分文本
    [SerializeField, Header("奖励背景")]
    private Transform awardPanel = null;
    [SerializeField, Header("奖励背景")]
    private EmpireTaskActivityTaskPanel taskPanel = null;
    [Header("进度图片")]
    [SerializeField]
    private UIImage m_progress = null; // 进度条
    [SerializeField, Header("活动时间")]
    private UIText m_time = null; // 活动时间
    [Header("锁的图标")]
    [SerializeField]
    private GameObject m_unlockObj = null; // 锁的图标
    [Header("解锁按钮")]
    [SerializeField]
    private UIButton m_unlockBtn = null; // 解锁按钮
    [SerializeField, Header("解锁描述")]
    private UIText m_unlockDesc = null; // 解锁描述
    [Header("解锁提示")]
    [SerializeField]
    private GameObject m_tip = null; // 提示
    [Header("奖励背景")]
    [SerializeField]
    private GameObject m_awardObj = null; // 奖励背景
    [Header("奖励容器")]
    [SerializeField]
    private RectTransform m_contentPanel = null;
    [Header("奖励容器")]
    [SerializeField]
    private RectTransform m_awardPanel = null; // 奖励容器
    [Header("积分点容器")]
    [SerializeField]
    private RectTransform m_pointPanel = null; // 奖励容器
    [Header("免费礼盒容器")]
    [SerializeField]
    private RectTransform m_freePanel = null;
    [SerializeField, Header("付费礼盒容器")]
    private RectTransform m_unlockPanel = null;
    #endregion
    
    /// <summary>
    /// Per-point width; with the paddings it sizes the track. For example, 5 points give 5 × 100 +
    /// 40 + 70 = 610.
    /// </summary>
    private float awardWidth = 100; // 宽度
    private float leftPading = 40;
    private float rightPading = 70;
    private Dictionary<int, EmpireIntegralPoint> points = null;
    private Dictionary<ushort, EmpireAwardBox> boxs = null;
    #region 事件
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("ServerTime");
        m_unlockBtn.onClick.AddListener(UnlockAward);
    }

    private void UnlockAward()
    {
        // Pays for the activity's recharge item, which unlocks the paid reward row.
        Player.Instance.PayGroup.Pay(empireTask.rechargeSid);
    }
    #endregion
    #region UpdateDisplay -- OK
    private void UpdateDisplay()
    {
        #region 第二层Tab按钮
        // The lock icon, the unlock button and its description show only while the paid row is
        // unbought; the tip shows once it is bought.
        m_unlockObj.SetActive(!empireTask.Buy);
        m_unlockBtn.gameObject.SetActive(!empireTask.Buy);
        m_unlockDesc.gameObject.SetActive(!empireTask.Buy);
        // The "###.##" format drops trailing zeros, so 4.99 shows as "4.99" and 10 shows as "10".
        m_unlockBtn.uiText.text = Language.Trans("##8800", Player.Instance.PayGroup.GetModelById(empireTask.rechargeSid).PriceAmount.ToString("###.##"));
        m_tip.SetActive(empireTask.Buy);

        integral_Text.text = empireTask.Integral.ToString(); // 积分数

        // 奖励设置
        List<int> integralPoints = empireTask.GetIntegrals();

        int integral = empireTask.Integral;
        m_awardPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, integralPoints.Count * awardWidth + leftPading + rightPading);
        points = new Dictionary<int, EmpireIntegralPoint>();
        boxs = new Dictionary<ushort, EmpireAwardBox>();
        // All three containers are cleared before the dictionaries refill, so points and boxs
        // mirror only the children just created.
        UIUtils.ClearAll(m_pointPanel, 1);
        UIUtils.ClearAll(m_freePanel);
        UIUtils.ClearAll(m_unlockPanel);
        foreach (var point in integralPoints)
        {
            points.Add(point,EmpireIntegralPoint.Create(m_pointPanel, integral, point));

            // Each point gets a free box and a paid box. A free box is indexed only when it has a
            // target, while the paid box is always indexed by its target's Sid.
            var freeBox = EmpireAwardBox.Create(m_freePanel, empireTask.GetIngegralTarget(point, false));
            var unlockBox = EmpireAwardBox.Create(m_unlockPanel, empireTask.GetIngegralTarget(point, true));
            if(freeBox.Target != null)
            {
                // Free and paid boxes share one dictionary keyed by Sid, so their targets need
                // distinct Sids or Add throws.
                boxs.Add(freeBox.Target.Sid, freeBox);
            }
            boxs.Add(unlockBox.Target.Sid, unlockBox);
        }

        // 任务设计
        taskPanel.UpdateTaskData(empireTask);
        #endregion

        // Passes the list already fetched, so UpdateProgress doesn't call GetIntegrals again.
        UpdateProgress(integralPoints);
        UpdateTip();
        UpdateTime();
    }
    #endregion

    private void Start()
    {
        btnGroup.listener += ChangeMenuEvent;
        btnGroup.SetSelectBtn(0);
        SetCurrentX();
    }

    private void SetCurrentX()
    {
        // Worked example: with fill 0.5 and a track 610 wide, the usable span is 610 − 40 − 70 =
        // 500. The progress point lies at 0.5 × 500 + 40 = 290, so the content shifts to 360 − 290
        // = 70.
        float currentX = 360 - (m_progress.fillAmount * (m_awardPanel.sizeDelta.x - leftPading - rightPading) + leftPading);
        m_contentPanel.anchoredPosition = new Vector2(currentX, 0);
    }

    #region AwardOnClick 鼠标点击奖励背景 -- OK
    public void AwardOnClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.EmpireTaskActivityAllAwardWindow, empireTask);
    }
    #endregion

    private void ChangeMenuEvent(RadioButton button)
    {
        // Index 0 shows the award panel; every other index shows the task panel.
        bool isAward = button.Index == 0;
        awardPanel.gameObject.SetActive(isAward);
        taskPanel.gameObject.SetActive(!isAward);
    }
    // 设置活动
    public override void SetActivity(ActivityType activity)
    {
        // `as` yields null for other activity types, in which case the setter skips the rebuild.
        EmpireTask = activity as EmpireTask;
        UpdateTip();
    }
    // 更新提示
    public void UpdateTip()
    {
        TaskTip.Tip = empireTask.TaskTip;
        IntegralTip.Tip = empireTask.IntegralTip;
        taskPanel.UpdateTip();
    }

    private void UpdateTime()
    {
        // Shows the same text key as the ended case below.
        if(empireTask.Time < 0) // 永久活动
        {
            m_time.text = Language.Trans("##8738");
            return;
        }

        // There are three phases relative to server UTC: before Time it counts down to Time; after
        // Time but before OverTime it counts down to OverTime; after OverTime it shows the ended
        // text. For example, with Time = now + 3600 it shows 3600 s under ##8730.
        int surplusTime = empireTask.Time - ServerDateSync.Instance.ServerUTC;
        if (surplusTime < 0)
        {
            int surplusRunTime = empireTask.OverTime - ServerDateSync.Instance.ServerUTC;
            if(surplusRunTime < 0) // 活动已经结束
            {
                m_time.text = Language.Trans("##8738");
                return;
            }
            else // 活动属于运营中
            {
                m_time.text = Language.Trans("##8794", Number2StringUtils.Number2Time_Ex(surplusRunTime)); // 运营中，
                return;
            }
        }
        else // 活动未结算
        {
            m_time.text = Language.Trans("##8730", Number2StringUtils.Number2Time_Ex(surplusTime));
        }
    }

    // 刷新界面
    public override void RefreshActivity(params object[] args)
    {
        UpdateTip();

        // With three or more args, args[2] carries the changed object and its type picks the
        // update. Otherwise args[1] is the whole activity, and assigning it rebuilds everything.
        if(args.Length > 2)
        {
            if(args[2] is EmpireTaskTarget)
            {
                taskPanel.UpdateTaskData(args[2] as EmpireTaskTarget);
            }
            else if(args[2] is EmpireTaskIntegralTarget)
            {
                EmpireTaskIntegralTarget target = args[2] as EmpireTaskIntegralTarget;
                // Lookup by Sid; the target must have a box from the last rebuild.
                boxs[target.Sid].UpdateDisplay();
            }
            else if(args[2] is int)
            {
                // The int only feeds the label; UpdateProgress reads empireTask.Integral itself.
                integral_Text.text = args[2].ToString();
                UpdateProgress();
            }
        }
        else
        {
            this.EmpireTask = args[1] as EmpireTask;
        }
    }
    // 更新进度
    public void UpdateProgress(List<int> integralPoints = null)
    {
        int index;
        if (integralPoints == null)
        {
            integralPoints = empireTask.GetIntegrals();
        }
        // Existing points and boxes are refreshed in place, not recreated.
        foreach (var point in points.Values)
        {
            point.UpdateIntegral(empireTask.Integral);
        }
        foreach (var box in boxs.Values)
        {
            box.UpdateDisplay();
        }

        // The segment index returned by GetPercent is discarded; only the fill fraction is used.
        m_progress.fillAmount = ProgressUtils.GetPercent(empireTask.Integral, out index, integralPoints.ToArray());
    }

    // 创建脚本
    public static EmpireTaskActivityPanel Create()
    {
        // Loaded synchronously; the caller then supplies the activity through SetActivity.
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/EmpireTask/EmpireTaskActivityPanel.prefab");
        EmpireTaskActivityPanel script = obj.GetComponent<EmpireTaskActivityPanel>();
        return script;
    }
    #region HandlerCmd -- OK
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd == "ServerTime")
        {
            UpdateTime();
        }
    }
    #endregion
}
