/*
 * Displays one timed mission row and picks which of the accept, receive and speed-up buttons to
 * show from canRecived and the Sid of the running mission. Create instantiates the prefab and
 * calls Init, which sets quality styling and rewards and then runs UpdateState. While its mission
 * runs, the row subscribes to ServerTime and recomputes the countdown and bar on each tick until
 * Completed unsubscribes. An acceleration response for the same Sid forces an immediate recompute.
 * Button clicks only send requests or open windows; they do not change the row themselves.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TimeMissionItem : NetWorkCmdComponent
{
    [SerializeField] UIText mission_name = null;
    [SerializeField] UIText mission_time = null;
    [SerializeField] ProgressBar progress = null;
    [SerializeField] HorizontalLayoutGroup reward_parent = null;
    [SerializeField] GameObject reward_obj = null;
    [SerializeField] UIButton btn = null;
    [SerializeField] UIButton acceptBtn = null;
    [SerializeField] UIButton reciveBtn = null;
    [SerializeField] UIButton speedBtn = null;
    [SerializeField] GameObject tip = null;
    [SerializeField] GameObject jindu = null;
    [SerializeField] UIImage iconBg = null;
    [SerializeField] UIImage icon = null;
    [SerializeField] UIImage line = null;
    TimeMission _mission;
    public TimeMission Mission
    {
        get
        {
            return _mission;
        }
        private set
        {
            _mission = value;
        }
    }

    const string BG_URL = "pb_propbg_0";
    protected override void Awake()
    {
        base.Awake();
        acceptBtn.onClick.AddListener(OnClickAccept);
        speedBtn.onClick.AddListener(OnClickSpeed);
        reciveBtn.onClick.AddListener(OnClickRecived);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(TimeMission mission, bool canRecived, ushort currentSid)
    {
        Mission = mission;
        // Quality is used as 1-based here: quality 1 reads colour index 0, while the background
        // sprite name appends the raw quality number.
        Color32 color = MissionColorCfg.GetColor(mission.Quality - 1);
        mission_name.color = color;
        line.color = color;
        mission_name.text = Mission.Name;
        jindu.SetActive(false);
        iconBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(BG_URL + mission.Quality);//背景图片
        ShowReward();
        UpdateState(canRecived, currentSid);
    }
    public void UpdateState(bool canRecived, ushort currentSid)
    {
        // Gray and interactable flags are reset first because only the last branch below disables
        // them. Without this reset, a row updated after another mission finishes would stay
        // disabled.
        reciveBtn.SetGray(false, true);
        acceptBtn.SetGray(false, true);
        reciveBtn.interactable = true;
        acceptBtn.interactable = true;
        // When canRecived is true the time shows zero; otherwise it shows the mission's full
        // duration.
        mission_time.text = canRecived ? Number2StringUtils.Number2Time(0) : Number2StringUtils.Number2Time(Mission.Time);
        // With currentSid 0 the row shows receive or accept according to canRecived. When
        // currentSid equals this row's Sid, the row starts its countdown. For any other Sid, both
        // buttons are shown grayed and non-interactive.
        if (currentSid == 0)
        {
            reciveBtn.gameObject.SetActive(canRecived);
            acceptBtn.gameObject.SetActive(!canRecived);
            speedBtn.gameObject.SetActive(false);
        }
        else if (currentSid == Mission.Sid)
        {
            speedBtn.gameObject.SetActive(true);
            Begin();
        }
        else
        {
            reciveBtn.SetGray(true, true);
            acceptBtn.SetGray(true, true);
            reciveBtn.interactable = false;
            acceptBtn.interactable = false;
            speedBtn.gameObject.SetActive(false);
            acceptBtn.gameObject.SetActive(!canRecived);
            reciveBtn.gameObject.SetActive(canRecived);
        }
    }
    /// <summary>
    /// 开始任务
    /// </summary>
    public void Begin()
    {
        tip.SetActive(false);
        jindu.SetActive(true);
        // Only an unfinished mission subscribes to ServerTime; a finished one goes straight to
        // Completed.
        if (!Mission.Completed)
        {
            this.RegistCmd("ServerTime");
            UpdateProgress();
        }
        else
        {
            Completed();
        }
    }

    void OnClickRecived()
    {
        new RqtReciveAward(Mission).Exec();
    }

    void OnClickSpeed()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, Mission.TimeQueue);
    }

    void OnClickAccept()
    {
        new RqtBeginMission(Mission).Exec();
    }
    /// <summary>
    /// 显示奖励List
    /// </summary>
    public void ShowReward()
    {
        UIUtils.ClearAll(reward_parent.transform);
        List<IDataDisplayIcon> awards = Mission.Awards;
        foreach (IDataDisplayIcon award in awards)
        {
            MissionAwardIcon.Create(reward_parent.transform, award);
        }
        reward_parent.SetLayoutHorizontal();
    }

    public void UpdateClick(bool canClick)
    {
        btn.gameObject.SetActive(true);
        reciveBtn.gameObject.SetActive(false);
        btn.interactable = canClick;
        btn.SetGray(!canClick);
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            UpdateProgress();
        }
    }

    public void Completed()
    {
        // Unsubscribing stops further ServerTime ticks, so UpdateProgress does not run again once
        // the bar is full.
        this.UnRegistCmd("ServerTime");
        mission_time.text = Number2StringUtils.Number2Time(0);
        speedBtn.gameObject.SetActive(false);
        reciveBtn.gameObject.SetActive(true);
        progress.Percent = 1;
    }

    public void UpdateProgress()
    {
        mission_time.text = Number2StringUtils.Number2Time(Mission.CompletedTime - ServerDateSync.Instance.ServerUTC);
        // Percent is the elapsed share of Time. With Time 600 and 150 seconds left, 1 - 150/600
        // gives 0.75. The float cast keeps the division fractional.
        progress.Percent = 1 - (Mission.CompletedTime - ServerDateSync.Instance.ServerUTC) / (float)Mission.Time;
        // Completion is checked after drawing, so on the last tick the countdown is written and
        // then overwritten with zero by Completed.
        if (Mission.Completed)
        {
            Completed();
        }
    }

    public static TimeMissionItem Create(Transform parent, TimeMission mission, bool canRecived, ushort currentSid)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/TimeMissionItem.prefab");
        TimeMissionItem item = obj.GetComponent<TimeMissionItem>();
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position under the new parent.
        item.transform.SetParent(parent, false);
        item.Init(mission, canRecived, currentSid);
        return item;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtAccelerateTimeMission)
        {
            RqtAccelerateTimeMission rqt = requester as RqtAccelerateTimeMission;
            // Only acceleration of this row's own mission refreshes it; rows for other missions
            // ignore the response.
            if (rqt.MissionQueue.Mission.Sid == Mission.Sid)
            {
                UpdateProgress();
            }
        }
    }
}
