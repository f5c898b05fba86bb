using Core;

/// <summary>
/// Starts researching the next level of a technology in a queue slot; the cost is taken and the
/// research queued once the server accepts.<para />
/// request: technology sid(u16), buy missing resources with coin(bool), queue id(i8)<para />
/// response: code, gold(i32), research id(i32), completion time(i32)
/// </summary>
public class RqtUpgradeTechnology : MyNetRequester
{
    public const byte TYPE = 1;

    private Technology _technology;
    private bool _useCoin;
    private sbyte _queueId;

    public RqtUpgradeTechnology(Technology technology, bool useCoin, sbyte queueId) : base(NetChannels.Technology, NetConnectName.Default)
    {
        _technology = technology;
        _useCoin = useCoin;
        _queueId = queueId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_technology.Sid);
        data.WriteBoolean(_useCoin);
        data.WriteInt8(_queueId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            // The condition is read at the current level, before the research raises it.
            _technology.GetCondittion().ExcuCondition();
            TechnologyUpgradingInfo info = new TechnologyUpgradingInfo(_technology.Sid).BytesRead(data);
            info.QueueID = (byte)_queueId;
            Player.Instance.TecMgr.UpgradingMgr.Add(info);
        }
        return null;
    }
}
