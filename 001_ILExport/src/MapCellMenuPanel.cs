/*
 * A popup menu for one map cell or one march route that follows its target on screen and runs the
 * action behind each button. Awake creates a pool of six hidden buttons once. Each public ShowMenu
 * overload stores either cell data or route data and a menu type, then calls the shared private
 * ShowMenu. That method fills the pool from the menu config for the cell state, projects the panel
 * onto its world position and plays a scale-in tween. Every click, including LeftOnClick and
 * RightOnClick, goes through FunctionEvent, which switches on the function enum and reads the
 * stored data and game position. Close only shrinks the panel and clears the show flag.
 */
using System;
using System.Collections.Generic;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地块菜单
/// </summary>
public class MapCellMenuPanel : MonoBehaviour
{
    /// <summary>
    /// Shows the cell coordinates as "X,Y", written by UpdateData on every show.
    /// </summary>
    [SerializeField]
    private UIText position_Txt = null;


    /// <summary>
    /// Size of the button pool. If a menu config has more than six entries, the extra entries get
    /// no button.
    /// </summary>
    private const int maxCount = 6;

    private MapEnumManager.MapCellStateEnum cellState; 
    private RectTransform rt;
    /// <summary>
    /// Filled once in Awake. ShowMenu expects it to already hold maxCount entries, in the same
    /// order as the config's BtnList.
    /// </summary>
    private List<MapCellMenuBtn> btnList;   //按钮集合

    /// <summary>
    /// Set only by the cell overload of ShowMenu. A later call to the route overload leaves the
    /// previous cell's data here.
    /// </summary>
    private MapDataBase mapCellData;   //地块数据
    /// <summary>
    /// Set only by the route overload. The SpeedUp, Retreat and TroopDetailed cases read it.
    /// </summary>
    private RouteDataBase routeData = null;  //路线数据

    /// <summary>
    /// Rebuilt from x and y on every show. Recall, collect, move, share and scout use it as the
    /// target cell.
    /// </summary>
    private GamePosition gamePosition = null;/// <summary>游戏坐标</summary>

    /// <summary>
    /// A map-plane point whose x maps to world x and whose y maps to world z in UpdatePosition.
    /// </summary>
    private Vector2 worldPosition; 
    private bool isShow;/// <summary>是否显示</summary>
    /// <summary>是否显示</summary>
    public bool IsShow
    {
        get { return isShow; }
    }

    /// <summary>
    /// Added in the parent rect's local space after projection, so it shifts the panel by UI units,
    /// not world units.
    /// </summary>
    private float offsetY;/// <summary>面板Y方向偏移</summary>
    private float offsetX;/// <summary>面板X方向偏移</summary>
    /// <summary>
    /// Projects the cell from world space to screen space. uiCamera then maps that screen point
    /// into UI space.
    /// </summary>
    private Camera mapCamera = null;
    private Camera uiCamera = null;
    private Vector2 centerPoint;
    /// <summary>
    /// Decides whether Update re-projects the panel every frame.
    /// </summary>
    private MapMenuType type;

