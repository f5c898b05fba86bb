/*
 * Buys a recharge discount good by sending the good's Sid and a count, which defaults to 1. On
 * success it unpacks the goods, shows a tip and raises the local buy count by the same count; for
 * example, BuyCount 2 plus count 3 gives 5.
 */
using Core;

public class RqtBuyRechargeDiscountGood : MyNetRequester
{
    const byte TYPE = 3;
    RechargeDiscountGoods goods;
    int count;

    public RqtBuyRechargeDiscountGood(RechargeDiscountGoods goods, int count = 1)
        : base(NetChannels.RechargeActivity, NetConnectName.Default)
    {
        this.goods = goods;
        this.count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(goods.Sid);
        data.WriteInt32(count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            goods.UnpackGoods(count);
            TipsCoontrol.Show(Language.Trans("##1201"), ColorCC.YELLOW);
            goods.SetBuyCount(goods.BuyCount + count);
        }
        return null;
    }
}
