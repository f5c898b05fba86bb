/*
 * Sends a Map-channel request, TYPE 6, with a line id written as an Int32. On result code 0 it
 * reads one march record and hands it to the MARCH route manager's UpdateMarch, logging the
 * record's id and status. Any other code is logged as an error with the channel, type and code.
 */
using UnityEngine;
using Core;

public class NetMapGiveUpFight : MyNetRequester
{
    public const byte TYPE = 6;

    private int lineId;

    public NetMapGiveUpFight(int lineId) :
        base(NetChannels.Maps, NetConnectName.Default)
    {
        this.lineId = lineId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(lineId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            PlayerRouteMarchData pr = new PlayerRouteMarchData();
            pr.ReadByte(data);
            //主要是为了跟地图推送那边存储行军线对象，执行一次替换操作
            Debug.LogFormat("撤退行军状态id:{0}状态改变{1}", pr.Id, pr.Status);
            Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).UpdateMarch(pr);
        }
        else
        {
            Debug.LogErrorFormat("{0} Response Error ,channel = {1},type = {2}, server result code = {3}", this.GetType().Name, _channel, TYPE, _code);
        }
        return null;
    }
}
