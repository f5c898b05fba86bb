using Core;

/// <summary>
/// Buys props with coin and uses them at once; the bag is left as it was.<para />
/// request: prop sid(u16), count(i32)<para />
/// response: code, gold(i32), then what RqtUseProp reads after its code
/// </summary>
public class RqtUsePropByCoin : MyNetRequester
{
    public const byte TYPE = 5;

    private Prop _prop;
    private int _count;

    public RqtUsePropByCoin(Prop prop, int count) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        _prop = prop;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_prop.Sid);
        data.WriteInt32(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            _prop.DoUsing(_count);
            RqtUseProp.ReadServerEffect(_prop, data);
        }
        return null;
    }
}