    #region Unity回调
    /// <summary>
    /// The two cameras are found by GameObject name, so the scene must contain objects named
    /// "UIRootCamera" and "MapCamera". If either is missing, Find returns null and GetComponent
    /// throws.
    /// </summary>
    private void Awake()
    {
        uiCamera = GameObject.Find("UIRootCamera").GetComponent<Camera>();
        mapCamera = GameObject.Find("MapCamera").GetComponent<Camera>();

        rt = transform as RectTransform;
        btnList = new List<MapCellMenuBtn>();
        for (int i = 0; i < maxCount; i++)
        {
            // Each button is created synchronously and stays hidden until ShowMenu activates it.
            // SetParent with false keeps local values, so the config's local positions apply
            // directly.
            GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/MapCell_Btn.prefab", null);
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            go.name = i.ToString();
            // menuSr is declared inside the loop, so each listener captures its own button. A
            // click therefore runs whatever FunctionEnum the last ShowMenu assigned to that
            // button.
            MapCellMenuBtn menuSr = go.GetComponent<MapCellMenuBtn>();
            btnList.Add(menuSr);
            Button button = go.GetComponent<UIButton>();
            button.onClick.AddListener(() =>
            {
                MenuOnClick(menuSr);
            });

        }

        //地图Panel 用世界 Camera
        var resolution = UIManager.Instance.CurrentFloatResolution; ;

        centerPoint = new Vector2(360, 640);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Only cell menus follow their cell every frame as the map camera moves. March menus move only
    /// through ShowMenu and UpdateWorldPosition.
    /// </summary>
    private void Update()
    {
        if(type == MapMenuType.MapMenu)
        {
            UpdatePosition();
        }
    }
    #endregion

    #region 外部方法  
    /// <summary>
    /// 销毁
    /// </summary>
    public void Des()
    {
        // Destroys nothing. It only runs Close's shrink animation.
        Close();
    }
    #endregion

    #region 内部方法 
    /// <summary>
    /// 菜单按钮功能事件
    /// </summary>
    private void FunctionEvent(MapEnumManager.MapFunctionEnum state)
    {
        // Dispatched before the switch for every function, including ones whose case does nothing,
        // such as AidTroops and FreeHelp.
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        switch (state)
        {
            #region 功能按钮
            case MapEnumManager.MapFunctionEnum.MoveBase:
                MoveBase();
                break;
            case MapEnumManager.MapFunctionEnum.EnterBase:
                MapManager.Instance.GoToMainScene();
                break;
            case MapEnumManager.MapFunctionEnum.PlayerInfo:
                // A nonzero TargetId identifies the player directly. Otherwise the cell must be
                // MapDataResources, and its PlayerSid is passed to the window.
                if (mapCellData.TargetId != 0)
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.MapPlayerInfoWindow, mapCellData.TargetId);
                }
                else
                {
                    MapDataResources resources = mapCellData as MapDataResources;
                    UIManager.Instance.ShowWindow(WINDOW_DEF.MapPlayerInfoWindow, resources.PlayerSid);
                }
                break;
            case MapEnumManager.MapFunctionEnum.AidResources: //资源援助
                UIManager.Instance.ShowWindow(WINDOW_DEF.TransportAidWindow, mapCellData.TargetId);
                break;
            case MapEnumManager.MapFunctionEnum.AidTroops:
                break;
            case MapEnumManager.MapFunctionEnum.Aggregate:
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapReinforcementWindow);
                break;
            case MapEnumManager.MapFunctionEnum.Scout: //侦查
                // Scouting needs the LiaoWangTa building to be open and above level 0. Otherwise
                // only a tip is shown.
                Building castle = Player.Instance.City.GetFuncBuilding(BuildingType.LiaoWangTa);
                if (castle.IsOpen() && castle.Level > 0)
                    GotoScout();
                else
                    TipsCoontrol.Show(Language.Trans("##14370"));
                break;
            case MapEnumManager.MapFunctionEnum.Attack: //讨伐 
                // Attack, Mining and MiracleAttack all go through GotoFight. The opened
                // TroopsWindow receives the cell data itself.
                GotoFight();
                break;
            case MapEnumManager.MapFunctionEnum.Mining: //采集 
                GotoFight();
                break;
            case MapEnumManager.MapFunctionEnum.Explain: //说明

