using Core;

/// <summary>
/// Speeds up a running research with one speed-up prop, bought with coin when useCoin is set.<para />
/// request: research id(i32), prop sid(u16), use coin(bool)<para />
/// response: code, gold(i32) only when useCoin, completion time(i32), finished(bool)
/// </summary>
public class RqtAccelerateTechnologyByProp : MyNetRequester
{
    public const byte TYPE = 5;

    private TechnologyUpgradingInfo _info;
    private Prop _prop;
    private bool _useCoin;

    public RqtAccelerateTechnologyByProp(TechnologyUpgradingInfo info, Prop prop, bool useCoin) : base(NetChannels.Technology, NetConnectName.Default)
    {
        _info = info;
        _prop = prop;
        _useCoin = useCoin;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_info.Id);
        data.WriteUInt16(_prop.Sid);
        data.WriteBoolean(_useCoin);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            if (_useCoin)
            {
                Player.Instance.SetGold(data.ReadInt32());
            }
            else
            {
                Player.Instance.PropMgr.UpdateProp(_prop.Sid, -1);
            }
            Player.Instance.TecMgr.UpgradingMgr.AccelerateTec(data, _info.TechnologySid);
        }
        return null;
    }
}
