/*
 * Sends a Miracle-channel request, TYPE 7, carrying the sid byte, and logs the result code. On
 * code 0 the occupation record is parsed by a newly created MapMiracleManager rather than the
 * shared Instance. The parsed record is then dispatched as Map_MiracleOccupy.
 */
using Core;
using UnityEngine;

public class NetMapMiracleRecord : MyNetRequester
{
    public const byte TYPE = 7;

    private byte sid;

    public NetMapMiracleRecord(byte sid)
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
        UnityEngine.Debug.LogFormat("get record {0}",_code);
        if (_code == 0)
        {
            //占领记录
            CMDCenter.DispatchCmd(CMDDef.Map_MiracleOccupy, 
                new MapMiracleManager().BytesRead(data));
        }
        return null;
    }
}
