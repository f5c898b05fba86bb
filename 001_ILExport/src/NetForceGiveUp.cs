/*
 * Sends a Map-channel request, TYPE 16, with a route id, a gold flag and the route type. On result
 * code 0 it reads the player's new gold total, then a route record that is added to the route
 * group under the same route type. When gold was not used, it also consumes one of prop 5702. Any
 * other code is logged with the channel, type and code.
 */
using UnityEngine;
using Core;

public class NetForceGiveUp : MyNetRequester
{
    public const byte TYPE = 16;

    private int routeId;
    private bool useGold;
    private RouteDataBase.RouteTypeEnum routeType;

    public NetForceGiveUp(RouteDataBase.RouteTypeEnum routeType, int routeId, bool useGold)
        : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.routeId = routeId;
        this.useGold = useGold;
        this.routeType = routeType;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(routeId);
        data.WriteBoolean(useGold);
        // The route type is narrowed to a signed byte, so enum values must stay within -128 to
        // 127.
        data.WriteInt8((sbyte)routeType);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The read order must match the response layout: the gold Int32 comes first, then the
            // route data.
            Player.Instance.SetGold(data.ReadInt32());
            Player.Instance.RouteGroup.AddRoute(data, routeType);

            if (!useGold)
            {
                Player.Instance.PropMgr.UsedProp(5702, 1);
            }
        }
        else
        {
            Debug.LogErrorFormat("{0} Response Error ,channel = {1},type = {2}, server result code = {3}", this.GetType().Name, _channel, TYPE, _code);
        }
        return null;
    }
}
