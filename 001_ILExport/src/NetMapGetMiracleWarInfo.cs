/*
 * Sends a Miracle-channel request, TYPE 2, carrying the sid byte. The result code is always
 * logged. On code 0 the whole remaining payload goes to MapMiracleManager.Decode; other codes
 * return null with nothing else done.
 */
using UnityEngine;
using Core;

public class NetMapGetMiracleWarInfo : MyNetRequester
{
    public const byte TYPE = 2;

    private byte sid;

    public NetMapGetMiracleWarInfo(byte sid)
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
        UnityEngine.Debug.LogFormat("get miracle warinfo Result 's {0}", _code);
        if (_code == 0)
        {
            MapMiracleManager.Instance.Decode(data);
        }
        return null;
    }
}
