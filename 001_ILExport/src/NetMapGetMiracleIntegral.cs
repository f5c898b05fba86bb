/*
 * Sends a Miracle-channel request, TYPE 5, carrying the sid byte. Every response logs its result
 * code. On code 0 the single Int32 read from the response is broadcast as Map_MiracleIntegral
 * through CMDCenter to any listener.
 */
using Core;
using UnityEngine;

public class NetMapGetMiracleIntegral : MyNetRequester
{
    public const byte TYPE = 5;

    private byte sid;

    public NetMapGetMiracleIntegral(byte sid)
        : base(NetChannels.Miracle, NetConnectName.Default)
    {
        this.sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        UnityEngine.Debug.LogFormat("get miracle integral Result's{0}", _code);
        if (_code == 0)
        {
            CMDCenter.DispatchCmd(CMDDef.Map_MiracleIntegral, data.ReadInt32());
        }
        return null;
    }
}
