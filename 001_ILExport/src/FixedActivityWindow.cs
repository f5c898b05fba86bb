/*
 * Shows one timed activity: current score, a countdown, a progress bar with reward points, the
 * first-place rewards and the player's own rank. Its buttons open the time, score, history-rank
 * and all-rewards windows. Data arrives through SetInitParams, then InitWindow, then the
 * ActivityData setter, and that setter rebuilds the whole view through UpdateShow. UpdateShow also
 * subscribes to "ServerTime", so HandlerCmd can redraw the countdown on each tick. The points
 * array filled by CreateIntegralItem is read later by UpdateIntegral. When a NetGetTimeLimitData
 * response comes in, the window asks again for its activity by type, or closes if that activity is
 * gone.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// 获取对应限时活动界面
/// </summary>
public class FixedActivityWindow : UIWindow
{
    /// <summary>
    /// 活动数据
    /// </summary>
    FixedActivityData _activityData;
    public FixedActivityData ActivityData
    {
        get { return _activityData; }
        set
        {
            _activityData = value;
            // Every assignment redraws the whole window, and assigning null closes it.
            UpdateShow();
        }
    }
    [HeaderAttribute("当前积分")]
    [SerializeField]
    private UIText integralTxt = null;

    [HeaderAttribute("活动时间")]
    [SerializeField]
    private UIText acitvityTime = null;

    [HeaderAttribute("活动进度")]
    [SerializeField]
    private ProgressBar progress = null;

    [HeaderAttribute("奖励容器")]
    [SerializeField]
    private UIScrollRect awardGroup = null;

    [HeaderAttribute("自己排名")]
    [SerializeField]
    private UIText myRank = null;

    [HeaderAttribute("积分按钮")]
    [SerializeField]
    private UIButton integralBtn = null;

    [HeaderAttribute("时间按钮")]
    [SerializeField]
    private UIButton timeBtn = null;

    [HeaderAttribute("历史排名")]
    [SerializeField]
    private UIButton historyRankBtn = null;

    [HeaderAttribute("全部奖励")]
    [SerializeField]
    private UIButton awardBtn = null;
    [HeaderAttribute("实力阶段")]
    [SerializeField]
    private UIText powerBranch = null;
    //积分点列表
    UIToggle[] points = null;
    protected override void Awake()
    {
        base.Awake();
        titleText.text = Language.Trans("##8501");
        this.RegistCmd(CMDDef.FixedAwardRefresh);
        this.RegistCmd(CMDDef.FixedAwardError);
        backButton.onClick.AddListener(Close);
        awardBtn.onClick.AddListener(OnClickReward);
        historyRankBtn.onClick.AddListener(OnClickHistory);
        integralBtn.onClick.AddListener(OnClickIntegral);
        timeBtn.onClick.AddListener(OnClickTime);
    }
    /// <summary>
    /// 点击活动时间
    /// </summary>
    private void OnClickTime()
    {
        // The time window receives the activity Type, not the data object.
        UIManager.Instance.ShowWindow(WINDOW_DEF.ActivityTimeWindow, ActivityData.Type);
    }
    /// <summary>
    /// 点击积分
    /// </summary>
    private void OnClickIntegral()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.IntegralWindow, ActivityData.Desc);
        
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data"></param>
    public void InitWindow(FixedActivityData data)
    {
        ActivityData = data;
    }
    /// <summary>
    /// 更新展示
    /// </summary>
    public void UpdateShow()
    {
        if (ActivityData != null)
        {
            // The countdown subscription is made only once there is data. UpdateTime drops it
            // again when the remaining time becomes negative.
            this.RegistCmd("ServerTime");
            // This must run before UpdateIntegral, because UpdateIntegral indexes the points array
            // built here.
            CreateIntegralItem();
            CreateFirstAward();
            UpdateIntegral();
            // "N0" adds group separators and drops decimals, so 1234567 becomes "1,234,567" under
            // an English culture.
            powerBranch.text =  Language.Trans("##8808",ActivityData.FixedAward.MinFight.ToString("N0"), ActivityData.FixedAward.MaxFight.ToString("N0"));
            // This replaces the generic title that Awake set.
            titleText.text = ActivityData.Name + "-" + ActivityData.RemarkName;
            UpdateTime();
            UpdateIntegral();
            UpdateRank();
        }
        else
        {
            Close();
        }
    }
    /// <summary>
    /// 生成积分道具
    /// </summary>
    private void CreateIntegralItem()
    {
        // The old points are removed so that a second UpdateShow does not stack new points on top
        // of them.
        UIUtils.ClearAll(progress);

        List<Pair<int, AwardData>> awards = ActivityData.FixedAward.IntegralAwards;
        float width = (progress.transform as RectTransform).rect.width;
        // The points are spread evenly and the last one sits at the right edge. For example, a
        // width of 600 with 4 awards places points at 150, 300, 450 and 600.
        float pointJianju = width / awards.Count;
        points = new UIToggle[awards.Count];
        //生成积分点
        for (int i = 0; i < awards.Count; i++)
        {
            FixedActivityRewardPoint fixCommonComponent = FixedActivityRewardPoint.Create(progress, awards[i].Value, awards[i].Key, pointJianju*(i+1));
            // points[i] belongs to awards[i], so UpdateIntegral can light the points by index.
            points[i] = fixCommonComponent.GetComponentInChildren<UIToggle>();
        }
    }
    /// <summary>
    /// 生成首次排名道具
    /// </summary>
    private void CreateFirstAward()
    {
        UIUtils.ClearAll(awardGroup.content);
        List<IDataDisplayIcon> datas = ActivityData.FixedAward.FirstAward.GetAllAward();
        // The scroll view scrolls vertically only when there are more than three reward icons.
        awardGroup.vertical = datas != null && datas.Count > 3;
        if (datas != null)
        {
            foreach (IDataDisplayIcon itemData in datas)
            {
                RankAwardIconItem.CreateNarrow(awardGroup.content, itemData, true);
            }
        }
    }
    /// <summary>
    /// 更新积分
    /// </summary>
    public void UpdateIntegral()
    {
        //积分
        integralTxt.text = Language.Trans("##8526", ActivityData.Value);
        //进度条
        if (ActivityData.FixedAward!=null)
        {
            int needIndex = 0;
            // GetPercent also returns how many thresholds the score has passed. For example,
            // needIndex 2 turns on points 0 and 1 and turns off the rest.
            progress.Percent = ProgressUtils.GetPercent(ActivityData.Value, out needIndex, ActivityData.FixedAward.Integrals);
            //更改积分状态
            for (int i = 0; i < points.Length; i++)
            {
                points[i].isOn = (needIndex > i);
            }
        }
    }
    /// <summary>
    /// 更新排名
    /// </summary>
    public void UpdateRank()
    {
        // An OwnRank of 0 means the player is outside the ranking, so the text shows the highest
        // ranked place with a "+", such as "100+".
        string rank = ActivityData.OwnRank == 0 ? FixedAwardData.GetMaxRank(ActivityData.Type).ToString() + "+" : ActivityData.OwnRank.ToString();
        myRank.text = Language.Trans("##8527", rank);
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    public void UpdateTime()
    {
        if (ActivityData!=null)
        {
            // This is the activity's Time minus the current server UTC. Once it goes below zero,
            // it is clamped to 0 and the tick subscription is dropped, so the text stays at zero.
            int currentUTC = ActivityData.Time - ServerDateSync.Instance.ServerUTC;
            if (currentUTC < 0)
            {
                this.UnRegistCmd("ServerTime");
                currentUTC = 0;
            }
            // The text key depends on whether the activity is open, so the same number can read as
            // time until the end or time until the start.
            acitvityTime.text = Language.Trans(ActivityData.Open ? "##8730" : "##8731", Number2StringUtils.Number2Time_Ex(currentUTC));
        }
    }
    /// <summary>
    /// 点击历史排名
    /// </summary>
    public void OnClickHistory()
    {
        // The cached rank is cleared first so the popup fills from fresh pages, which it requests
        // through GetHistoryRank.
        Player.Instance.FixedActivityMgr.ClearRank(this.ActivityData.Sid);
        // The popup gets GetHistoryRank as a callback and calls it with a page number to fetch
        // more rows.
        UIManager.Instance.ShowWindow(WINDOW_DEF.RankPopWindow, (byte)1, ActivityData.historyRanking, new Action<int, int>(GetHistoryRank));
    }
    /// <summary>
    /// 请求历史数据
    /// </summary>
    /// <param name="page">页数</param>
    /// <param name="sync">同步类型</param>
    public void GetHistoryRank(int page, int sync = 0)
    {
        // Each call sends one request for the given page of this activity's history, keyed by Sid.
        NetGetFixedActivityHistoryRank netGet = new NetGetFixedActivityHistoryRank(this.ActivityData.Sid, page);
        netGet.Exec();
    }
    /// <summary>
    /// 查看所有奖励
    /// </summary>
    public void OnClickReward()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.RankAwardWindow, ActivityData.FixedAward);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // The "as" cast gives null for any other argument type, and null makes UpdateShow close
        // the window.
        InitWindow(args[0] as FixedActivityData);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        //倒计时
        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
    }
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is NetGetTimeLimitData)
        {
            // The activity is looked up again by type because the manager's list may have changed
            // in the reloaded data.
            FixedActivityData data = Player.Instance.FixedActivityMgr.GetActivityByType(ActivityData.Type);
            if (data != null)
            {
                NetGetFixedActivity netGet = new NetGetFixedActivity(data.Sid);
                netGet.Exec();
            }
            else
            {
                Close();
            }
        }
    }
}
