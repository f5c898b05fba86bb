/*
 * Buys a discount item by its sid; the local goods change only after the server's success code.
 */
using Core;

/// <summary>
/// 购买折扣商品（每件一次）<para />
/// request: goods sid(u16)<para />
/// response: code
/// </summary>
public class RqtBuyDiscountGoods : MyNetRequester
{
    public const byte TYPE = 3;

    private Goods _goods;

    public RqtBuyDiscountGoods(Goods goods) : base(NetChannels.DiscountMarket, NetConnectName.Default)
    {
        _goods = goods;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_goods.Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // Skipped on any nonzero code, leaving the goods as they were.
            _goods.UnpackGoods();
        }
        return null;
    }
}
