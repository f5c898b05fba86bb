/*
 * Manages scout routes. Every change, including the initial load, dispatches ScoutMcrch_Update,
 * and finishing a route also shows a tip. The route cap comes from a config table indexed by the
 * level of the building with sid 7.
 */
using Core;

/// <summary>
/// 侦察行军管理器
/// </summary>
public class PlayerRouteScoutManager : PlayerRouteManager
{
    int[] route_locks;

    /// <summary>
    /// 数据的获取接口
    /// 从上到下拿数据
    /// 初始化服务器推送来的数据
    /// </summary>
    public void BytesRead(ByteArray data)
    {
        byte length = data.ReadUInt8();
        for (byte j = 0; j < length; j++)
        {
            PlayerRouteScoutData ret = new PlayerRouteScoutData();
            ret.ReadByte(data);
            routeDy.Add(ret.Id, ret);
        }
        // Dispatched once after the loop, even when the count is zero.
        CMDCenter.DispatchCmd("ScoutMcrch_Update");
    }

    /// <summary>
    /// 更新移除完成了的数据
    /// 路线完成
    /// </summary>
    public override void RouteComplete(PlayerRouteDataBase routeData)
    {
        string str1;
        string str2;
        // The title key is the same either way; only the message differs, by whether the route was
        // returning.
        if (routeData.Status == RouteDataBase.StatusEnum.Returns)
        {
            str1 = "##3200";
            str2 = "##3199";
        }
        else
        {
            str1 = "##3200";
            str2 = "##3198";
        }
         
        MarchReachTip.Show(Language.Trans(str1), Language.Trans(str2));  
        CMDCenter.DispatchCmd("ScoutMcrch_Update");
    }

    /// <summary>
    /// 有新的路线
    /// </summary>
    public override void RouteNew(PlayerRouteDataBase routeData)
    {
        CMDCenter.DispatchCmd("ScoutMcrch_Update");
    }

    /// <summary>
    /// 更新现有的路线 
    /// </summary>
    public override void RouteUpdate(PlayerRouteDataBase routeData)
    {
        CMDCenter.DispatchCmd("ScoutMcrch_Update");
    }

    /// <summary>
    /// 更新路线速度
    /// </summary>
    public override void RouteSpeedUpdate(PlayerRouteDataBase routeData)
    {
        CMDCenter.DispatchCmd("ScoutMcrch_Update");
    }
 
    /// <summary>
    /// 行军数据数量上限的判断
    /// </summary>
    public override int GetMaxCount()
    {
        //上限数量是根据建筑等级来获取
        int level = Player.Instance.City.GetBuildingBySid(7).Level;
        // Levels past the end of the table reuse its last entry: with 5 entries, level 7 gives
        // route_locks[4] and level 2 gives route_locks[2].
        if (level >= route_locks.Length)
        {
            return route_locks[route_locks.Length-1];
        }
        else
        {
            return route_locks[level];
        }
    }

    /// <summary>
    /// The table is loaded once per manager, and GetMaxCount indexes it by building level.
    /// </summary>
    public PlayerRouteScoutManager()
    {
        //解锁的数据
        route_locks = CommonConfig.GetConfig(CommonCfgType.SCOUT_ROUTE).Datas;
    }
}
