using Core;

/// <summary>
/// Asks which gold packs currently give their bonus.<para />
/// response: code, count(u16), count * (pay id(u16), bonus open(bool))
/// </summary>
public class NetPayGetInfo : MyNetRequester
{
    public const byte TYPE = 1;

    private ChargeGoldControl control;

    public NetPayGetInfo(ChargeGoldControl control) : base(NetChannels.GooglePay, NetConnectName.Default)
    {
        this.control = control;
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            control.ReadByte(data);
            CMDCenter.DispatchCmd("Pay_GoldUpdate");
        }
        return null;
    }
}
