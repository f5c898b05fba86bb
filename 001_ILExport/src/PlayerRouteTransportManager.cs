/*
 * Manages transport routes and today's transport counter kept in DailyState. Loading, adding,
 * updating or finishing a route dispatches Staff_Update_Transport, and each new route also raises
 * today's count. Two config tables indexed by the level of the building with sid 9 give the
 * concurrent route cap and the daily limit; CheckTransport tests the daily limit along with the
 * chosen member.
 */
using Core;
using UnityEngine;


/// <summary>
/// 运输行军管理器
/// </summary>
public class PlayerRouteTransportManager : PlayerRouteManager
{
    int[] route_locks;//解锁路线
    int[] route_counts;//每日可运送次数

    /// <summary>
    /// 数据的获取
    /// </summary>
    public void BytesRead(ByteArray data)
    {
        byte length = data.ReadUInt8();
        // The dispatch sits inside the loop: three loaded routes fire it three times, and none
        // fire it zero times.
        for (byte j = 0; j < length; j++)
        {
            PlayerRouteTransportData ret = new PlayerRouteTransportData();
            ret.ReadByte(data);
            routeDy.Add(ret.Id, ret);
            //通知员工数据刷新
            CMDCenter.DispatchCmd("Staff_Update_Transport");
        }
    }
    /// <summary>
    /// 更新移除完成了的数据
    /// 路线完成
    /// </summary>
    public override void RouteComplete(PlayerRouteDataBase routeData)
    {
        string str1;
        string str2;
        // The title key is the same in both branches; the message key depends on whether the route
        // was returning.
        if (routeData.Status == RouteDataBase.StatusEnum.Returns)
        {
            str1 = "##3197";
            str2 = "##3196";
        }
        else
        {
            str1 = "##3197";
            str2 = "##3195";
        }

        MarchReachTip.Show(Language.Trans(str1), Language.Trans(str2));
        //派发删除事件
        CMDCenter.DispatchCmd("Staff_Update_Transport");
        Debug.LogFormat("派发完成通知：Staff_Update_Transport");
    }
    /// <summary>
    /// 有新的路线
    /// </summary>
    public override void RouteNew(PlayerRouteDataBase routeData)
    {
        //次数
        byte dayCount = (byte)(TransportCountOfToday + 1);
        // RouteNew runs through UpdateMarch for an unseen Id and adds one, so 2 becomes 3. The
        // byte cast makes 255 wrap to 0. Routes loaded by BytesRead never reach here.
        SetTransportCountOfToday(dayCount);
        CMDCenter.DispatchCmd("Staff_Update_Transport");
    }
    /// <summary>
    /// 更新现有的路线 
    /// </summary>
    public override void RouteUpdate(PlayerRouteDataBase routeData)
    {
        CMDCenter.DispatchCmd("Staff_Update_Transport");
    }
    /// <summary>
    ///  路线速度
    /// </summary>
    public override void RouteSpeedUpdate(PlayerRouteDataBase routeData)
    {
        CMDCenter.DispatchCmd("Staff_Update_Transport");
    }
    /// <summary>
    /// 每日可运送次数
    /// </summary>
    public byte TransportCountOfToday
    {
        get
        {
            // The stored daily state is cut to a byte on read.
            return (byte)Player.Instance.DailyState.GetState(DailyStateType.TransportalCount);
        }
        protected set
        {
            Player.Instance.DailyState.SetState(DailyStateType.TransportalCount, value);
        }
    }
    public byte SetTransportCountOfToday(byte value)
    {
        // Returns the value read back from DailyState after storing it.
        TransportCountOfToday = value;
        return TransportCountOfToday;
    }
    /// <summary>
    /// 获取运输行军数据最大数量
    /// </summary>
    public override int GetMaxCount()
    {
        //运输行军数量上限是跟仓库等级相关
        int level = Player.Instance.City.GetBuildingBySid(9).Level; 
        // Same clamping as the scout cap: a level beyond the table uses its last entry.
        if (level >= route_locks.Length)
        {
            return route_locks[route_locks.Length - 1];
        }
        else
        {
            return route_locks[level];
        }
    }
    /// <summary>
    /// 每日运输行军次数上限
    /// </summary>
    /// <returns></returns>
    public int GetMaxTodayCount()
    {
        //每日运输次数上限是跟仓库等级相关
        int level = Player.Instance.City.GetBuildingBySid(9).Level;
        // Unlike GetMaxCount this index is not clamped, so route_counts needs an entry for every
        // reachable level.
        return route_counts[level];
    }
    /// <summary>
    /// 检测自己是否有运输名额
    /// </summary>
    /// <returns></returns>
    public bool CheckTransport(LegionMember aidMember)
    {
        // Checks run in order and stop at the first failure: sending to oneself is refused before
        // the daily limit is tested, and each failure shows its own tip.
        if (aidMember.PlayerID == Player.Instance.UserID)
        {
            TipsCoontrol.Show(Language.Trans("##14095"), 24);
            return false;
        }
        if (TransportCountOfToday >= GetMaxTodayCount())
        {
            TipsCoontrol.Show(Language.Trans("##14093"), 24);
            return false;
        }
        return true;

    }
    public PlayerRouteTransportManager()
    {
        //解锁路线数量
        route_locks = CommonConfig.GetConfig(CommonCfgType.TRANSPORT_ROUTE).Datas;
        //每日可运输次数
        route_counts = CommonConfig.GetConfig(CommonCfgType.TRANSPORT_COUNT).Datas;
    }
}
