/*
 * Asks for a branch stage's current ranking by sid. On a zero _code, the BranchStage stored under
 * the same sid refreshes its rank from the remaining bytes.
 */
using Core;
using UnityEngine;

public class RqtGetBranchRank : MyNetRequester
{
    public const byte TYPE = 20;
    ushort sid = 0;
    public RqtGetBranchRank(ushort sid)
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
            Player.Instance.CommonActivityMgr.GetActivity<BranchStage>(sid).RefreshRank(data);
        }
        return null;
    }
}
