using Core;

/// <summary>
/// Hands a purchase the store has confirmed to the server, which verifies it and delivers.<para />
/// request: pay id(u16), purchase data(utf8), signature(utf8)<para />
/// response: code, gold(i32), gold-pack bonus still open(bool)
/// </summary>
public class NetPayGooglePay : MyNetRequester
{
    public const byte TYPE = 2;

    private ushort payId;
    private string original;
    private string signature;

    public NetPayGooglePay(ushort payId, string original, string signature) : base(NetChannels.GooglePay, NetConnectName.Default)
    {
        this.payId = payId;
        this.original = original;
        this.signature = signature;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(payId);
        data.WriteUTF8(original);
        data.WriteUTF8(signature);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        // Answered either way, so the purchase is not sent again at the next login.
        Player.Instance.PayGroup.RemoveResidual(original);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            bool isOpen = data.ReadBoolean();
            TrackEventManager.Instance.PayTrackEvent(payId);
            CMDCenter.DispatchCmd("Pay_Complete", payId, isOpen);
        }
        return null;
    }
}
