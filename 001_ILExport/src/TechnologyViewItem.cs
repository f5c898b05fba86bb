/*
 * Shows one technology research slot, using string command names at MEDIUM priority. Active reads
 * the upgrading queue: slot 0 takes the first entry and any other index takes the second.
 * Assigning UpgradingInfo runs UpdateDisplay, which picks a per-tick TimeCall. When a TimeCall
 * exists, Active subscribes to ServerTime. Research start or completion and a refresh of base gain
 * 3 rerun Active.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TechnologyViewItem : OverviewItem
{
    public static TechnologyViewItem Create(Transform parent, int index)
    {
        TechnologyViewItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/ViewItems/TechnologyViewItem.prefab", parent, false).GetComponent<TechnologyViewItem>();
        item.index = index;
        return item;
    }

    [SerializeField]
    [Header("加速按钮")]
    private GameObject m_speedBtn = null;
    private TechnologyUpgradingInfo upgradingInfo;
    public TechnologyUpgradingInfo UpgradingInfo
    {
        get
        {
            return upgradingInfo;
        }
        private set
        {
            upgradingInfo = value;
            UpdateDisplay();
        }
    }
    CallBack0 TimeCall = null;

    protected override void Awake()
    {
        base.Awake();
        title.text = Language.Trans("##8403",Index + 1);
        if(Index == 1)
        {
            // Active later clears these and registers its own set.
            this.RegistCmd("BaseGain_RefreshBuffTime", false, CmdPriority.MEDIUM);
        }
        this.RegistCmd("Tecnology_Began", false, CmdPriority.MEDIUM);
        btn.onClick.AddListener(OnClickGo);
    }

    void UpdateDisplay()
    {
        // Cleared first so a callback from the previous entry never outlives it.
        TimeCall = null;
        bool flag = UpgradingInfo != null;
        m_speedBtn.SetActive(flag);
        title.gameObject.SetActive(!flag);

        ShowProgress = flag;
        ShowButton = !flag;
        ShowState = flag;
        ShowTip = false;
        if (Index == 1)
        {
            if(flag)
            {
                TimeCall = UpdateTime;
            }
            else
            {
                if(Player.Instance.TecMgr.UpgradingMgr.MaxCount > 1)
                {
                   ShowTip = true;
                   TimeCall = UpdateTip;
                }
                // Grays only when MaxCount is below 1; Active applies its own graying for MaxCount
                // below 2 after this runs.
                icon.SetGray(Player.Instance.TecMgr.UpgradingMgr.MaxCount< 1,true);
            }
           
        }
        else
        {
            if (flag)
            {
                TimeCall = UpdateTime;
            }
        }
        // Runs once immediately so the slot is correct before the next tick.
        TimeCall?.Invoke();
    }

    public override void Active()
    {
        // Clearing first keeps repeated calls from HandlerCmd from stacking registrations.
        this.UnRegistAllCmd();
        this.RegistCmd("Tecnology_Began", false, CmdPriority.MEDIUM);
        this.RegistCmd("Tecnology_Complete", false, CmdPriority.MEDIUM);
        base.Active();
      
        List<TechnologyUpgradingInfo> queue = Player.Instance.TecMgr.UpgradingMgr.GetQueue();
        if (Index == 0)
        {
            if (queue.Count > 0) UpgradingInfo = queue[0];
            else UpgradingInfo = null;
        }
        else
        {
            // Reset before the assignment so a slot whose state changed loses the old gray icon
            // and label.
            icon.SetGray(false, true);
            btn_text.text = Language.Trans("##8210");
            if (queue.Count > 1)
            {
                UpgradingInfo = queue[1];
            }
            else
            {
                UpgradingInfo = null;
                // Example: with MaxCount 1 and one queued item, UpdateDisplay leaves the icon
                // ungrayed because 1 is not below 1, then this step grays it and relabels the
                // button.
                if (Player.Instance.TecMgr.UpgradingMgr.MaxCount < 2)
                {
                    icon.SetGray(true, true);
                    btn_text.text = Language.Trans("##8436");
                }
            }
        }
        if(TimeCall != null)
        {
            // Registered only after UpgradingInfo is set, because the setter is what chooses
            // TimeCall.
            this.RegistCmd("ServerTime",false,CmdPriority.MEDIUM);
        }
        else
        {
            if(UpgradingInfo== null)
            {
                 this.RegistCmd("BaseGain_RefreshBuffTime", false, CmdPriority.MEDIUM);
            }
        }
    }

    public override void DisActive()
    {
        base.DisActive();
        this.UnRegistAllCmd();
    }

    void OnClickGo()
    {
        // A slot that is researching ignores the click.
        if (UpgradingInfo != null) return;
        if(Index == 1)
        {
           if (Player.Instance.TecMgr.UpgradingMgr.MaxCount < 2)
           {
                // Returns without calling GoBuilding and offers base gain 3's preset props
                // instead.
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, (byte)1, BaseConfig<BaseGain, BaseGainFactory>.GetConfig(3).GetPresetProps());
                return;
           }
        }
        GoBuilding();
    }
    
    void GoBuilding()
    {
        CMDCenter.DispatchCmd("UI_Close_OverView");
        HintExtendManger.Instance.Hint(HintConst.TECHNOLOGY_GROWTH);
    }

    public void OnClickSpeed()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow,upgradingInfo);
    }

    void UpdateTime()
    {

        int serverTime = ServerDateSync.Instance.ServerUTC;
        int temp = UpgradingInfo.CompleteTime - serverTime;
        int time = UpgradingInfo.TotalTime - temp;
        // For example, TotalTime 1200 with 300 seconds left gives time 900 and Percent 0.75.
        progress.Percent = (time )/ (float)UpgradingInfo.TotalTime;
        state.text = Number2StringUtils.Number2Time(temp);

    }

    void UpdateTip()
    {
        BaseGain gain = Player.Instance.BaseGainMgr.GetBaseGain(3);
        // Shows only the formatted time, which is zero when there is no gain 3 record.
        tip.text = Number2StringUtils.Number2Time(gain == null ? 0 :gain.CompleteTime - ServerDateSync.Instance.ServerUTC);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if(cmd == "ServerTime")
        {
            TimeCall?.Invoke();
        }
        else if(cmd == "Tecnology_Began" || cmd == "Tecnology_Complete")
        {
            Active();
        }
        else if(cmd == "BaseGain_RefreshBuffTime")
        {
            // The unboxing cast needs a boxed ushort; only gain id 3 triggers a rebuild.
            if((ushort)args[0] == 3)
            {
                Active();
            }
        }
    }
}
