/*
 * Sends an empty request on the RechargeActivity channel; Decode reads nothing and always returns
 * null.
 */
using Core;
using UnityEngine;

public class RqtGetBuyRechargeDiscountGoodsInfo : MyNetRequester
{
    const byte TYPE = 2;

    public RqtGetBuyRechargeDiscountGoodsInfo()
        : base(NetChannels.RechargeActivity, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data) { return null; }
}
