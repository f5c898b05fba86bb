/*
 * Manages attack routes. It loads the initial list, parses updates that also carry troop and
 * hero-experience data, and turns each route change into tips plus the Map_Net_UpdateMarch and
 * March_Net_Update commands. Its cap comes from VIP state.
 */
using Core;
using UnityEngine;

/// <summary>
/// 进攻行军管理器
/// </summary>
public class PlayerRouteMarchManager : PlayerRouteManager
{
    /// <summary>
    /// 行军上限变化值
    /// </summary>
    int[] unlocks;

    /// <summary>
    /// 数据的获取
    /// 初始数据处理
    /// </summary>
    public void BytesRead(ByteArray data)
    {
        byte length= data.ReadUInt8();
        // The count is one unsigned byte, so at most 255 routes load. Routes are added directly
        // and raise no RouteNew.
        for (byte j = 0; j < length; j++)
        {
            PlayerRouteMarchData ret = new PlayerRouteMarchData();
            ret.ReadByte(data);
            routeDy.Add(ret.Id, ret);
        }
    }


    /// <summary>
    /// 数据的获取
    /// 刷新路线的数据
    /// </summary>
    public override void UpdateBytesRead(ByteArray data)
    {
        //刷新路线的标签
        int id = data.ReadInt32();

        if (routeDy.ContainsKey(id))
        {
            PlayerRouteDataBase routeData = routeDy[id];
            bool isHave = data.ReadBoolean();//判断是否存在该路线的信息
            if (!isHave)
            {
                // Reads must follow the stream order: route fields, then troop data, then hero
                // experience, all from the same buffer.
                routeData.UpdateReadByte(data);
                //军队的数据刷新
                Player.Instance.BattalionMgr.UpdateTroopBytesRead(data);
                //英雄的经验值刷新
                Player.Instance.HeroMgr.UpdateHeroExpBytesRead(data);
                RouteUpdate(routeData);
            }
            else
            {
                RemoveMarch(id);
            }
        }
    }
    /// <summary>
    /// 更新移除完成了的数据
    /// 路线完成
    /// </summary>
    public override void RouteComplete(PlayerRouteDataBase routeData)
    {
        // Every finished attack route shows the same tip pair before the map refresh is
        // dispatched.
        MarchReachTip.Show(Language.Trans("##3177"), Language.Trans("##3178"));
        CMDCenter.DispatchCmd("Map_Net_UpdateMarch");
    }
    /// <summary>
    /// 有新的路线
    /// </summary>
    public override void RouteNew(PlayerRouteDataBase routeData)
    {
        CMDCenter.DispatchCmd("Map_Net_UpdateMarch");
    }
    /// <summary>
    /// 更新现有的路线 
    /// </summary>
    public override void RouteUpdate(PlayerRouteDataBase routeData)
    {
        // NPC and Player targets always show one tip pair. Other targets show a different pair, or
        // none if the route is returning.
        if (routeData.TargetType==RouteDataBase.TargetTypeEnum.NPC||routeData.TargetType==RouteDataBase.TargetTypeEnum.Player)
        {
            MarchReachTip.Show(Language.Trans("##3175"), Language.Trans("##3176"));
        }
        else
        { 
            if (routeData.Status != RouteDataBase.StatusEnum.Returns)
            {
                MarchReachTip.Show(Language.Trans("##3173"), Language.Trans("##3174"));
            }
        }
        // Both commands fire on every update, whether or not a tip was shown.
        CMDCenter.DispatchCmd("Map_Net_UpdateMarch");

        //行军信息的刷新
        CMDCenter.DispatchCmd("March_Net_Update");
    }
    /// <summary>
    /// 更新路线速度
    /// </summary>
    public override void RouteSpeedUpdate(PlayerRouteDataBase routeData)
    {
        CMDCenter.DispatchCmd("Map_Net_UpdateMarch");

        //行军信息的刷新
        CMDCenter.DispatchCmd("March_Net_Update");
    }
    /// <summary>
    /// 获取进攻行军数据上限
    /// </summary>
    /// <returns></returns>
    public override int GetMaxCount()
    {
         // The cap depends only on VIP state, not on any building level.
         return Player.Instance.VIPMgr.GetMarchCountByVip();
        
    }

    public PlayerRouteMarchManager()
    {
        unlocks= CommonConfig.GetConfig(CommonCfgType.MARCH_UNLOCK).Datas;
    }
}
