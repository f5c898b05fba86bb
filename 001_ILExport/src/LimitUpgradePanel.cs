/*
 * Shows a limited upgrade activity as ActivityTaskItem rows keyed by target Sid, with a countdown
 * recomputed on each ServerTime command. Every assignment of Activity clears and rebuilds all
 * rows, unlike DayRechargePanel. A single-target refresh reassigns that row's Target, which
 * redraws its awards and description as well as its state.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LimitUpgradePanel : CommonActivityPanel
{
    [SerializeField, Header("任务项容器")] RectTransform m_panel = null;
    [Header("倒计时")]
    [SerializeField] UIText m_time = null;

    Dictionary<ushort, ActivityTaskItem> itemDict = new Dictionary<ushort, ActivityTaskItem>();
    private LimitUpgrade activity = null;
    public LimitUpgrade Activity
    {
        get { return activity; }
        set
        {
            activity = value;
            UpdateDisplay();
        }
    }

    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("ServerTime");
    }

    void UpdateDisplay()
    {
        if (activity == null)
        {
            return;
        }
        // Rows and keys are cleared together so Add finds no stale Sid on a rebuild; two targets
        // sharing a Sid still throw.
        UIUtils.ClearAll(m_panel);
        itemDict.Clear();

        foreach (var target in activity.Targets)
        {
            itemDict.Add(target.Sid, ActivityTaskItem.Create(m_panel, target));
        }
        UpdateTime();
    }


    void UpdateDisplay(LimitUpgradeTarget target)
    {
        // Throws if no row exists for the target's Sid.
        itemDict[target.Sid].Target = target;
    }

    public override ushort ActivitySid
    {
        get { return activity.Sid; }
    }

    public override void SetActivity(ActivityType activity)
    {
        Activity = activity as LimitUpgrade;
    }

    public override void RefreshActivity(params object[] args)
    {
        // More than two arguments carry a target at index 2; otherwise index 1 holds the activity.
        if (args.Length > 2)
        {
            UpdateDisplay(args[2] as LimitUpgradeTarget);
        }
        else
        {
            Activity = args[1] as LimitUpgrade;
        }
    }

    void UpdateTime()
    {
        // Before the start this shows time until Time, after the start the time left until
        // OverTime, and past that the ended text. A negative Time is not special-cased here, so it
        // falls into the elapsed branches.
        var interval = activity.Time - ServerDateSync.Instance.ServerUTC;
        if (interval < 0)
        {
            var interval2 = activity.OverTime - ServerDateSync.Instance.ServerUTC;

            if (interval2 < 0)
            {
                m_time.text = Language.Trans("##8738");
            }
            else
                m_time.text = Language.Trans("##8794",Number2StringUtils.Number2Time_Ex(interval2));//剩余活动时间  

        }
        else
            m_time.text = Language.Trans("##8730", Number2StringUtils.Number2Time_Ex(interval));//活动开始时间:   
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
    }

    /// <summary>
    /// The return type is the base panel, so callers needing LimitUpgradePanel members must cast.
    /// </summary>
    public static CommonActivityPanel Create()
    {
        return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/LimitUpgrade/LimitUpgradePanel.prefab", null, false).GetComponent<LimitUpgradePanel>();
    }
}
