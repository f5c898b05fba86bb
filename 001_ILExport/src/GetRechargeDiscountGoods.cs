/*
 * Requests a recharge-discount activity by sid on the RechargeActivity channel. On a zero result
 * byte, the rest of the response is passed to AddActivity under that sid.
 */
using Core;
using UnityEngine;

public class GetRechargeDiscountGoods : MyNetRequester
{
    const byte TYPE = 1;
    ushort sid = 0;
    public GetRechargeDiscountGoods(ushort sid)
        : base(NetChannels.RechargeActivity, NetConnectName.Default)
    {
        this.sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(sid);
    }
    /// <summary>
    /// Reads its own leading status byte instead of calling base.Decode and checking _code.
    /// </summary>
    protected override Core.INetResponse Decode(Core.ByteArray data)
    {
        byte result = data.ReadUInt8();
        if (result == 0)//success
        {
            Player.Instance.CommonActivityMgr.AddActivity(sid, data);
        }
        return null;
    }
}
