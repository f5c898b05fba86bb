/*
 * Goods variant that also tracks whether its discounted offer has been bought, read as one extra
 * byte and set after a purchase.
 */
using System.Diagnostics;
public class DiscountGoods : Goods
{
    /// <summary>
    /// 是否已经打折购买
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _sellOut;
    public bool SellOut
    {
        get
        {
            return _sellOut;
        }
        private set
        {
            _sellOut = value;
        }
    }

    public override void UnpackGoods(int count = 1)
    {
        base.UnpackGoods(count);
        SellOut = true;
    }

    public override Goods BytesRead(Core.ByteArray data)
    {
        base.BytesRead(data);
        // Read after all base fields; only 1 marks it sold out.
        SellOut = data.ReadInt8() == 1;
        return this;
    }
}
