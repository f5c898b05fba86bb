/*
 * Requests one page of the history ranking for an activity type. Encode writes the type as UInt16
 * and then the page as Int32. On success, the reply is passed to ReadRank with false as its first
 * argument, and Decode returns null.
 */
using Core;

public class NetGetFixedActivityHistoryRank : MyNetRequester
{
    private const byte Type = 5;
    private ushort _type = 0;
    private int _page = 0;
    public NetGetFixedActivityHistoryRank(ushort type, int page) : base(NetChannels.TimeLimitActivity, NetConnectName.Default)
    {
        _type = type;
        _page = page;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_type);
        data.WriteInt32(_page);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == NetCode.SUCC)
        {
            Player.Instance.FixedActivityMgr.ReadRank(false, _type, data);
        }
        return null;
    }
}
