/*
 * Sends a Map-channel request, TYPE 2, with no body. A result code of 0 needs no handling, any
 * other code is logged as an error, and the response always yields null.
 */
using Core;
using UnityEngine;

public class NetMapHeartBeat : MyNetRequester
{
    public const byte TYPE = 2;

    public NetMapHeartBeat() :
        base(NetChannels.Maps, NetConnectName.Default)
    {

    }
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {

        }
        else
        {
            Debug.LogErrorFormat("{0} Response Error ,channel = {1},type = {2}, server result code = {3}", this.GetType().Name, _channel, TYPE, _code);
        }
        return null;
    }
}
