/*
 * Holds one discounted shop item decoded from a byte stream, along with its purchase limit and
 * purchase count. Buying it grants the prop and charges the player the discounted price times the
 * quantity.
 */
using UnityEngine;
using Core;

public class RechargeDiscountGoods : Goods
{
    private int cent;     //折扣价格
    private int buyLimit; //购买上限
    private int buyCount; //已购次数
    public int BuyLimit
    {
        get
        {
            return this.buyLimit;
        }
    }
    public int BuyCount
    {
        get
        {
            return this.buyCount;
        }
    }
    public int Cent
    {
        get
        {
            return this.cent;
        }
    }
    /// <summary>
    /// Fields are read in a fixed order that must match the stream layout, and the method returns
    /// this so the call can be chained.
    /// </summary>
    public RechargeDiscountGoods BytesRead(ByteArray data)
    {
        this.Sid = data.ReadUInt16();
        this.GroupType = data.ReadUInt8();
        this.Type = (GoodsType)data.ReadInt8();
        this.Value = data.ReadInt32();
        this.PropSid = data.ReadUInt16();
        this.PriceType = (GoodsPriceType)data.ReadInt8();
        this.Price = data.ReadInt32();
        this.Discount = data.ReadInt8();
        this.buyLimit = data.ReadUInt16();
        this.cent = data.ReadInt32();
        this.buyCount = data.ReadUInt16();
        return this;
    }
    /// <summary>
    /// Price is widened to long before multiplying by 10, so Price 80 with Discount 8 gives 100. A
    /// Discount of zero throws DivideByZeroException.
    /// </summary>
    public int GetDiscountPrice()
    {
        return (int)((long)Price * 10 / Discount);
    }

    public void SetBuyCount(int count)
    {
        this.buyCount = count;
    }

    public override void UnpackGoods(int count = 1)
    {
        Player player = Player.Instance;

        int costValue = GetDiscountPrice() * count;
        player.PropMgr.UpdateProp(PropSid, count);
        player.UpdateSource(-costValue, 0, 0, 0);
    }
    public int GetMaxBuyCount()
    {
       return BuyLimit- BuyCount;
    }
}
