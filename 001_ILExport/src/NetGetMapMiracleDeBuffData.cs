/*
 * Sends a Miracle-channel request, TYPE 11, carrying only the sid byte. On result code 0 the rest
 * of the response goes to MapMiracleManager.ByteAttackListData. Any other code returns null
 * without logging.
 */
using Core;
using UnityEngine;

public class NetGetMapMiracleDeBuffData : MyNetRequester
{
    public const byte TYPE = 11;

    private byte sid;

    public NetGetMapMiracleDeBuffData(byte sid)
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
        if (_code == 0)
        {
            MapMiracleManager.Instance.ByteAttackListData(data);

        }
        return null;
    }
}
