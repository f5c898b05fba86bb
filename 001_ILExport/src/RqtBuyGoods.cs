using Core;

/// <summary>
/// Buys goods of the market; the price is paid and the goods granted once the server accepts.<para />
/// request: goods sid(u16), count(i32)<para />
/// response: code
/// </summary>
public class RqtBuyGoods : MyNetRequester
{
    public const byte TYPE = 2;

    private Goods _goods;
    private int _count;

    public RqtBuyGoods(Goods goods, int count) : base(NetChannels.Market, NetConnectName.Default)
    {
        _goods = goods;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_goods.Sid);
        data.WriteInt32(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            _goods.UnpackGoods(_count);
        }
        return null;
    }
}
