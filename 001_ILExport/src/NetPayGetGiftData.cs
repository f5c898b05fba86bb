using Core;

/// <summary>
/// Asks for the gift packs on offer.<para />
/// response: code, gift list (as PayGiftManager.ReadByte reads it)
/// </summary>
public class NetPayGetGiftData : MyNetRequester
{
    public const byte TYPE = 1;

    public NetPayGetGiftData() : base(NetChannels.PayGift, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.PayGiftManager.ReadByte(data);
        }
        return null;
    }
}
