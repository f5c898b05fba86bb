/*
 * Pays legion wages from a total split by three per-rank ratios, then syncs the legion's gold and
 * the new payment state from the reply.
 */
using Core;

/// <summary>
/// 发放军团工资<para />
/// request:工资总额(int),元帅比例(byte),官员比例(byte),成员比例(byte)<para />
/// response:军团金币(int)+工资发放状态(同LegionSelf.DecodeWagesPayState)
/// </summary>
public class RqtLegionPayWages : MyNetRequester
{
    public const byte TYPE = 27;
    protected int _total;
    protected byte _marshalRatio;
    protected byte _postedRatio;
    protected byte _memberRatio;

    public RqtLegionPayWages(int total, byte marshalRatio, byte postedRatio, byte memberRatio)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _total = total;
        _marshalRatio = marshalRatio;
        _postedRatio = postedRatio;
        _memberRatio = memberRatio;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_total);
        // Each ratio takes one byte after the four-byte total, so this payload is 4+1+1+1 = 7
        // bytes.
        data.WriteInt8(_marshalRatio);
        data.WriteInt8(_postedRatio);
        data.WriteInt8(_memberRatio);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            // Legion gold is read before the payment state because both come from the same stream
            // in that order.
            self.SetGold(data.ReadInt32());
            self.DecodeWagesPayState(data);
        }
        return null;
    }
}
