/*
 * Builds the detail panel for one march route. Setting Data picks a march state from the route
 * type and status, configures the labels, panels and buttons for that state, and then fills in
 * time and progress. A registered ServerTime command refreshes the time, progress and
 * retreat-button availability on each tick until the object is destroyed. The click handlers
 * branch on the same state to open speed-up, troop-setting or prop windows, or to send give-up
 * requests.
 */
using System.Collections.Generic;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 行军tip
/// </summary>
class MapMarchContentTip : CmdComponent
{
    [SerializeField]
    private UIText name_Txt = null;
    [SerializeField]
    private UIText position_Txt = null;
    [SerializeField]
    private UIText time_Txt = null;
    [SerializeField]
    private UIText progress_Value = null;
    [SerializeField]
    private UIImage progress_Bar = null;
    [SerializeField]
    private UIImage progressPanel = null;
    [SerializeField]
    private MapResourcesPanel resourcesPanel = null;

    [SerializeField]
    private UIButton retreat_Btn = null;
    [SerializeField]
    private UIButton speedUp_Btn = null;

    [SerializeField]
    private UIText marchState_Txt = null;

    /// <summary>
    /// Mirrors the retreat button's current enabled look, so ButtonActiveSwitch only touches the
    /// button when the value changes.
    /// </summary>
    private bool btnActive = true;

    private PlayerRouteDataBase data;

    private MarchState marchState;

    public bool IsActive
    {
        set { gameObject.SetActive(value); }
        get { return gameObject.activeSelf; }
    }

    public CallBack<MapMarchContentTip> call { private set; get; }

    /// <summary>
    /// marchStateDic is built here and read by UpdateData, so Data must be assigned after Awake;
    /// Create does this right after instantiating.
    /// </summary>
    protected override void Awake()
    {
        this.RegistCmd("ServerTime");
        marchStateDic = new Dictionary<MarchState, string>()
        {
            {MarchState.Normal, Language.Trans("##10636")},
            {MarchState.Stationed, Language.Trans("##10702")},
            {MarchState.ResourcesReturn, Language.Trans("##10697")}
        };
    }

    void Start()
    {
        
    }

    private void UpdateData()
    {
        name_Txt.text = data.GetName();
        position_Txt.text = Language.Trans("##3052", data.TargetX, data.TargetY);
        // A Special target gets a link built from the coordinates; any other target gets a link
        // whose click moves the map to them.
        if (data.TargetType == PlayerRouteMarchData.TargetTypeEnum.Special)
            TextLineUtils.CreateLine(position_Txt, data.TargetX, data.TargetY);
        else
            TextLineUtils.CreateLine(position_Txt, () => MapManager.Instance.EnterMap(data.TargetX, data.TargetY));


        // Only MARCH routes can be Stationed or ResourcesReturn; every other route type or status
        // falls back to Normal.
        if (data.RouteType == RouteDataBase.RouteTypeEnum.MARCH && data.Status == RouteDataBase.StatusEnum.Stationed)
        {
            marchState = MarchState.Stationed;
        }
        else if (data.RouteType == RouteDataBase.RouteTypeEnum.MARCH && data.Status == RouteDataBase.StatusEnum.Returns)
        {
            marchState = MarchState.ResourcesReturn;
        }
        else
        {
            marchState = MarchState.Normal;
        }

        // Each branch sets the button labels and which panels are shown, so the click handlers
        // below must branch on the same marchState.
        switch (marchState)
        {
            case MarchState.Normal:
                progressPanel.gameObject.SetActive(false);
                resourcesPanel.gameObject.SetActive(false);
                retreat_Btn.gameObject.SetActive(true);
                speedUp_Btn.gameObject.SetActive(true);
                retreat_Btn.Text = Language.Trans("##3068");//撤退
                speedUp_Btn.Text = Language.Trans("##3069");//加速
                marchState_Txt.text = marchStateDic[MarchState.Normal];
                break;
            case MarchState.Stationed:
                resourcesPanel.gameObject.SetActive(false);
                retreat_Btn.gameObject.SetActive(true);
                speedUp_Btn.gameObject.SetActive(true);
                retreat_Btn.Text = Language.Trans("##3068");//撤退
                speedUp_Btn.Text = Language.Trans("##3075");//返程
                marchState_Txt.text = marchStateDic[MarchState.Stationed];
                // The gather progress panel shows only when the march is stationed on a resource
                // target.
                if (data.TargetType == PlayerRouteMarchData.TargetTypeEnum.Resources)
                    progressPanel.gameObject.SetActive(true);
                else
                    progressPanel.gameObject.SetActive(false);
                break;
            case MarchState.ResourcesReturn:
                marchState_Txt.text = marchStateDic[MarchState.ResourcesReturn];
                progressPanel.gameObject.SetActive(false);
                if (data.TargetType == PlayerRouteMarchData.TargetTypeEnum.Resources)
                {
                    resourcesPanel.gameObject.SetActive(false);
                    resourcesPanel.Data = ((PlayerRouteMarchData) data).ResourcesObject;

                }
                else
                    resourcesPanel.gameObject.SetActive(false);
                retreat_Btn.gameObject.SetActive(true);
                speedUp_Btn.gameObject.SetActive(true);
                retreat_Btn.Text = Language.Trans("##3075");//返程
                speedUp_Btn.Text = Language.Trans("##3069");//加速
                break;
        }
        // Time fields are filled last, after marchState is set, because UpdateTimeData reads it.
        UpdateTimeData();
    }

