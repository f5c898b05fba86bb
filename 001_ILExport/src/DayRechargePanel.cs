/*
 * Shows a daily recharge activity as ActivityTaskItem rows keyed by target Sid, with a countdown
 * text and a button that opens the pay window's gift page. The first assignment of Activity builds
 * the rows, using the alternate prefab for DayRechargeTotalTarget; later assignments only refresh
 * the state of rows whose Sid is already known. RefreshActivity routes a single-target update to
 * one row, and the ServerTime command recomputes the countdown.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class DayRechargePanel : CommonActivityPanel
{
    [SerializeField] UIButton m_rechargeBtn = null;
    [SerializeField] UIText m_time = null;
    [SerializeField] RectTransform m_panel = null;

    /// <summary>
    /// Dictionary.Add throws if two targets share a Sid.
    /// </summary>
    Dictionary<ushort, ActivityTaskItem> itemDict = new Dictionary<ushort, ActivityTaskItem>();

    public override ushort ActivitySid
    {
        get { return activity.Sid; }
    }
    private DayRecharge activity = null;
    public DayRecharge Activity
    {
        get { return activity; }
        set
        {
            // Read before the assignment, so it is true only when no activity was held; assigning
            // null clears the held activity, and the next real one rebuilds the rows.
            var init = activity == null;
            activity = value;
            UpdateDisplay(init);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("ServerTime");

        m_rechargeBtn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gift);
    }

    void UpdateDisplay(bool init)
    {
        if (activity == null)
        {
            return;
        }
        if (init)
        {
            UIUtils.ClearAll(m_panel);
            itemDict.Clear();

            foreach (var target in activity.Targets)
            {
                if (target is DayRechargeTotalTarget)
                {
                    itemDict.Add(target.Sid, ActivityTaskItem.Create2(m_panel, target));
                }
                else
                {
                    itemDict.Add(target.Sid, ActivityTaskItem.Create(m_panel, target));
                }
                
            }
            // The countdown is set here only on the build pass; after that it changes only when
            // the ServerTime command arrives.
            UpdateTime();
        }
        else
        {
            foreach (var target in activity.Targets)
            {
                ActivityTaskItem item;
                // Targets with no existing row are skipped rather than added.
                if (itemDict.TryGetValue(target.Sid, out item))
                {
                    item.UpdateState(target);
                }
            }
        }
    }

    void UpdateTime()
    {
        // A negative Time shows the ended text. Otherwise, with Time 1000 and ServerUTC 400,
        // interval 600 is shown as time until start; with OverTime 2000 and ServerUTC 1500, 500 is
        // shown as time remaining; past OverTime the ended text appears.
        if (activity.Time < 0)
        {
            m_time.text = Language.Trans("##8738");
        }
        else
        {
            var interval = activity.Time - ServerDateSync.Instance.ServerUTC;
            if (interval < 0)
            {
                var interval2 = activity.OverTime - ServerDateSync.Instance.ServerUTC;

                if (interval2 < 0)
                {
                    m_time.text = Language.Trans("##8738");
                }
                else
                    m_time.text = Language.Trans("##8794", Number2StringUtils.Number2Time_Ex(interval2));//剩余活动时间  

            }
            else
                m_time.text = Language.Trans("##8730", Number2StringUtils.Number2Time_Ex(interval));//活动开始时间:   
        } 
    }


    void UpdateDisplay(ITaskTarget target)
    {
        // The indexer throws if no row exists for the target's Sid.
        itemDict[target.Sid].UpdateState(target);
    }

    public override void RefreshActivity(params object[] args)
    {
        // More than two arguments means index 2 carries a single target; otherwise index 1 holds
        // the whole activity.
        if (args.Length > 2)
        {
            UpdateDisplay(args[2] as ITaskTarget);
        }
        else
        {
            Activity = args[1] as DayRecharge;
        }
    }

    public override void SetActivity(ActivityType activity)
    {
        Activity = activity as DayRecharge;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
    }
    public static DayRechargePanel Create()
    {
        return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/DayRecharge/DayRechargePanel.prefab", null, false).GetComponent<DayRechargePanel>();
    }
}
