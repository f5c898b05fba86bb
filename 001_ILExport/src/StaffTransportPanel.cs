/*
 * Shows today's transports against the daily limit and the routes in use against the route limit,
 * both taken from the transport route manager. It refreshes on transport updates, daily resets and
 * this building's completions. The member button opens the legion member window for the player's
 * own legion entry. SetBuildingData must run before a build completion arrives, because the
 * handler compares against buildingData.Id.
 */
using Core;
using UnityEngine;

/// <summary>
/// 参谋部-运输页：今日运输次数与运输路线占用；援助对象从军团成员列表里选（成员的援助按钮打开运输窗口）
/// </summary>
public class StaffTransportPanel : CmdComponent
{
    [SerializeField]
    protected UIText todayCountTxt = null;

    [SerializeField]
    protected UIText routeCountTxt = null;

    [SerializeField]
    protected UIButton memberBtn = null;

    /// <summary>
    /// Set by SetBuildingData and read only when a build completion is handled.
    /// </summary>
    private Building buildingData;

    void Start()
    {
        this.RegistCmd(CMDDef.Staff_Update_Transport);
        this.RegistCmd(CMDDef.DailyStateReset);
        this.RegistCmd(CMDDef.Building_BuildComplete);
        this.RegistCmd(CMDDef.Building_BuildCompleteByCoin);
        memberBtn.onClick.AddListener(OnClickMember);
        UpdateInfo();
    }

    public void SetBuildingData(Building data)
    {
        buildingData = data;
    }

    protected void UpdateInfo()
    {
        // The TRANSPORT route manager is cast to its transport subtype to reach the daily count
        // and limits.
        var mgr = (PlayerRouteTransportManager)Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.TRANSPORT);
        // For example "3/5": three transports today out of five allowed.
        todayCountTxt.text = string.Format("{0}/{1}", mgr.TransportCountOfToday, mgr.GetMaxTodayCount());
        routeCountTxt.text = string.Format("{0}/{1}", mgr.GetCount(), mgr.GetMaxCount());
    }

    protected void OnClickMember()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionMemberWindow, Player.Instance.LegionMgr.Self);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // The limits follow this building's level (sid 9), so its own completions refresh them too.
        if ((cmd == CMDDef.Building_BuildComplete || cmd == CMDDef.Building_BuildCompleteByCoin)
            && (args[0] as BuildingBuildInfo).BuildingId != buildingData.Id)
        {
            // Completions of other buildings are ignored; transport updates and daily resets
            // always refresh.
            return;
        }
        UpdateInfo();
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/StaffDepartment/StaffTransportPanel.prefab");
        go.transform.SetParent(parent, false);
        go.transform.SetAsFirstSibling();
        return go;
    }
}