                // Resources and any type other than NPC open the same help window. NPC cells look
                // up world boss data by the npc's Id.
                if (mapCellData.DataType == MapDataBase.MapDataType.Resources)
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.CSDHelpWindow);
                }
                else if (mapCellData.DataType == MapDataBase.MapDataType.NPC)
                {
                    MapDataNpc npc = mapCellData as MapDataNpc;
                    //世界BOSS 说明
                    MapWorldBossWindow.ShowWorldBoosWindow(Player.Instance.FixedActivityMgr.GetWorldBossData(npc.Id).Sid, npc.Id);
                }
                else
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.CSDHelpWindow);
                }
                break;
            case MapEnumManager.MapFunctionEnum.Recall: //撤回
                // Looks for the player's own march at this menu's cell. If none is found, only a
                // tip is shown.
                PlayerRouteDataBase march = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH)
                    .GetMarchByPosition(gamePosition.X, gamePosition.Y);
                if (march != null)  new NetMapGiveUpFight(march.Id).Exec();
                else TipsCoontrol.Show(Language.Trans("##3074"));
                break;
            case MapEnumManager.MapFunctionEnum.TroopInfo: //兵种详情
                PlayerRouteMarchData playeRouteData = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH)
                  .GetMarchByPosition(gamePosition.X, gamePosition.Y) as PlayerRouteMarchData;
                // Ends quietly when there is no march at the cell or when it is not a
                // PlayerRouteMarchData.
                if (playeRouteData == null) break;
                UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, TroopsSettingWindow.TYPE_DEFAULT,
                    Player.Instance.BattalionMgr.GetNormalizeTroops(playeRouteData.FormationId));
                break;
            case MapEnumManager.MapFunctionEnum.Collect: //采集资源
                // Works on an empty cell (null data) by using a generic label. The coordinates are
                // cast to ushort, so for example 65537 becomes 1.
                string pos = mapCellData == null ? Language.Trans("##3118") : Language.Trans("##10657", mapCellData.Name, mapCellData.Level);
                MapCollectManager.Instance.ShowCollectionWindow(new MapCollectInfo((ushort)gamePosition.X, (ushort)gamePosition.Y, 1, pos));
                break;
            case MapEnumManager.MapFunctionEnum.Hole: //奇点
                MapDataSpecial hole = mapCellData as MapDataSpecial;
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapCaveWindow, hole);
                break;
            case MapEnumManager.MapFunctionEnum.TargetReward: //目标奖励
                MapDataSpecial target = mapCellData as MapDataSpecial;
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleRewardWindow, target);
                break;
            case MapEnumManager.MapFunctionEnum.WarSituation:
                MapDataSpecial mapWar = mapCellData as MapDataSpecial;
                // TargetId is cast to byte, so only its low 8 bits are sent (257 becomes 1). The
                // war info request and the window open in the same click.
                new NetMapGetMiracleWarInfo((byte)mapWar.TargetId).Exec();
                MapMiracleManager.Instance.RequestWarInfoData(mapWar);
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleWarWindow, mapWar);
                break;
            case MapEnumManager.MapFunctionEnum.OccupyRecall:
                MapDataSpecial mapcall = mapCellData as MapDataSpecial;
                // Requests the occupation record, then opens the record window with the same
                // special data.
                new NetMapMiracleRecord((byte)mapcall.TargetId).Exec();
                MapDataSpecial recall = mapCellData as MapDataSpecial;
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleOccupyRecordWindow, recall);
                break;
            case MapEnumManager.MapFunctionEnum.WinnerAward:
                MapDataSpecial award = mapCellData as MapDataSpecial;
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleRewardRankWindow, award, 0);
                break;
            case MapEnumManager.MapFunctionEnum.Title:
                MapDataSpecial title = mapCellData as MapDataSpecial;
                // The member list is requested only for a player in a legion. The buff request and
                // the window open either way.
                if (Player.Instance.LegionMgr.Self != null)
                {
                    new RqtGetLegionMemberList(Player.Instance.LegionMgr.Self).Exec();
                }
                new NetMapMiracleGetBufInfo((byte)title.TargetId).Exec();
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapLegionTitleWindow);
                break;
            #endregion
            #region 顶部按钮
            case MapEnumManager.MapFunctionEnum.Share: //分享
                // Sharing needs legion membership. A null cell shares bare coordinates. Otherwise
                // the message template depends on the data type: Resources and NPC share one
                // template, and any type not listed sends nothing.
                if (!Player.Instance.IsInLegion())
                {
                    TipsCoontrol.Show(Language.Trans("##14161"));
                    break;
                }
                if (mapCellData == null)
                {
                    new RqtSendLegionShareMessage(new ChatMessage(Language.Trans("##14166", gamePosition.X, gamePosition.Y)), gamePosition.X, gamePosition.Y).Exec();
                    break;
                }
                if (mapCellData.DataType == MapDataBase.MapDataType.Resources)
                {
                    new RqtSendLegionShareMessage(new ChatMessage(Language.Trans("##14163", mapCellData.Name, mapCellData.Level, mapCellData.X, mapCellData.Y)), mapCellData.X, mapCellData.Y).Exec();
                }
                else if (mapCellData.DataType == MapDataBase.MapDataType.Player)
                {
                    MapDataPlayer dataPlayer = mapCellData as MapDataPlayer;
                    new RqtSendLegionShareMessage(new ChatMessage(Language.Trans("##14164", dataPlayer.LeginShortName, dataPlayer.Name, dataPlayer.X, dataPlayer.Y)), dataPlayer.X, dataPlayer.Y).Exec();
                }
                else if (mapCellData.DataType == MapDataBase.MapDataType.League)
                {
                    MapDataLegion dataPlayerLegion = mapCellData as MapDataLegion;
                    new RqtSendLegionShareMessage(new ChatMessage(Language.Trans("##14165", dataPlayerLegion.ShortName, dataPlayerLegion.LegionName, dataPlayerLegion.Level, dataPlayerLegion.X, dataPlayerLegion.Y)), dataPlayerLegion.X, dataPlayerLegion.Y).Exec();
                }
                else if (mapCellData.DataType == MapDataBase.MapDataType.NPC)
                {
                    new RqtSendLegionShareMessage(new ChatMessage(Language.Trans("##14163", mapCellData.Name, mapCellData.Level, mapCellData.X, mapCellData.Y)), mapCellData.X, mapCellData.Y).Exec();
                }
                else if (mapCellData.DataType == MapDataBase.MapDataType.Special)
                {
                    MapDataSpecial mapSpecial = mapCellData as MapDataSpecial;
                    // The share text takes its name from the config entry looked up by
                    // MapMiracleSid.
                    MapMiracle config = BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity(mapSpecial.MapMiracleSid);
                    new RqtSendLegionShareMessage(new ChatMessage(Language.Trans("##14167", config.name, mapCellData.X, mapCellData.Y)), mapCellData.X, mapCellData.Y).Exec();
                }
                break;
            case MapEnumManager.MapFunctionEnum.SpeedUp: //加速
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapSpeedPropUseWindow, routeData);
                break;
            case MapEnumManager.MapFunctionEnum.Retreat://撤退
                // Opens the buy-or-use window for prop 5702. Its confirm callback is
                // RetreatBuyOrUseEvent.
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropBuyOrUseWindow, (ushort)5702, new Action(RetreatBuyOrUseEvent));
                break;
            case MapEnumManager.MapFunctionEnum.TroopDetailed:
                // 把routeData强转为MapRouteMarchData，该类型中存有阵型ID
                MapRouteMarchData mapRouteMarchData = routeData as MapRouteMarchData;
                UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, TroopsSettingWindow.TYPE_DEFAULT, Player.Instance.BattalionMgr.GetNormalizeTroops(mapRouteMarchData.FormationId));
                break;
            case MapEnumManager.MapFunctionEnum.FreeHelp:
                break;
            #endregion
            #region 公会大厅功能
            case MapEnumManager.MapFunctionEnum.LegionTechnology://公会科技
                UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTechTreeWindow);
                break;
            case MapEnumManager.MapFunctionEnum.LegionMove://迁移公会大厅
                // If the player holds prop 2104, the move is requested at once with false.
                // Otherwise the buy-or-use window opens, and its callback sends the same request
                // with true.
                Prop prop_1 = Player.Instance.PropMgr.GetProp(2104);
                if (prop_1.Count > 0)
                {
                    new RqtLegionMoveHall(gamePosition.X, gamePosition.Y, false).Exec();
                }
                else
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.PropBuyOrUseWindow, (ushort)2104, new Action(MoveLegionHallBuyOrUseEvent));
                }
                break;
            case MapEnumManager.MapFunctionEnum.LegionExpel://驱逐大营
                // Sends the cell's TargetId to ask for that hall to be moved away.
                new RqtLegionHallMoveOther(mapCellData.TargetId).Exec();
                break;
            #endregion
            case MapEnumManager.MapFunctionEnum.MiracleAttack: //奇点攻击
                // Attacking needs the player to be in a legion. Otherwise only a tip is shown.
                if (Player.Instance.LegionMgr.Self == null)
                    TipsCoontrol.Show(Language.Trans("##10615"));
                else
                    GotoFight();
                break;
        }
    }

    /// <summary>
    /// 迁城事件
    /// </summary>
    private void MoveBase()
    {
        // Moving the base is refused while any route exists.
        if (Player.Instance.RouteGroup.IsHavRoute())
        {
            TipsCoontrol.Show(Language.Trans("##3190"));
        }
        else
        {
            Prop prop = Player.Instance.PropMgr.GetProp(2103);
            // Opens the buy-or-use window for prop 2103. Confirming it calls
            // MoveCityBuyOrUseEvent.
            UIManager.Instance.ShowWindow(WINDOW_DEF.PropBuyOrUseWindow, (ushort)2103, new Action(MoveCityBuyOrUseEvent));
        }
    }

    /// <summary>
    /// 使用主城迁移令，还有购买迁城令界面的确定按钮
    /// </summary>
    private void MoveCityBuyOrUseEvent()
    {
        Prop prop = Player.Instance.PropMgr.GetProp(2103);
        // The flag is true exactly when the player holds none of prop 2103 at the moment of
        // confirmation. For example, a count of 0 sends true and a count of 2 sends false.
        new NetMapMoveBase(gamePosition.X, gamePosition.Y, prop.Count == 0).Exec();
    }

    /// <summary>
    /// 使用公会迁移令或购买公会迁移令的界面点击回调
    /// </summary>
    private void MoveLegionHallBuyOrUseEvent()
    {
        // Always sends true, unlike the direct path in FunctionEvent, which sends false when the
        // prop is already held.
        new RqtLegionMoveHall(gamePosition.X, gamePosition.Y, true).Exec();
    }

    private void RetreatBuyOrUseEvent()
    {
        // Same pattern as the base move: retreats the stored route by type and id, flagged true
        // when the player holds none of prop 5702.
        new NetForceGiveUp(routeData.RouteType, routeData.Id, Player.Instance.PropMgr.GetPropCount(5702) == 0).Exec();
    }

    /// <summary>
    /// 侦查玩家
    /// </summary>
    private void GotoScout()
    {
        MapDataPlayer player = mapCellData as MapDataPlayer;
        // A player cell whose ProtectiveTime is later than the server's UTC time cannot be
        // scouted. Non-player cells skip this check.
        if (player != null && player.ProtectiveTime > ServerDateSync.Instance.ServerUTC)
        {
            TipsCoontrol.Show(Language.Trans("##3189"));
        }
        else
        {
            // When base gain 1 is active, a confirmation appears first and only Sure proceeds. The
            // callback reads gamePosition and mapCellData when it runs, so a ShowMenu in between
            // changes the target.
            if (Player.Instance.BaseGainMgr.IsUseful(1))
            {
                RemindTip.Show(Language.Trans("##3187"), (state) =>
                {
                    if (state == RemindTip.State.Sure)
                        UIManager.Instance.ShowWindow(WINDOW_DEF.MapScoutWindow, gamePosition, mapCellData.TargetId);
                });
            }
            else
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapScoutWindow, gamePosition, mapCellData.TargetId);
        }
    }

    /// <summary>
    /// 讨伐，挖矿
    /// </summary>
    private void GotoFight()
    {
        MapDataPlayer player = mapCellData as MapDataPlayer;
        if (player != null && player.ProtectiveTime > ServerDateSync.Instance.ServerUTC)
        {
            TipsCoontrol.Show(Language.Trans("##3189"));
        }
        else
        {

            // NPC targets must pass ActionPointIsOk(5), or nothing opens.
            if (mapCellData.DataType == MapDataBase.MapDataType.NPC)
            {
                 if (!UtilsApplication.ActionPointIsOk(5)) return;
            }

            // Player and Special targets get the same gain-1 confirmation as scouting. Other types
            // go straight to GotoFightII.
            if (mapCellData.DataType == MapDataBase.MapDataType.Player ||
                mapCellData.DataType == MapDataBase.MapDataType.Special)
            {
                if (Player.Instance.BaseGainMgr.IsUseful(1))
                {
                    Debug.Log("是否有保护罩" + Player.Instance.BaseGainMgr.IsUseful(1).ToString());
                    RemindTip.Show(Language.Trans("##3187"), (state) =>
                    {
                        if (state == RemindTip.State.Sure)
                        {
                            GotoFightII();
                        }
                    });
                }
                else
                {
                    GotoFightII();
                }
                return;
            }
            GotoFightII();
        }
    }

    private void GotoFightII()
    {
        if (mapCellData.DataType == MapDataBase.MapDataType.Special)
        {
            MapDataSpecial special = mapCellData as MapDataSpecial;
            // An attack on a Hole needs IsAttackHold to be true for its TargetId. Otherwise a tip
            // is shown and no window opens.
            if (special.Type == MapDataSpecial.MapSpecialType.Hole && !MapSpecialManager.Instance.IsAttackHold(special.TargetId))
            {
                TipsCoontrol.Show(Language.Trans("##3094"));
                return;
            }
        }
        // Opens the troop window in mode 1 with the target cell's data.
        UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsWindow, (byte)1, mapCellData);
    }


    #endregion

    #region 公有方法

    /// <summary>
    /// 菜单按钮点击回调
    /// </summary>
    private void MenuOnClick(MapCellMenuBtn button)
    {
        // Pool buttons carry whatever function the last ShowMenu assigned to them.
        FunctionEvent(button.FunctionEnum);
    }

    /// <summary>
    /// 左侧
    /// </summary>
    public void LeftOnClick()
    {
        // The left side action is always Collect, whatever the config holds.
        FunctionEvent(MapEnumManager.MapFunctionEnum.Collect);
    }

    /// <summary>
    /// 右侧
    /// </summary>
    public void RightOnClick()
    {
        // The right side action is always Share, whatever the config holds.
        FunctionEvent(MapEnumManager.MapFunctionEnum.Share);
    }

    /// <summary>
    /// MapMenu follows its cell in Update. MarchMenu is moved only through explicit calls.
    /// </summary>
    public enum MapMenuType
    {
        MapMenu, MarchMenu
    }

    /// <summary>
    /// 显示菜单
    /// </summary>
    /// <param name="x">X坐标</param>
    /// <param name="y">Y坐标</param>
    /// <param name="state">地片状态</param>
    /// <param name="data">城点数据</param>
    public void ShowMenu(int x, int y, Vector2 worldPosition, MapEnumManager.MapCellStateEnum state, MapDataBase data, float offsetX = 0, float offsetY = 0)
    {
        // The cell overload sets the type that turns on per-frame following.
        mapCellData = data;
        type = MapMenuType.MapMenu;
        ShowMenu
            (x, y, worldPosition, state,offsetX, offsetY);
    }

    /// <summary>
    /// The route overload turns off per-frame following. The caller moves the panel with
    /// UpdateWorldPosition.
    /// </summary>
    public void ShowMenu(int x, int y, Vector2 worldPosition, MapEnumManager.MapCellStateEnum state, RouteDataBase data, float offsetX = 0, float offsetY = 0)
    {
        routeData = data;
        type = MapMenuType.MarchMenu;
        ShowMenu(x, y, worldPosition, state, offsetX, offsetY);
    }

    private void ShowMenu(int x, int y, Vector2 worldPosition, MapEnumManager.MapCellStateEnum state, float offsetX = 0, float offsetY = 0)
    {
        isShow = true;
        // Activated before positioning, because UpdatePosition does nothing while the object is
        // inactive.
        gameObject.SetActive(true);
        this.worldPosition = worldPosition;
        this.cellState = state;
        this.offsetY = offsetY;
        this.offsetX = offsetX;
        gamePosition = new GamePosition(x, y);
       
        #region 数据
        // The first Count pool buttons are filled from listData by index and the rest are hidden.
        // For example, Count 4 shows buttons 0 to 3 and hides 4 and 5. BtnList needs at least
        // Count entries.
        MapMenuLocation mapMenuConfig = MapConfig.Instance.GetMenuConfig(state);
        List<MapMenuButton> listData = mapMenuConfig.BtnList;
        for (int i = 0; i < btnList.Count; i++)
        {
            if (mapMenuConfig.Count > i)
            {
                btnList[i].SetSizeIcon();
                MapMenuButton btnData = listData[i];
                btnList[i].gameObject.SetActive(true);
                btnList[i].SetImage(btnData.ImageStr);
                // The localisation key is built by putting "##" in front of the config's TextStr.
                btnList[i].SetText(Language.Trans("##" + btnData.TextStr));
                btnList[i].FunctionEnum = btnData.FunctionEnum;
                Vector3 position = btnData.Position;
                // Button layout comes entirely from the config, relative to the panel.
                btnList[i].transform.localPosition = position;
            }
            else
            {
                btnList[i].gameObject.SetActive(false);
            }
        }
        #endregion

        UpdatePosition();
        UpdateData();

        //动画。
        transform.localScale = new Vector3(0, 0, 1);
        transform.DOKill();
        transform.DOScale(1, 0.2f);
        var special = mapCellData as MapDataSpecial;
        // The child named Top_Panel is hidden for the player's own four march and route states and
        // shown for all others.
        switch (state)
        {
            case MapEnumManager.MapCellStateEnum.ForwardMarch: //我方行军
            case MapEnumManager.MapCellStateEnum.RetreatdMarch: //我方撤退
            case MapEnumManager.MapCellStateEnum.ForwardRoute: //我方前往
            case MapEnumManager.MapCellStateEnum.RetreatdRoute: //我方撤退
                gameObject.transform.Find("Top_Panel").gameObject.SetActive(false);
                break;
            default:
                gameObject.transform.Find("Top_Panel").gameObject.SetActive(true);
                break;
        }
    }

    private void UpdateData()
    {
        position_Txt.text = gamePosition.X + "," + gamePosition.Y;
    }

    /// <summary>
    /// 更新UI位置
    /// </summary>
    public void UpdateWorldPosition(Vector2 position)
    {
        // Stores the new point and re-projects at once. March menus need this because Update does
        // not move them.
        worldPosition = position;
        UpdatePosition();
    }


    /// <summary>
    /// 更新UI位置
    /// </summary> 
    private void UpdatePosition()
    {
        // Skipped while inactive, so a hidden panel keeps its last position.
        if (gameObject.activeSelf)
        {
            // The map-plane y is added to the scene's z and the point is placed at height 0. For
            // example, worldPosition (10,20) with the scene at (5,0,3) projects the world point
            // (15,0,23).
            float localX = worldPosition.x + MapWorldScene.Instance.transform.position.x;
            float localY = worldPosition.y + MapWorldScene.Instance.transform.position.z;
            Vector3 screenspace = mapCamera.WorldToScreenPoint(new Vector3(localX, 0, localY));
            Vector2 screenPoint;
            // The screen point is converted into the parent's local space through uiCamera, and
            // then the offsets are added.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, screenspace, uiCamera, out screenPoint);
            screenPoint.x += offsetX;
            screenPoint.y += offsetY;
            (transform as RectTransform).anchoredPosition = screenPoint;
        }
    }
    #endregion

    #region 虚方法
    /// <summary>
    /// Picks the prefab by volume type and returns the MapCellMenuPanel on the new root object.
    /// </summary>
    public static MapCellMenuPanel Create(MapMenuVolume volumeType = MapMenuVolume.One)
    {
        string path = string.Empty;
        switch (volumeType)
        {
            case MapMenuVolume.One:
                path = "UPrefabs/Map/MapCellMenuPanel.prefab";
                break;
            case MapMenuVolume.Two:
                path = "UPrefabs/Map/MapCellTwoMenuPanel.prefab";
                break;
            case MapMenuVolume.Three:
                path = "UPrefabs/Map/MapCellThreeMenuPanel.prefab";
                break;
        }
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>(path);
        MapCellMenuPanel mapCellMenuPanel = go.GetComponent<MapCellMenuPanel>();
        return mapCellMenuPanel;
    }

    public enum MapMenuVolume
    {
        One, Two, Three
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        // Kills the running tween, shrinks the panel to zero over 0.1 seconds and clears the show
        // flag. The object stays active, so Update keeps re-projecting a cell menu.
        transform.DOKill();
        transform.DOScale(0, 0.1f);
        isShow = false;
    }
    #endregion
}
