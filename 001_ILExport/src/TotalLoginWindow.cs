/*
 * Popup that shows cumulative-login reward targets. Start takes activity 0 from CommonActivityMgr,
 * and assigning TotalLogin rebuilds one TotalLoginItem per target, keyed by target sid.
 * Common_Activity_Update commands for the same activity sid either refresh a single item, when a
 * third argument is present, or replace the whole activity and rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using HotIL;
public class TotalLoginWindow : PopUIWindow
{
    [HeaderAttribute("奖励项容器")]
    [SerializeField]
    private RectTransform m_panel = null;
    /// <summary>
    /// Keyed by target sid. Each rebuild creates a new dictionary, and Add throws if two targets
    /// share a sid.
    /// </summary>
    private Dictionary<ushort, TotalLoginItem> items = null;
    private TotalLogin totalLogin = null;
    public TotalLogin TotalLogin
    {
        get { return totalLogin; }
        set
        {
            totalLogin = value;
            UpdateDisplay();
        }
    }
    /// <summary>
    /// 初始化接受命令
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Common_Activity_Update", false, CmdPriority.Highest);
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    protected override void Start()
    {
        base.Start();
        TotalLogin = Player.Instance.CommonActivityMgr.GetActivity<TotalLogin>(0);
    }
    /// <summary>
    /// 更新UI
    /// </summary>
    private void UpdateDisplay()
    {
        // TotalLogin must be non-null here, because its Targets list is read directly.
        List<TotalLoginTarget> tlDatas = TotalLogin.Targets;
        UIUtils.ClearAll(m_panel);
        items = new Dictionary<ushort, TotalLoginItem>();
        for (int i = 0; i < tlDatas.Count; i++)
        {
            // Precedence makes this (i/4 + i%2) == 1. For i = 0..7 it gives false, true, false,
            // true, true, false, true, false, so the stripe pattern flips after every four rows.
            items.Add(tlDatas[i].Sid, TotalLoginItem.Create(m_panel, tlDatas[i],i/4+i%2==1));
        }

    }

    /// <summary>
    /// 指令接收处理数据 
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd== "Common_Activity_Update")
        {
            // Arguments are expected as [activity sid, activity, optional target]. The format
            // strings read the first two or all three of them.
            if (args.Length>2)
            {
                Debug.LogFormat("活动Sid = {0},活动名字 = {1},项sid = {2}", args);
            }
            else
            {
                Debug.LogFormat("活动Sid = {0},活动名字 = {1}",args);
            }
            // args[0] must be a boxed ushort for this cast. Updates for other activity sids are
            // ignored.
            if (this.TotalLogin!=null && (ushort)args[0]==TotalLogin.Sid)
            {
                if (args.Length>2)
                {
                    TotalLoginTarget target= args[2] as TotalLoginTarget;
                    // The target's sid must already be a key from the last rebuild; otherwise the
                    // indexer throws KeyNotFoundException.
                    this.items[target.Sid].UpdateState(target);
                }
                else
                {
                    this.TotalLogin = args[1] as TotalLogin;
                }
            }
        }
    }
}
