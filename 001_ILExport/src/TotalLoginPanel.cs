/*
 * Cumulative login panel that creates one TotalLoginItem per target inside m_panel, keyed by
 * target Sid. Assigning TotalLogin rebuilds every item. A refresh carrying a TotalLoginTarget in
 * args[2] updates only that item's state. Otherwise the whole activity in args[1] is reloaded.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class TotalLoginPanel : CommonActivityPanel
{
    [Header("奖励项容器")]
    [SerializeField] private RectTransform m_panel = null;

    /// <summary>
    /// 显示项
    /// </summary>
    private Dictionary<ushort, TotalLoginItem> items = null;

    /// <summary>
    /// 累计登录活动数据
    /// </summary>
    private TotalLogin totalLogin = null;
    public override ushort ActivitySid
    {
        // Returns 0 until data is set, so the base RefreshActivity skips its lookup.
        get { return totalLogin != null ? totalLogin.Sid : (ushort)0; }
    }

    public TotalLogin TotalLogin { get { return totalLogin; } set { totalLogin = value; UpdateDisplay(); } }

    /// <summary>
    /// 刷新界面
    /// </summary>
    private void UpdateDisplay()
    {
        List<TotalLoginTarget> targets = TotalLogin.Targets;
        UIUtils.ClearAll(m_panel);
        items = new Dictionary<ushort, TotalLoginItem>();
        for (int i = 0; i < targets.Count; i++)
        {
            // The test reads as (i / 4 + i % 2) == 1. For i = 0..7 that gives false, true, false,
            // true, true, false, true, false.
            items.Add(targets[i].Sid, TotalLoginItem.Create(m_panel, targets[i], i / 4 + i % 2 == 1));
        }
    }
    #region 重写方法
    public override void SetActivity(ActivityType activity)
    {
        this.TotalLogin = activity as TotalLogin;
    }

    public override void RefreshActivity(params object[] args)
    {
        // A target Sid that is not in items throws KeyNotFoundException.
        if (args.Length > 2 && args[2] is TotalLoginTarget)
        {
            TotalLoginTarget target = args[2] as TotalLoginTarget;
            items[target.Sid].UpdateState(target);
        }
        else
            SetActivity(args[1] as TotalLogin);
    }
    #endregion

    public static TotalLoginPanel Create()
    {
        // The panel is created synchronously with no parent.
        GameObject panel = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/TotalLogin/TotalLoginPanel.prefab", null, false);
        TotalLoginPanel ui = panel.GetComponent<TotalLoginPanel>();
        return ui;
    }
}
