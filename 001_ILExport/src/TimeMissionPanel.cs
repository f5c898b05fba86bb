/*
 * Builds the list of timed missions for one page type and keeps it in step with refreshes, VIP
 * changes and finished buildings. Create sets Type, whose setter loads the page from the player's
 * mission manager, reads the refresh item Sid, and renders the rows and the refresh countdown. The
 * ServerTime subscription drives both that countdown and the running row's progress. When the page
 * becomes refreshable, ticking stops and a refresh is requested; the resulting TimeMissionRefresh
 * command rebuilds the rows.
 */
using Core;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class TimeMissionPanel : NetWorkCmdComponent
{
    [SerializeField] VerticalLayoutGroup group = null;
    [SerializeField] UIText refresh_time = null;
    [SerializeField] GameObject noMissionTip = null;

    /// <summary>
    /// Rows are keyed by mission Sid so that the running mission, Page.currentId, can be found for
    /// progress updates. UpdateShow rebuilds this map together with the child objects.
    /// </summary>
    Dictionary<ushort, TimeMissionItem> missionItem = new Dictionary<ushort, TimeMissionItem>();
    ushort _refreshSid;
    public ushort RefreshSid
    {
        get
        {
            return _refreshSid;
        }
        private set
        {
            _refreshSid = value;
        }
    }
    byte _type;
    public byte Type
    {
        get
        {
            return _type;
        }
        private set
        {
            _type = value;
            Page = Player.Instance.MissionMgr.GetTimePage(Type);
            // Type is 1-based against the config list: type 1 reads Datas[0]. RefreshSid is set
            // before the null-page check, so it is filled in even when there is no page.
            RefreshSid = (ushort)CommonConfig.GetConfig(CommonCfgType.TASK_REFRESH).Datas[value - 1];
            if(Page == null)
                return;
            UpdateShow();
            UpdateTime();
        }
    }
    TimeMissionPage _page;
    public TimeMissionPage Page
    {
        get
        {
            return _page;
        }
        private set
        {
            _page = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("VIP_ACTIVING");
        this.RegistCmd("VIP_DISABLE");
        this.RegistCmd("VIP_LEVELUP");
        this.RegistCmd("TimeMissionRefresh");
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");
    }

    void UpdateTime()
    {
        if (Page.currentId != 0)
        {
            TimeMissionItem item;
            if (missionItem.TryGetValue(Page.currentId, out item))
            {
                item.UpdateProgress();
            }
        }
        if (Page.CanRefresh)
        {
            refresh_time.text = Number2StringUtils.Number2Time(0);
            // Unsubscribing before sending the request keeps later ticks from sending it again.
            // StartTime subscribes again once a new page that is not yet refreshable is shown.
            this.UnRegistCmd("ServerTime");
            new RqtRefreshTimeMission(Type, false, 0).Exec();//协议刷新任务
        }
        else
        {
            refresh_time.text = Number2StringUtils.Number2Time(Page.RefreshTime - ServerDateSync.Instance.ServerUTC);
        }
    }
    void StartTime()
    {
        this.RegistCmd("ServerTime");
        refresh_time.text = Number2StringUtils.Number2Time(Page.RefreshTime - ServerDateSync.Instance.ServerUTC);
    }
    public void OnClick()
    {
        // A free refresh goes straight to the server. Otherwise the purchase-or-use window opens
        // with PropRefresh as its callback, which requests a refresh paid with the RefreshSid
        // item.
        if (Page.CanRefresh)
            new RqtRefreshTimeMission(Type, false, 0).Exec();
        else
            UIManager.Instance.ShowWindow(WINDOW_DEF.PropBuyOrUseWindow, RefreshSid, new System.Action(PropRefresh));
    }

    void PropRefresh()
    {
        new RqtRefreshTimeMission(Type, true, RefreshSid).Exec();
    }

    public void UpdateShow()
    {
        // Ticking resumes only for a page that is still counting down.
        if (!Page.CanRefresh)
            StartTime();
        missionItem.Clear();
        UIUtils.ClearAll(group.transform);
        List<TimeMission> missions = Page.Missions;
        // Receiving directly needs an active VIP and a VIP level at least the configured threshold
        // for this page type; for example, level 3 against a threshold of 3 qualifies.
        bool canRecived = Player.Instance.VIPMgr.IsActiving() && Player.Instance.VIPLevel >= CommonConfig.GetConfig(CommonCfgType.TIME_MISSION_VIP_LEVEL).Datas[Page.Type - 1];
        ushort sid = Page.currentId;
        noMissionTip.SetActive(missions.Count < 1);
        foreach (TimeMission mission in missions)
        {
            TimeMissionItem item = TimeMissionItem.Create(group.transform, mission, canRecived, sid);
            // Dictionary.Add throws on a duplicate key, so mission Sids within a page must be
            // unique.
            missionItem.Add(mission.Sid, item);
        }
        group.SetLayoutVertical();
    }

    public void UpdateState()
    {
        bool canRecived = Player.Instance.VIPMgr.IsActiving() && Player.Instance.VIPLevel >= CommonConfig.GetConfig(CommonCfgType.TIME_MISSION_VIP_LEVEL).Datas[Page.Type - 1];
        ushort sid = Page.currentId;
        foreach (TimeMissionItem item in missionItem.Values)
        {
            item.UpdateState(canRecived, sid);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "ServerTime":
                UpdateTime();
                break;
            case "TimeMissionRefresh":
                // The command carries the page type and the new page; only the panel with a
                // matching Type replaces its page and rebuilds.
                if ((byte)args[0] == Type)
                {
                    Page = args[1] as TimeMissionPage;
                    UpdateShow();
                }
                break;
            case "Building_BuildComplete":
            case "Building_BuildCompleteByCoin":
                BuildingBuildInfo Info = args[0] as BuildingBuildInfo;
                // Rows are rebuilt only when the finished building has Sid 1.
                if (Page != null && Player.Instance.City.GetBuilding(Info.BuildingId).Sid == 1)
                {
                    UpdateShow();
                }
                break;
            default:
                // The three VIP commands land here and only re-evaluate button states on the
                // existing rows.
                if (Page != null)
                    UpdateState();
                break;
        }
    }
    public static GameObject Create(Transform parent, byte type)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/TimeMissionPanel.prefab");
        TimeMissionPanel comp = obj.GetComponent<TimeMissionPanel>();
        comp.transform.SetParent(parent, false);
        comp.Type = type;
        return obj;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtAccelerateTimeMission)
        {
            if (Page != null && Page.currentId != 0)
            {
                TimeMissionItem item;
                if (missionItem.TryGetValue(Page.currentId, out item))
                {
                    item.UpdateProgress();
                }
            }
        }
    }
}
