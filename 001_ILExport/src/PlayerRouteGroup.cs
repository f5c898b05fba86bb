/*
 * Holds one route manager per route type and passes server bytes to it. Each BytesRead method
 * builds a manager, loads its initial routes and registers it under its type. AddRoute,
 * GetRouteManagerByType and IsSelfResources later look a manager up by type, so the matching
 * BytesRead must run first or the dictionary throws KeyNotFoundException. IsHavRoute and
 * InitMarchData walk every registered manager.
 */
using System.Collections.Generic;

//玩家路线数据容器
public class PlayerRouteGroup
{
    //路线数据字典（Key为RouteTypeEnum）
    Dictionary<RouteDataBase.RouteTypeEnum, PlayerRouteManager> marchAllDy
        = new Dictionary<RouteDataBase.RouteTypeEnum, PlayerRouteManager>();

    /// <summary>
    /// 数据的获取
    /// 初始拿到的数据
    /// </summary>
    public void BytesReadMarch(Core.ByteArray data)
    {
        //进攻
        PlayerRouteMarchManager manager = new PlayerRouteMarchManager();
        manager.BytesRead(data);
        // Dictionary.Add throws on a repeated key, so each BytesRead method may run only once per
        // group.
        marchAllDy.Add(RouteDataBase.RouteTypeEnum.MARCH, manager);
    }

    public void BytesReadScout(Core.ByteArray data)
    {
        PlayerRouteScoutManager manager = new PlayerRouteScoutManager();
        manager.BytesRead(data);
        marchAllDy.Add(RouteDataBase.RouteTypeEnum.SCOUT, manager);
    }
    /// <summary>
    /// 数据的获取
    /// 初始拿到的数据
    /// </summary>
    public void BytesReadTransport(Core.ByteArray data)
    {
        //运输
        PlayerRouteTransportManager manager = new PlayerRouteTransportManager();
        manager.BytesRead(data);
        marchAllDy.Add(RouteDataBase.RouteTypeEnum.TRANSPORT, manager);
    }
    /// <summary>
    /// 数据的获取
    /// 新增数据的操作
    /// 撤退
    /// </summary>
    public void AddRoute(Core.ByteArray data, RouteDataBase.RouteTypeEnum routeType)
    {
        // Only MARCH, TRANSPORT and SCOUT get a data object, and the concrete type picked decides
        // which ReadByte override parses the payload.
        PlayerRouteDataBase marchData = null;
        switch (routeType)
        {
            case RouteDataBase.RouteTypeEnum.MARCH:
                marchData = new PlayerRouteMarchData();
                break;
            case RouteDataBase.RouteTypeEnum.TRANSPORT:
                marchData = new PlayerRouteTransportData();
                break;
            case RouteDataBase.RouteTypeEnum.SCOUT:
                marchData = new PlayerRouteScoutData();
                break;
        }
        marchData.ReadByte(data);
        // UpdateMarch either replaces the stored route with the same Id and fires RouteUpdate, or
        // adds it and fires RouteNew.
        marchAllDy[routeType].UpdateMarch(marchData);
        UnityEngine.Debug.LogFormat("撤退行军状态id:{0}状态改变{1}", marchData.Id, marchData.Status);
    }

    /// <summary>
    /// 获取行军管理的子数据模块
    /// </summary>
    public PlayerRouteManager GetRouteManagerByType(RouteDataBase.RouteTypeEnum type)
    {
        return marchAllDy[type];
    }
    /// <summary>
    /// 判断资源是否为自己采集的
    /// </summary>
    public bool IsSelfResources(int x, int y)
    {
        //获取当前的进攻具体信息
        PlayerRouteManager manager = marchAllDy[RouteDataBase.RouteTypeEnum.MARCH];
        // Only the first MARCH route targeting (x, y) is checked, and it counts as the player's
        // own only while Stationed.
        PlayerRouteDataBase ret = manager.GetMarchByPosition(x, y);
        //进攻的id
        if ((ret != null) && ret.Status == RouteDataBase.StatusEnum.Stationed)
        {
            return true;
        }
        return false;
    }

    //判断是否有派出的路线
    public bool IsHavRoute()
    {
        //获取具体信息
        foreach (PlayerRouteManager manager in marchAllDy.Values)
        {
            // One non-empty manager of any type is enough; with no managers registered the result
            // is false.
            if (manager.GetCount() > 0) //判断现在有没有派出去的队伍
            {
                return true;
            }
        }
        return false;
    }

    //初始化行军部队数据
    public void InitMarchData()
    {
        //获取具体信息
        foreach (PlayerRouteManager manager in marchAllDy.Values)
        {
            // Each manager calls UpdateRelevant on every route it holds.
            manager.InitMarchData();
        }
    }
}
