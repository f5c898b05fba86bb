/*
 * Claims a total-login target by sending its Sid. On a zero _code, the TotalLogin activity under
 * key 0 receives the whole target object rather than just its Sid.
 */
using Core;

using UnityEngine;

public class RqtGetTotalLogin : MyNetRequester
{
    public const byte TYPE = 3;
    TotalLoginTarget target = null;
    public RqtGetTotalLogin(TotalLoginTarget target) :
        base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.target = target;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(target.Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        //success
        if (this._code == 0)
        {
            Player.Instance.CommonActivityMgr.GetActivity<TotalLogin>(0).Recived(this.target);
        }
        return null;
    }
}
