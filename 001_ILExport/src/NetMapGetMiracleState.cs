/*
 * Sends a Miracle-channel request, TYPE 1, with no body. On success the payload goes to
 * MapMiracleManager.ByteData; on failure ShowErrorCode is called. PushMapServer issues this
 * request when a MiracleOpen push arrives.
 */
using Core;

public class NetMapGetMiracleState : MyNetRequester
{
    public const byte TYPE = 1;

    public NetMapGetMiracleState()
        : base(NetChannels.Miracle, NetConnectName.Default)
    {

    }
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            MapMiracleManager.Instance.ByteData(data);
        }
        else
        {
            ShowErrorCode();
        }
        return null;
    }
}
