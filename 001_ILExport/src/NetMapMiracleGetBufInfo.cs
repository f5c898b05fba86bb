/*
 * Sends a Miracle-channel request, TYPE 8, carrying the sid byte, and always logs the result code.
 * On code 0 the payload goes to MapMiracleManager.ByteBuffData. NetMapMiracleSetBuf issues this
 * request again after a successful buff change.
 */
using Core;
using UnityEngine;

public class NetMapMiracleGetBufInfo : MyNetRequester
{
    public const byte TYPE = 8;

    private byte sid;

    public NetMapMiracleGetBufInfo(byte sid)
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
        UnityEngine.Debug.LogFormat("请求Buff信息{0}", _code);
        if (_code == 0)
        {
            //请求数据
            MapMiracleManager.Instance.ByteBuffData(data);
        }
        return null;
    }
}
