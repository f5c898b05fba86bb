/*
 * A goods entry that carries a purchase limit and a count of purchases made, read from a byte
 * stream.
 */
using Core;
using System;
public class SubGoldGoods : Goods
{
    private int buyLimit;
    private int buyCount;
    public int BuyLimit
    {
        get { return buyLimit; }
    }

    public int BuyCount
    {
        get { return buyCount; }
    }
    /// <summary>
    /// Reads fields in a fixed order that must match the stream layout. Type and price type are
    /// read as signed bytes and cast through byte before the enum cast.
    /// </summary>
    public SubGoldGoods BytesRead(ByteArray data)
    {
        Sid = data.ReadUInt16();
        GroupType = data.ReadUInt8();
        Type = (GoodsType)(byte)data.ReadInt8();
        Value = data.ReadInt32();
        PropSid = data.ReadUInt16();
        PriceType = (GoodsPriceType)(byte)data.ReadInt8();
        Price = data.ReadInt32();
        Discount = data.ReadInt8();
        buyLimit = data.ReadUInt16();
        buyCount = data.ReadUInt16();

        return this;
    }

    /// <summary>
    /// Adds the argument to the count rather than replacing it.
    /// </summary>
    public void SetBuyCount(int index)
    {
        buyCount += index;
    }
}
