using Core;

/// <summary>
/// 折扣市场的商品<para />
/// response: code, goods (as Market.BytesReadDiscountGoods reads them)
/// </summary>
public class RqtDiscountMarket : MyNetRequester
{
    public const byte TYPE = 1;

    public RqtDiscountMarket() : base(NetChannels.DiscountMarket, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.Market.BytesReadDiscountGoods(data);
        }
        return null;
    }
}