    private void UpdateTimeData()
    {
        // ServerTime can arrive before Data is assigned, so nothing is drawn until a route is set.
        if(data == null)
            return;
        MarchProgressModel value = data.GetProgressValue();
        MapEnumManager.MapSpecialType type =  SingletonBehaviour<MapSpecialManager>.Instance.GetTypeByPosition(data.TargetX, data.TargetY);
        // At a small or big miracle, a stationed march has no countdown. The clock icon and side
        // progress bar are found by name under the name text's parent and hidden along with the
        // bar and value, and the time shows a placeholder. Both miracle paths return before the
        // retreat-button check.
        if (type == MapEnumManager.MapSpecialType.SmallMiracle || type == MapEnumManager.MapSpecialType.BigMiracle)
        {
            if (marchState == MarchState.Stationed)
            {
                name_Txt.gameObject.transform.parent.transform.Find("Clock_Icon").gameObject.SetActive(false);
                progress_Bar.gameObject.SetActive(false);
                progress_Value.gameObject.SetActive(false);
                name_Txt.gameObject.transform.parent.transform.Find("SideProgressBar").gameObject.SetActive(false);
                time_Txt.text = " --:--:--";
                return;
            }
            time_Txt.text = value.TimeStr;
            progress_Bar.fillAmount = value.ProgressValue;
            progress_Value.text = value.ProgressStr;
            return;
        }
        time_Txt.text = value.TimeStr;
        progress_Bar.fillAmount = value.ProgressValue;
        progress_Value.text = value.ProgressStr;
        // A march still going out with 3 or less left on GetSurplusTime greys the retreat button
        // and blocks its clicks; e.g. 2 left disables it, and 5 left enables it again.
        if (data.Status == RouteDataBase.StatusEnum.GO && data.GetSurplusTime() <= 3)
        {
            ButtonActiveSwitch(false);
        }
        else
        {
            ButtonActiveSwitch(true);
        }
    }

    private enum MarchState : byte
    {
        Normal = 0,
        Stationed = 1,
        ResourcesReturn = 2
    }
    private Dictionary<MarchState, string> marchStateDic;

    #region UI事件
    /// <summary>
    /// Centres the map on the march's current position, then broadcasts GotoMarch with the route
    /// for other listeners.
    /// </summary>
    public void MiddleOnClick()
    {
        //跳转到行军当前位置
        GamePosition gamePosition = data.GetCurrentLocation();
        MapManager.Instance.EnterMap(gamePosition.X, gamePosition.Y);

        CMDCenter.DispatchCmd("GotoMarch", data);
    }

    public void OnClickDes()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// A march that is not stationed opens the speed-up window; a stationed one opens troop
    /// settings for the route's formation, casting data to PlayerRouteMarchData.
    /// </summary>
    public void LeftOnClick()
    {
        if (marchState != MarchState.Stationed)
        {
            SpeedUp();
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, (byte) 1, Player.Instance.BattalionMgr.GetNormalizeTroops(((PlayerRouteMarchData)data).FormationId));
        }
    }

    private void BuyOrUseEvent()
    {
        // The last argument is true when the player holds none of prop 5702.
        new NetForceGiveUp(data.RouteType, data.Id, Player.Instance.PropMgr.GetPropCount(5702) == 0).Exec();
    }

    /// <summary>
    /// A Normal march opens the buy-or-use window for prop 5702, with BuyOrUseEvent as its
    /// callback. A stationed march sends a give-up-fight request at once, and a returning march
    /// opens troop settings.
    /// </summary>
    public void RightOnClick()
    {
        if (marchState == MarchState.Normal)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PropBuyOrUseWindow, (ushort)5702, new System.Action(BuyOrUseEvent));
        }
        else if (marchState == MarchState.Stationed)
        {
            new NetMapGiveUpFight(data.Id).Exec();
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, (byte)1, Player.Instance.BattalionMgr.GetNormalizeTroops(((PlayerRouteMarchData)data).FormationId));
        }
    }

    private void SpeedUp()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapSpeedPropUseWindow, data);
        //行军加速
    }
    #endregion

    public void PositionOnClick()
    {
        MapManager.Instance.EnterMap(data.TargetX, data.TargetY);
    }

    /// <summary>
    /// Skips repeated calls with the same value; otherwise it greys the retreat button and turns
    /// its raycast target on or off together.
    /// </summary>
    private void ButtonActiveSwitch(bool active)
    {
        if(btnActive == active)
            return;
        btnActive = active;
        retreat_Btn.SetGray(!btnActive, true);
        retreat_Btn.GetComponent<UIImage>().raycastTarget = btnActive;
    }
    #region 生命周期
    public PlayerRouteDataBase Data
    {
        get { return data; }
        // Every assignment redraws the whole panel through UpdateData.
        set
        {
            data = value;
            UpdateData();
        }
    }

    /// <summary>
    /// Loads the panel prefab synchronously and assigns data, so the returned panel is already
    /// filled; parenting is left to the caller.
    /// </summary>
    public static MapMarchContentTip Create(PlayerRouteDataBase data)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/MapMarchContent_Panel.prefab");
        MapMarchContentTip panel = go.GetComponent<MapMarchContentTip>();
        panel.Data = data;
        return panel;
    }

    protected override void OnDestroy()
    {
        // Unregisters ServerTime so ticks stop reaching a destroyed panel.
        this.UnRegistAllCmd();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "ServerTime":
                UpdateTimeData();
                break;
        }
    }
    #endregion
}
