/*
 * Buys or renews a legion buff given by its sid; on code 0 the player's own legion record applies
 * the purchase through CostGoldBuyBuff with that same sid.
 */
using Core;

/// <summary>
/// 购买或续费军团增益（花费军团金币）<para />
/// request:增益sid(ushort)<para />
/// response:空
/// </summary>
public class RqtBuyOrRenewBuff : MyNetRequester
{
    public const byte TYPE = 32;
    protected ushort _sid;

    public RqtBuyOrRenewBuff(ushort sid)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.CostGoldBuyBuff(_sid);
        }
        return null;
    }
}
