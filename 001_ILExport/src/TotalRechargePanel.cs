/*
 * Panel for the cumulative recharge activity, shown inside the common activity container.
 * SetActivity and RefreshActivity both assign Activity. The first assignment after activity was
 * null clears the panel, creates one ActivityTaskItem per target and writes the countdown text.
 * Later assignments only update items whose target sid already exists. ServerTime commands
 * recompute the countdown, and the recharge button opens the pay window on its gift page.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
public class TotalRechargePanel : CommonActivityPanel
{
    /// <summary>
    /// 活动的sid
    /// </summary>
    public override ushort ActivitySid
    {
        get
        {
            // Dereferences activity, so it can only be read after an activity has been assigned.
            return activity.Sid;
        }
    }
    /// <summary>
    /// 指向的活动数据
    /// </summary>
    public TotalRecharge Activity
    {
        get { return activity; }
        set
        {
            // init is computed before the field is overwritten, so it is true only when no
            // activity was held. Assigning null resets this, and the next non-null value rebuilds
            // the panel.
            bool init = activity == null;
            activity = value;
            UpdateDisplay(init);
        }

    }
    /// <summary>
    /// 充值按钮
    /// </summary>
    [SerializeField]
    private UIButton m_rechargeBtn = null;
    /// <summary>
    /// 时间文本
    /// </summary>
    [SerializeField]
    private UIText m_time = null;
    /// <summary>
    /// 窗口父类
    /// </summary>
    [SerializeField]
    private RectTransform m_panel = null;
    /// <summary>
    /// 用于检测本地数据修改的字典
    /// </summary>
    private Dictionary<ushort, ActivityTaskItem> itemDict = new Dictionary<ushort, ActivityTaskItem>();
    private TotalRecharge activity = null;
    #region 表现相关
    /// <summary>
    /// 初始化函数
    /// 服务器时间更新协议注册
    /// + 充值按钮点击监听
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Registered so that HandlerCmd receives ServerTime commands and refreshes the countdown
        // text.
        this.RegistCmd("ServerTime", false, CmdPriority.Highest);//服务器时间窗口更新
        m_rechargeBtn.onClick.AddListener(OnClick);
    }
    /// <summary>
    /// 充值
    /// </summary>
    private void OnClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gift);

    }
    /// <summary>
    /// 当新数据赋值时更新界面
    /// </summary>
    /// <param name="init"></param>
    private void UpdateDisplay(bool init)
    {
        // A null activity, for example from a failed as-cast, leaves the panel as it was.
        if (activity == null)
            return;
        if (init)
        {
            // The children and itemDict are cleared together so that the dictionary keys always
            // match the rows on screen.
            UIUtils.ClearAll(m_panel);
            itemDict.Clear();
            foreach (var target in activity.Targets)
            {
                // Add throws if two targets share a sid.
                itemDict.Add(target.Sid, ActivityTaskItem.Create(m_panel, target));
            }
            // The countdown is written here only on rebuild; after that, only ServerTime commands
            // update it.
            UpdateTime();
        }
        else
        {
            // Targets with no existing row are ignored; new targets appear only after a rebuild.
            foreach (var target in activity.Targets)
            {
                ActivityTaskItem item;
                if (itemDict.TryGetValue(target.Sid, out item))
                {
                    item.UpdateState(target);
                }
            }
        }
    }
    /// <summary>
    /// 更新时间函数
    /// 判断活动进程，早于活动开始时间结束展示活动还有多久开始
    /// 存在活动结束时间展示多久后活动结束 否则活动结束
    /// </summary>
    private void UpdateTime()
    {
        // serverUtc is the start time minus the current server time. With start 1000 and now 900,
        // it gives 100, and ##8730 shows the time until the start. With now 1200, it goes
        // negative, and lastOver = OverTime - now. OverTime 1500 gives 300 for ##8794; OverTime
        // 1100 gives -100 and selects ##8738. Exactly 0 takes the ##8730 branch.
        int serverUtc = activity.Time - ServerDateSync.Instance.ServerUTC;
        if (serverUtc < 0)
        {
            int lastOver = activity.OverTime - ServerDateSync.Instance.ServerUTC;
            if (lastOver < 0) m_time.text = Language.Trans("##8738");
            else m_time.text = Language.Trans("##8794", Number2StringUtils.Number2Time_Ex(lastOver));
        }
        else m_time.text = Language.Trans("##8730", Number2StringUtils.Number2Time_Ex(serverUtc));
    }
    /// <summary>
    /// 更新单个目标项的状态
    /// </summary>
    /// <param name="target"></param>
    private void UpdateDisplay(TotalRechargeTarget target)
    {
        // The target's sid must already be in itemDict, or the indexer throws
        // KeyNotFoundException.
        itemDict[target.Sid].UpdateState(target);
    }
    #endregion

    #region 数据相关
    /// <summary>
    /// 外观更新函数
    /// </summary>
    public override void RefreshActivity(params object[] args)
    {
        // More than two arguments means args[2] carries one changed target. Otherwise args[1]
        // carries the whole activity, which goes through the Activity setter.
        if (args.Length > 2)
        {
            UpdateDisplay(args[2] as TotalRechargeTarget);
        }
        else
        {
            Activity = args[1] as TotalRecharge;
        }
    }
    /// <summary>
    /// 设置活动数据
    /// </summary>
    public override void SetActivity(ActivityType activity)
    {
        // A value that is not a TotalRecharge becomes null through the as-cast, and UpdateDisplay
        // then returns early.
        Activity = activity as TotalRecharge;
    }

    /// <summary>
    /// 接收指令判断是否是更新时间
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    #endregion
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
    }
    /// <summary>
    /// 创建器
    /// 资源加载
    /// </summary>
    public static TotalRechargePanel Create()
    {
        // The panel is instantiated without a parent, so the caller has to attach it to a
        // container.
        return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/TotalRecharge/TotalRechargePanel.prefab").GetComponent<TotalRechargePanel>();
    }
}
