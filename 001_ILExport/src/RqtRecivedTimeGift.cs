/*
 * Claims the timed gift. On success the manager first records the claim, then reads the next gift
 * state from the reply, in that order.
 */
using Core;

public class RqtRecivedTimeGift : MyNetRequester
{
    public const byte TYPE = 8;
    

    public RqtRecivedTimeGift() : base(NetChannels.CommonActivity, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.TimeGiftMgr.RecivedAward();
            Player.Instance.TimeGiftMgr.ReadByte(data);
        }
        return null;
    }
}
