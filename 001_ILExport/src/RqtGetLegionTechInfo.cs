/*
 * Fetches the legion's tech levels and the player's own donation state in one reply, and decodes
 * both into LegionSelf.
 */
using Core;

/// <summary>
/// 军团科技信息<para />
/// request:空<para />
/// response:科技(同LegionTechManager.Decode)+玩家捐献状态(同LegionSelfMemberInfo.DecodeTechState)
/// </summary>
public class RqtGetLegionTechInfo : MyNetRequester
{
    public const byte TYPE = 21;

    public RqtGetLegionTechInfo()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            // The tech block comes first in the reply, so TechMgr must read before
            // DecodeTechState.
            self.TechMgr.Decode(data);
            self.SelfMemberInfo.DecodeTechState(data);
        }
        return _code == 0 ? null : new MyErrResponse(this, _code);
    }
}
