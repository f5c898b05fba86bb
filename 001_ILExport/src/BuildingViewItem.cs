/*
 * Shows one building-construction slot of the overview panel. Active picks the city's build entry
 * for this slot: slot 0 takes the first entry and any other index takes the second. Assigning
 * BuildInfo runs UpdateDisplay, which switches between the idle button and the progress view and
 * picks a per-tick TimeCall. When a TimeCall exists, Active subscribes to ServerTime so HandlerCmd
 * reruns it each tick. Build start or completion and a refresh of base gain 4 rebuild the slot
 * through Active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;
using UnityEngine.UI;
public class BuildingViewItem : OverviewItem
{
    [SerializeField]
    [Header("建造提示")]
    GameObject m_tip = null;
    BuildingBuildInfo buildInfo = null;
    /// <summary>
    /// Per-tick refresher chosen by UpdateDisplay; Active subscribes to ServerTime only when it is
    /// non-null.
    /// </summary>
    CallBack0 TimeCall = null;

    public BuildingBuildInfo BuildInfo
    {
        get
        {
            return buildInfo;
        }
        // Any assignment, even of the same value, redraws the slot through UpdateDisplay.
        private set
        {
            buildInfo = value;
            UpdateDisplay();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        title.text = Language.Trans("##8401", Index + 1);
        if (Index == 1)
        {
            this.RegistCmd(CMDDef.BaseGain_RefreshBuffTime);
        }
        this.RegistCmd(CMDDef.Building_BuildStart);
        btn.onClick.AddListener(OnClickGo);
    }

    void UpdateDisplay()
    {
        // Cleared first so a callback from the previous entry never survives a switch to idle.
        TimeCall = null;
        bool showState = BuildInfo != null;
        m_tip.SetActive(showState);
        title.gameObject.SetActive(!showState);
        ShowProgress = showState;
        ShowButton = !showState;
        ShowState = showState;
        ShowTip = false;
        if (Index == 1)
        {
            icon.SetGray(false);
            btn_text.text = Language.Trans("##8210");
            if (showState)
            {
                TimeCall = UpdateTime;
            }
            else
            {
                // The two checks below never both hold. With MaxCount 2 or more, the tip counts
                // down base gain 4. With MaxCount below 2, the icon is grayed, the label changes
                // and OnClickGo opens the prop window instead.
                if (Player.Instance.City.BuildInfosMgr.MaxCount > 1)
                {
                    ShowTip = true;
                    TimeCall = UpdateTip;
                }
                if (Player.Instance.City.BuildInfosMgr.MaxCount < 2)
                {
                    icon.SetGray(true);
                    btn_text.text = Language.Trans("##8436");
                }
            }
        }
        else
        {
            if (showState)
            {
                TimeCall = UpdateTime;
            }
        }
        // Runs once now so the text and progress are right before the next ServerTime tick.
        if (null != TimeCall) TimeCall();
    }

    public override void Active()
    {
        // Clearing every subscription first keeps repeated calls from HandlerCmd from stacking
        // registrations; it also drops the Awake registrations, which are re-added below only as
        // needed.
        this.UnRegistAllCmd();
        this.RegistCmd(CMDDef.Building_BuildStart);
        this.RegistCmd(CMDDef.Building_BuildComplete);
        base.Active();
        List<BuildingBuildInfo> infos = Player.Instance.City.BuildInfosMgr.Infos;
        if (Index == 0)
        {
            if (infos.Count > 0) BuildInfo = infos[0];
            else BuildInfo = null;
        }
        else
        {
            if (infos.Count > 1) BuildInfo = infos[1];
            else BuildInfo = null;
        }

        if (TimeCall != null)
        {
            this.RegistCmd(CMDDef.ServerTime);
        }
        else if (BuildInfo == null)
        {
            // An idle slot with no timer listens for buff refreshes so it can rebuild when base
            // gain 4 changes.
            this.RegistCmd(CMDDef.BaseGain_RefreshBuffTime);
        }
    }

    public override void DisActive()
    {
        base.DisActive();
        this.UnRegistAllCmd();
    }

    void OnClickGo()
    {
        if (null != BuildInfo)
        {
        }
        else
        {
            if (Index == 1 && Player.Instance.City.BuildInfosMgr.MaxCount < 2)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, PropQuickUseWindow.PROPS, BaseConfig<BaseGain, BaseGainFactory>.GetConfig(4).GetPresetProps());
            }
            else GoBuilding();
        }
    }

    void GoBuilding()
    {
        // Closes the overview before issuing the GO_UPGRADE hint.
        CMDCenter.DispatchCmd(CMDDef.UI_Close_OverView);

        HintExtendManger.Instance.Hint(HintConst.GO_UPGRADE);
    }

    public void OnClickSpeed()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, buildInfo);
    }

    /// <summary>
    /// Elapsed time is derived from the remaining time: a TotalTime of 600 with CompleteTime 150
    /// seconds ahead gives spendTime 450 and Percent 0.75.
    /// </summary>
    void UpdateTime()
    {
        int curtime = ServerDateSync.Instance.ServerUTC;
        int remainTime = BuildInfo.CompleteTime - curtime;
        int spendTime = BuildInfo.TotalTime - remainTime;

        progress.Percent = (float)spendTime / (float)BuildInfo.TotalTime;
        state.text = Number2StringUtils.Number2Time_Ex(remainTime);
    }

    void UpdateTip()
    {
        BaseGain baseGain = Player.Instance.BaseGainMgr.GetBaseGain(4);
        // Without a gain 4 record the tip shows zero time.
        string time = Number2StringUtils.Number2Time_Ex(baseGain == null ? 0 : baseGain.CompleteTime - ServerDateSync.Instance.ServerUTC);
        tip.text = Language.Trans("##8660", time);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.ServerTime)
        {
            if (null != TimeCall) TimeCall();
        }
        else if (cmd == CMDDef.Building_BuildStart || cmd == CMDDef.Building_BuildComplete)
        {
            Active();
        }
        else if (cmd == CMDDef.BaseGain_RefreshBuffTime)
        {
            // The unboxing cast needs args[0] to be a boxed ushort; only gain id 4 triggers a
            // rebuild.
            if ((ushort)args[0] == 4)
            {
                Active();
            }
        }
    }

    public static BuildingViewItem Create(Transform parent, int index)
    {
        BuildingViewItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/ViewItems/BuildingViewItem.prefab", parent).GetComponent<BuildingViewItem>();
        // Index has no setter, so the factory writes the serialized field right after
        // instantiation.
        item.index = index;
        return item;
    }
}
