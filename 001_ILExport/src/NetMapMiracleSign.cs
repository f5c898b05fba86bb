/*
 * Sends a Miracle-channel sign-up request, TYPE 3, that writes only the sid byte. The class has no
 * Decode override of its own.
 */
using Core;


/// <summary>
/// 报名
/// </summary>
public class NetMapMiracleSign : MyNetRequester
{
    public const byte TYPE = 3;

    private byte sid;

    public NetMapMiracleSign(byte sid)
    :base(NetChannels.Miracle, NetConnectName.Default)
    {
        this.sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(sid);
    }
}
