/*
 * Shows speed-up props for one running timer and applies the chosen prop through a network
 * request. SetInitParams stores the timer before Start, and the timer's concrete type picks both
 * the preset prop list that fills the loop list and the request a click sends. ServerTime ticks
 * refresh the countdown and progress bar. They close the window once the timer ends or, for a
 * building, once the remaining time fits within the free build time. Replies to the five
 * accelerate requests run the same check and can drop a used-up prop from the list.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 时间加速窗口 (建造，研究，治疗，招募)
/// </summary>
public class AcceleratePropWindow : UIWindow
{
    [SerializeField]
    protected ProgressBar m_cdProgress = null;
    [SerializeField]
    protected Text m_cdTxt = null;
    [SerializeField]
    protected UIText m_buildingRemainingTxt = null;
    [SerializeField]
    protected LoopListController m_loopScroll = null;

    /// <summary>
    /// The running timer, taken from the first init argument; every method below reads it, so
    /// SetInitParams must run before Start.
    /// </summary>
    protected TimeQueue data;
    /// <summary>
    /// Prop from the last click, read again when the accelerate reply arrives.
    /// </summary>
    protected Prop m_currentProp;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        this.RegistCmd(CMDDef.ServerTime);
        this.RegistCmd(CMDDef.Prop_Remove);
        this.RegistCmd(CMDDef.PlayerLogin);
    }

    protected override void Start()
    {
        var mgr = Player.Instance.PropMgr;

        List<Prop> datas = null;
        if (data is BuildingBuildInfo)
        {
            datas = mgr.GetPresetProps(CommonCfgType.PROP_TIME_BUILDING);
        }
        else if (data is RecruitInfo)
        {
            datas = mgr.GetPresetProps(CommonCfgType.PROP_TIME_RECRUIT);
        }
        else if (data is TechnologyUpgradingInfo)
        {
            datas = mgr.GetPresetProps(CommonCfgType.PROP_TIME_TEC);
        }
        else if (data is TreatmentInfo)
        {
            datas = mgr.GetPresetProps(CommonCfgType.PROP_TIME_CURE);
        }
        else if (data is MissionTimeQueue)
        {
            datas = mgr.GetPresetProps(CommonCfgType.PROP_TIME_NORMAL);
        }


        // Shrinks the background by 148 for each missing row below five; with three props the
        // height drops by 296.
        if (datas.Count < 5)
        {
            Vector2 size = (background.transform as RectTransform).sizeDelta;
            (background.transform as RectTransform).sizeDelta = new Vector2(size.x, size.y - 148 * (5 - datas.Count));
        }

        m_loopScroll.SetDatas(datas);

        InitAddListener();

        UpdateProgress();
    }

    /// <summary>
    /// Hands the click handler to every item component the loop list currently holds, so it runs
    /// again after a removal to cover the items shown after the change.
    /// </summary>
    void InitAddListener()
    {
        var ps = m_loopScroll.GetItemComponent<PropQuickItem>();
        for (int i = 0; i < ps.Count; i++)
        {
            ps[i].OnClick = PropOnClick;
        }
    }

    void UpdateProgress()
    {
        int seconds = data.GetRemainingtime();
        m_cdTxt.text = Number2StringUtils.Number2Time(seconds);
        // Progress is the elapsed share: 30 seconds left of a 120 second total gives 0.75.
        m_cdProgress.Percent = 1 - (float)seconds / (float)data.TotalTime;


        if (data is BuildingBuildInfo)
        {
            // Buildings also show the time still left after the free build time: 300 seconds
            // remaining with 120 free shows 180.
            seconds -= Player.Instance.GetFreeBuildTime();
            m_buildingRemainingTxt.text = Language.Trans("##1570", Number2StringUtils.Number2Time_Ex(seconds));
        }
       
    }

    void PropOnClick(Prop p)
    {
        m_currentProp = p;

        if (data is BuildingBuildInfo)
        {
            // The last argument is true when the player holds none of this prop.
            new RqtAccelerateBuildByProp(data as BuildingBuildInfo, p, p.Count == 0).Exec();
        }
        else if (data is RecruitInfo)
        {
            new RqtAccelerateRecruitSoldier(data as RecruitInfo, p, p.Count == 0).Exec();
        }
        else if (data is TechnologyUpgradingInfo)
        {
            new RqtAccelerateTechnologyByProp(data as TechnologyUpgradingInfo, p, p.Count == 0).Exec();
        }
        else if (data is TreatmentInfo)
        {
            new RqtAccelerationTreatSoldier(data as TreatmentInfo, p, p.Count == 0).Exec();
        }
        else if (data is MissionTimeQueue)
        {
            new RqtAccelerateTimeMission(data as MissionTimeQueue, p, p.Count == 0).Exec();
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        data = args[0] as TimeQueue;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == CMDDef.ServerTime)
        {
            int seconds = data.GetRemainingtime();
            // Same end test as the network reply: a building counts as finished once its remaining
            // time fits within the free build time.
            if (seconds <= 0 || ((data is BuildingBuildInfo) && seconds <= Player.Instance.GetFreeBuildTime()))
            {
                Close();
            }
            else
            {
                UpdateProgress();
            }
        }
        else if (cmd == CMDDef.Prop_Remove)
        {
            // Removal changes the list items, so click handlers are assigned again.
            m_loopScroll.RemoveData(args[0]);
            InitAddListener();
        }
        else if (cmd == CMDDef.PlayerLogin)
        {
            Close();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtAccelerateBuildByProp || requester is RqtAccelerateRecruitSoldier || requester is RqtAccelerateTechnologyByProp
            || requester is RqtAccelerationTreatSoldier || requester is RqtAccelerateTimeMission)
        {
            if (data.GetRemainingtime() <= 0
                || ((data is BuildingBuildInfo) && data.GetRemainingtime() <= Player.Instance.GetFreeBuildTime()))
            {
                Close();
            }
            else
            {
                UpdateProgress();
                // Drops the clicked prop once it has no count left and a coin price of zero.
                if (m_currentProp.Count == 0 && m_currentProp.coin == 0)
                {
                    m_loopScroll.RemoveData(m_currentProp);
                }
            }
        }
    }
}
