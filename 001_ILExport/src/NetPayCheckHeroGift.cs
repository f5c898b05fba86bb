using Core;

/// <summary>
/// Asks for the gift packs on offer for a hero and opens the gift window on that hero's pack.<para />
/// request: hero sid(ushort)<para />
/// response: code, gift list (as PayGiftManager.ReadByte reads it)
/// </summary>
public class NetPayCheckHeroGift : MyNetRequester
{
    public const byte TYPE = 2;

    private ushort heroSid;

    public NetPayCheckHeroGift(ushort heroSid) : base(NetChannels.PayGift, NetConnectName.Default)
    {
        this.heroSid = heroSid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(heroSid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.PayGiftManager.ReadByte(data);
            // With no pack for the hero the index is -1 and the window opens on its first page.
            int giftIndex = Player.Instance.PayGiftManager.GetGiftIndex(PayGift.PayGiftType.Hero, heroSid);
            UIManager.Instance.ShowWindow(WINDOW_DEF.PayGiftWindow, giftIndex);
        }
        return null;
    }
}
