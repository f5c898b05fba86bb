/*
 * Claims a manage-gold reward by sid. On a zero _code, the ManageGold activity, looked up under
 * key 0 rather than sid, records that sid through RecivedGold.
 */
using Core;
using UnityEngine;

public class RqtGetManageGold : MyNetRequester
{
    public const byte TYPE = 5;
    ushort sid = 0;
    public RqtGetManageGold(ushort sid)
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
            Player.Instance.CommonActivityMgr.GetActivity<ManageGold>(0).RecivedGold(sid);
        }
        return null;
    }
}
