using Core;

/// <summary>
/// Cancels a running research; the queue entry goes without levelling the technology and the
/// server gives part of the cost back.<para />
/// request: research id(i32)<para />
/// response: code, wood(i32), iron(i32), silver(i32) held after the refund
/// </summary>
public class RqtCancelTechnology : MyNetRequester
{
    public const byte TYPE = 3;

    private TechnologyUpgradingInfo _info;

    public RqtCancelTechnology(TechnologyUpgradingInfo info) : base(NetChannels.Technology, NetConnectName.Default)
    {
        _info = info;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_info.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetSource(data.ReadInt32(), data.ReadInt32(), data.ReadInt32());
            Player.Instance.TecMgr.UpgradingMgr.Remove(_info.Id, true);
        }
        return null;
    }
}
