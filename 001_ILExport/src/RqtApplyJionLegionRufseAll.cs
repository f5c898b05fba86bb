/*
 * Refuses every pending application at once. On code 0 each applicant is removed locally one by
 * one.
 */
using Core;

/// <summary>
/// 拒绝全部入团申请<para />
/// request:空<para />
/// response:空
/// </summary>
public class RqtApplyJionLegionRufseAll : MyNetRequester
{
    public const byte TYPE = 10;

    public RqtApplyJionLegionRufseAll()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            // Walks a copy of ApplyList, so each removal can change the live list without
            // disturbing the loop.
            var applys = new System.Collections.Generic.List<LegionApply>(self.ApplyList);
            for (int i = 0; i < applys.Count; i++)
            {
                self.RemoveApplyItem(applys[i].PlayerID);
            }
        }
        return null;
    }
}
