/*
 * Shows one timed-mission row in the overview. Index picks the mission time page (Index + 1) and
 * the title key. Active reloads the page's current mission and resets command registrations. With
 * a mission, ServerTime ticks update the countdown and progress bar; without one, the button is
 * shown. Clicking either opens a task window or sends an award request.
 */
using Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TaskViewItem : OverviewItem
{
    public static TaskViewItem Create(Transform parent, int index)
    {
        TaskViewItem item= ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/ViewItems/TaskViewItem.prefab", parent, false).GetComponent<TaskViewItem>();
        item.index = index;
        return item;
    }
    private TimeMission mission = null;
    private TimeQueue timeQueue;
    protected override void Awake()
    {
        base.Awake();
        // For example, Index 0 gives "##8206" and Index 2 gives "##8208".
        title.text = Language.Trans("##" + (8206 + Index).ToString());
        ShowTip = false;
        btn.onClick.AddListener(OnClick);
    }

    void UpdateDisplay()
    {
        if(mission == null)
        {
            ShowButton = true;
            ShowProgress = false;
            ShowState = false;
        }
        else 
        {
            ShowProgress = true;
            ShowState = true;
            ShowButton = false;    
        }
    }

    public override void Active()
    {
        base.Active();
        // Clears earlier registrations so HandlerCmd can safely rerun Active. ServerTime and
        // TimeMissionRefresh are added back only when a mission exists.
        this.UnRegistAllCmd();
        this.RegistCmd("VIP_ACTIVING", false, CmdPriority.MEDIUM);
        this.RegistCmd("VIP_DISABLE", false, CmdPriority.MEDIUM);
        // Page ids are one-based, so Index 0 reads page 1; the check in HandlerCmd uses the same
        // offset.
        mission = Player.Instance.MissionMgr.GetTimePage((byte)(Index + 1)).CurrentMission;
        btn_text.text = Language.Trans(mission == null ? "##8210" : "##8211");
        if (mission != null)
        {
            timeQueue = mission.TimeQueue;
            this.RegistCmd("ServerTime", false, CmdPriority.MEDIUM);
            this.RegistCmd("TimeMissionRefresh",false,CmdPriority.MEDIUM);
            UpdateDisplay();
            UpdateTime();
        }
        else
        {
            timeQueue = null;
            UpdateDisplay(); 
        }
 
    }

    public override void DisActive()
    {
        base.DisActive();
    }

    void UpdateTime()
    {
        int serverTime = ServerDateSync.Instance.ServerUTC;
        // A complete time exactly equal to the server time falls through to the else branch,
        // giving zero remaining and a full bar.
        if(timeQueue.CompleteTime < serverTime )
            TaskComplete();
        else
        {
            int temp = timeQueue.CompleteTime - serverTime;
            // For example, TotalTime 600 and 150 seconds remaining gives elapsed 450, Percent 0.75
            // and a state text built from 150.
            int time = timeQueue.TotalTime - temp;

            progress.Percent =(time)/(float) timeQueue.TotalTime;
            state.text = Number2StringUtils.Number2Time(temp);
        }
    }

    void TaskComplete()
    {
        // Only the tick stops; TimeMissionRefresh stays registered, so a refresh for this page can
        // still reload the row.
        this.UnRegistCmd("ServerTime");
        ShowButton = true;
        ShowState = false;
        ShowProgress = false;
    }

    void OnClick()
    {
        // timeQueue is null only when Active found no mission, so the click navigates; otherwise
        // it requests the award for the stored mission.
        if(timeQueue== null)
        {
            GoTask();
        }
        else
        {
            Recive();
        }
    }

    void Recive()
    {
        new RqtReciveAward(mission).Exec();
    }

    void GoTask()
    {
        // Row 1 opens the legion list when the player has no legion, otherwise mission page 2. Row
        // 2 needs an active VIP, and without one it opens the prop quick-use window while leaving
        // the overview open. Other rows open mission page 1.
        if(Index == 1)
        {
            CMDCenter.DispatchCmd("UI_Close_OverView");
            if(Player.Instance.LegionMgr.Self==null)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
            }
            else
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.MissionWindow, 2); 
            }
        }
        else if(Index == 2)
        {
            if(Player.Instance.VIPMgr.IsActiving())
            {
                CMDCenter.DispatchCmd("UI_Close_OverView");
                UIManager.Instance.ShowWindow(WINDOW_DEF.MissionWindow, 3); 
            }
            else
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, (byte)0,CommonCfgType.PROP_VIPTIME_PRESET);  
            }
            
        }
        else
        {
            CMDCenter.DispatchCmd("UI_Close_OverView");
            UIManager.Instance.ShowWindow(WINDOW_DEF.MissionWindow, 1);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
        else  if(cmd== "TimeMissionRefresh")
        {
            // The first argument must be a boxed byte page id, since unboxing to byte throws for
            // any other type. Only the row whose page matches reloads.
            if((byte)args[0] == index + 1)
                Active();
        }
        else if(cmd == "VIP_ACTIVING" || cmd == "VIP_DISABLE")
        {
            // A VIP state change reloads every active row.
            Active();
        }
    }
}
