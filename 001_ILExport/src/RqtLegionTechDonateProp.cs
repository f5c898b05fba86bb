/*
 * Donates either gold or the donation prop to legion tech, then syncs the spent resource, the
 * legion's tech points and the player's donation state.
 */
using Core;

/// <summary>
/// 军团科技捐献<para />
/// request:是否捐献金币(bool),数量(ushort)<para />
/// response:金币捐献时玩家金币(int)，科技点(int)+玩家捐献状态(同LegionSelfMemberInfo.DecodeTechState)
/// </summary>
public class RqtLegionTechDonateProp : MyNetRequester
{
    public const byte TYPE = 22;
    protected bool _isGold;
    protected ushort _count;

    public RqtLegionTechDonateProp(bool isGold, ushort count)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _isGold = isGold;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteBoolean(_isGold);
        data.WriteUInt16(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player p = Player.Instance;
            // The reply starts with a gold int only for gold donations, so this branch decides
            // where the stream is positioned before the tech points are read.
            if (_isGold)
            {
                p.SetGold(data.ReadInt32());
            }
            else
            {
                // Prop donations are deducted locally: donating 5 removes 5 of
                // LegionDonationPropSid.
                p.PropMgr.UsedProp(LegionCfg.LegionDonationPropSid, _count);
            }
            p.LegionMgr.Self.TechMgr.SetTechPoint(data.ReadInt32());
            p.LegionMgr.Self.SelfMemberInfo.DecodeTechState(data);
        }
        return _code == 0 ? null : new MyErrResponse(this, _code);
    }
}
