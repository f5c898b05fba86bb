using Core;

/// <summary>
/// 用金币刷新折扣市场（价格随刷新次数，见 Market.GetRefreshCoin）<para />
/// response: code, goods (as Market.BytesReadDiscountGoods reads them)
/// </summary>
public class RqtRefreshDiscountMarket : MyNetRequester
{
    public const byte TYPE = 2;

    public RqtRefreshDiscountMarket() : base(NetChannels.DiscountMarket, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // Paid at the price of the refresh count before the reply, which then sets the new
            // count.
            Player.Instance.UpdateSource(-Player.Instance.Market.GetRefreshCoin(), 0, 0, 0);
            Player.Instance.Market.BytesReadDiscountGoods(data);
        }
        return null;
    }
}
