/*
 * Network request on the TimeLimitActivity channel that sends one ushort sid. On a successful
 * response, the rest of the buffer is passed to FixedActivityMgr.ReadActivity, and Decode returns
 * null.
 */
using Core;
using UnityEngine;
public class NetGetFixedActivity : MyNetRequester
{
    private const byte TYPE = 4;
    private ushort _sid = 0;
    public NetGetFixedActivity(ushort sid) : base(NetChannels.TimeLimitActivity, NetConnectName.Default)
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

        // _code is checked after base.Decode has read the response header; any other code leaves
        // activity state untouched.
        if (_code == NetCode.SUCC)
        {
            Debug.Log("获取固定活动成功！");
            Player.Instance.FixedActivityMgr.ReadActivity(data);
        }

        return null;
    }
}
