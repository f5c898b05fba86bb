using Core;

/// <summary>
/// Speeds up a running research with coin.<para />
/// request: research id(i32)<para />
/// response: code, gold(i32), completion time(i32), finished(bool)
/// </summary>
public class RqtAccelerateTechnologyByCoin : MyNetRequester
{
    public const byte TYPE = 4;

    private TechnologyUpgradingInfo _info;

    public RqtAccelerateTechnologyByCoin(TechnologyUpgradingInfo info) : base(NetChannels.Technology, NetConnectName.Default)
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
            Player.Instance.SetGold(data.ReadInt32());
            Player.Instance.TecMgr.UpgradingMgr.AccelerateTec(data, _info.TechnologySid);
        }
        return null;
    }
}
