/*
 * Buys the month card with the given sid. On a zero _code, the MonthCard activity, looked up under
 * key 0 rather than under sid, receives the sid and the remaining bytes.
 */
using Core;
using UnityEngine;

public class RqtBuyMonthCard : MyNetRequester
{
    public const byte TYPE = 6;
    ushort sid = 0;
    public RqtBuyMonthCard(ushort sid)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.CommonActivityMgr.GetActivity<MonthCard>(0).BuyCard(sid, data);
        }
        return null;
    }
}
