/*
 * Sends a Map-channel request, TYPE 7, to speed up one route, writing the route id, prop sid, gold
 * flag and route type. On success it reads a gold total, a new speed and the next gold cost. The
 * gold goes to the player, and the speed and cost go to the route manager for the same route type
 * and id. When gold was not used, one of the sent prop is consumed. Failures are logged.
 */
using UnityEngine;
using Core;

public class NetMapSpeedUp : MyNetRequester
{
    public const byte TYPE = 7;
    /// <summary>
    /// 路线id
    /// </summary>
    private int routeId;
    /// <summary>
    /// 道具sid
    /// </summary>
    private ushort propSid;
    /// <summary>
    /// 是否元宝使用
    /// </summary>
    private bool isUseGold;
    private RouteDataBase.RouteTypeEnum routeType;//行军类型
    public NetMapSpeedUp(RouteDataBase.RouteTypeEnum routeType, int routeId, ushort propSid, bool isUseGold) :
        base(NetChannels.Maps, NetConnectName.Default)
    {
        this.routeId = routeId;
        this.propSid = propSid;
        this.isUseGold = isUseGold;
        this.routeType = routeType;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(routeId);
        data.WriteUInt16(propSid);
        data.WriteBoolean(isUseGold);
        // The route type is narrowed to a signed byte, as in NetForceGiveUp.
        data.WriteInt8((sbyte)routeType);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The read order must match the response: Int32 gold, UInt16 speed, then Int32 next
            // cost.
            int gold = data.ReadInt32();
            ushort speed = data.ReadUInt16();
            int nextNeedGold = data.ReadInt32();
            Player.Instance.SetGold(gold);
            Player.Instance.RouteGroup.GetRouteManagerByType(routeType).UpdateMarchSpeed(routeId, speed, nextNeedGold);
            if (!isUseGold)
            {
                // The prop consumed is the one whose sid was sent, not a fixed id.
                Player.Instance.PropMgr.UsedProp(propSid, (ushort)1);
            }
        }
        else
        {
            Debug.LogErrorFormat("{0} Response Error ,channel = {1},type = {2}, server result code = {3}", this.GetType().Name, _channel, TYPE, _code);
        }
        return null;
    }
}
