/*
 * Base class that keeps the routes of one type in routeDy, keyed by route Id, and turns data
 * changes into four callbacks that subclasses implement. UpdateMarch adds or replaces a route,
 * RemoveMarch deletes one, UpdateMarchSpeed changes speed, and UpdateBytesRead parses a server
 * update. Each then calls RouteNew, RouteUpdate, RouteComplete or RouteSpeedUpdate. Lookups by
 * position, id or target scan all values. GetMaxCount comes from the subclass and drives
 * GetIdleCount.
 */
using Core;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 行军管理器基类
/// 路线管理器
/// </summary>
public abstract class PlayerRouteManager
{
    /// <summary>
    /// Both insert paths, subclass BytesRead and UpdateMarch, use the route's own Id as the key.
    /// </summary>
    protected Dictionary<int, PlayerRouteDataBase> routeDy = new Dictionary<int, PlayerRouteDataBase>();
    /// <summary>
    /// 更新移除完成了的数据
    /// </summary>
    public abstract void RouteComplete(PlayerRouteDataBase routeData);
    /// <summary>
    /// 更新现有的路线 
    /// </summary>
    public abstract void RouteUpdate(PlayerRouteDataBase routeData);
    /// <summary>
    /// 路线速度
    /// </summary>
    public abstract void RouteSpeedUpdate(PlayerRouteDataBase routeData);
    /// <summary>
    /// 有新的路线
    /// </summary>
    public abstract void RouteNew(PlayerRouteDataBase routeData);
    /// <summary>
    /// 行军上限最大数量
    /// </summary>
    public abstract int GetMaxCount();
    /// <summary>
    /// 获取所有的流浪路线
    /// </summary>
    public List<PlayerRouteDataBase> GetAllMarch()
    {
        // Returns a new list, so callers can change it without touching routeDy.
        return routeDy.Values.ToList();
    }

    /// <summary>
    /// 初始化行军数据
    /// </summary>
    public void InitMarchData()
    {
        //遍历所有的行军数据
        foreach (PlayerRouteDataBase item in routeDy.Values)
        {
            //更新路线相关信息
            item.UpdateRelevant();
        }

    }

    /// <summary>
    /// 获取当前数据个数
    /// </summary>
    public int GetCount()
    {
        return routeDy.Count;
    }

    /// <summary>
    /// 获取剩余空闲数量
    /// </summary>
    public int GetIdleCount()
    {
        // Not clamped: with a max of 3 and 4 routes the result is -1, and with a max of 3 and 1
        // route it is 2.
        return GetMaxCount() - GetCount();
    }

    /// <summary>
    /// 找寻目标为坐标的行军数据
    /// </summary>
    public PlayerRouteDataBase GetMarchByPosition(int x, int y)
    {
        //遍历所有的行军数据
        foreach (PlayerRouteDataBase item in routeDy.Values)
        {
            //找寻坐标相同的行军数据
            if (item.TargetX == x && item.TargetY == y)
            {
                // Dictionary order decides which route wins when several share a target tile.
                return item;
            }
        }
        //找不到返回结果为null
        return null;
    }

    /// <summary>
    /// Collects every route whose TargetId and RouteType both match, and returns an empty list, not
    /// null, when none do.
    /// </summary>
    public List<PlayerRouteDataBase> GetMarchByIdAndType(int id, RouteDataBase.RouteTypeEnum routeType)
    {
        List<PlayerRouteDataBase> retList = new List<PlayerRouteDataBase>();

        foreach (PlayerRouteDataBase item in routeDy.Values)
        {
            if (item.TargetId == id && item.RouteType == routeType)
            {
                retList.Add(item);
            }
        }
        
        return retList;
    }

    /// <summary>
    /// 获取行军管理数据中id相同的数据
    /// </summary>
    public PlayerRouteDataBase GetMarchDataById(int id)
    {
        //遍历所有流浪路线数据
        foreach (PlayerRouteDataBase item in routeDy.Values)
        {
            if (item.Id == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 移除流浪路线
    /// </summary>
    public void RemoveMarch(int id)
    {
        if (routeDy.ContainsKey(id))
        {
            PlayerRouteDataBase route = routeDy[id];
            //移除字典里面的key
            routeDy.Remove(id);
            // The route is removed before RouteComplete, so counts and lists read inside the
            // callback already leave it out.
            RouteComplete(route);
        }
    }
    /// <summary>
    /// 添加一个新的路线
    /// 用组转或者目标地图事件
    /// </summary>
    public void UpdateMarch(PlayerRouteDataBase data)
    {
        // The incoming object replaces the stored one; its fields are not copied into it.
        if (routeDy.ContainsKey(data.Id))
        {
            routeDy[data.Id] = data;
            RouteUpdate(data);
        }
        else
        {
            routeDy.Add(data.Id, data);
            RouteNew(data);
        }
    }

    /// <summary>
    /// 更新路线速度
    /// </summary>
    public void UpdateMarchSpeed(int id, ushort speed, int endTime)
    {
        // An unknown id is ignored and raises no callback.
        if (routeDy.ContainsKey(id))
        {
            PlayerRouteDataBase route = routeDy[id];
            route.UpdateSpeed(speed, endTime);
            RouteSpeedUpdate(route);
        }
    }

    /// <summary>
    /// 路线数据更新
    /// </summary>
    public virtual void UpdateBytesRead(ByteArray data)
    {
        //刷新路线的标签
        int id = data.ReadInt32();

        if (routeDy.ContainsKey(id))
        {
            PlayerRouteDataBase routeData = routeDy[id];
            bool isHave = data.ReadBoolean();//判断是否存在该路线的信息
            // A false flag means an update payload for this route follows. A true flag means the
            // route is gone, so it is removed and RouteComplete fires. An unknown id raises no
            // callback.
            if (!isHave)
            {
                routeData.UpdateReadByte(data);
                RouteUpdate(routeData);
            }
            else
            {
                RemoveMarch(id);
            }
        }
    }
}
