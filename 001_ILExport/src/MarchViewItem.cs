/*
 * Shows one march slot of the overview. Active fetches all march routes and takes the one at
 * Index, and assigning MarchBase redraws the slot through UpdateDisplay. An idle slot shows either
 * the go-to-map button or a VIP level taken from the MARCH_UNLOCK config. An occupied slot
 * subscribes to ServerTime so HandlerCmd refreshes its countdown each tick, while march updates
 * and building completion rerun Active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;
public class MarchViewItem : OverviewItem
{
    int startTime = 0;
    PlayerRouteDataBase marchBase;

    PlayerRouteDataBase MarchBase
    {
        get
        {
            return marchBase;
        }
        set
        {
            marchBase = value;
            UpdateDisplay();
        }
    }
    protected override void Awake()
    {
        base.Awake();
        btn.onClick.AddListener(GoMap);
        title.text = Language.Trans("##8404", Index + 1);
        ShowTip = false;
    }

    /// <summary>
    /// For an occupied slot this only toggles visibility, and the text and progress come from
    /// UpdateTime. Datas needs an entry for each slot index. For example, Datas {0, 0, 3} with VIP
    /// 2 and Index 2 hides the button and shows level 3.
    /// </summary>
    void UpdateDisplay()
    {
        bool showState = MarchBase != null;
        ShowButton = !showState;
        ShowProgress = showState;
        ShowState = showState;
        if (!showState)
        {
            int[] unlockSlotVip = CommonConfig.GetConfig(CommonCfgType.MARCH_UNLOCK).Datas;
            if (Player.Instance.VIPLevel < unlockSlotVip[Index])
            {
                // Setting the button and state objects directly here overrides the ShowButton and
                // ShowState values set above.
                btn.gameObject.SetActive(false);
                state.gameObject.SetActive(true);
                state.text = Language.Trans("##8423", unlockSlotVip[Index]);
            }
            else
            {
                btn.gameObject.SetActive(true);
                state.gameObject.SetActive(false);
                btn_text.text = Language.Trans("##8210");
            }
        }

    }

    public override void Active()
    {
        base.Active();
        startTime = ServerDateSync.Instance.ServerUTC;
        // Clearing before re-registering keeps repeated calls from HandlerCmd from stacking
        // subscriptions.
        this.UnRegistAllCmd();
        this.RegistCmd(CMDDef.Map_Net_UpdateMarch);
        this.RegistCmd(CMDDef.Building_BuildComplete);
        List<PlayerRouteDataBase> marchs = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).GetAllMarch();

        if (Index >= marchs.Count)
        {
            MarchBase = null;
        }
        else
        {
            MarchBase = marchs[Index];
            this.RegistCmd(CMDDef.ServerTime);
        }
    }

    public override void DisActive()
    {
        base.DisActive();
    }

    void UpdateTime()
    {
        MarchProgressModel model = MarchBase.GetProgressValue();
        // A finished march shows fixed text and leaves the progress bar at its last value.
        if (MarchBase.Status == RouteDataBase.StatusEnum.Over)
        {
            state.text = Language.Trans("##8749");
        }
        else
        {
            state.text = model.TimeStr;
            progress.Percent = model.ProgressValue;
        }
    }

    void GoMap()
    {
        MapManager.Instance.EnterMap();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.ServerTime)
        {
            UpdateTime();
        }
        else if (cmd == CMDDef.Map_Net_UpdateMarch || cmd == CMDDef.Building_BuildComplete)
        {
            Active();
        }
    }
    public static MarchViewItem Create(Transform parent, int index)
    {
        MarchViewItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/ViewItems/MarchViewItem.prefab", parent).GetComponent<MarchViewItem>();
        item.index = index;
        return item;
    }
}
