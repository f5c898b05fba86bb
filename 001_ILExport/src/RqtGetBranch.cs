/*
 * Fetches branch-activity state with an empty request body. On success, the response names the
 * activity and says whether to rebuild it.
 */
using Core;
using UnityEngine;
public class RqtGetBranch : MyNetRequester
{
    public const byte TYPE = 22;
    
    public RqtGetBranch():
        base (NetChannels.CommonActivity, NetConnectName.Default)
    { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The sid arrives as one byte and is widened to ushort, so only values 0 to 255 can be
            // named.
            ushort sid = data.ReadUInt8();
            bool isRefresh = data.ReadBoolean();
            if (isRefresh)
            {
                Player.Instance.CommonActivityMgr.AddActivity(sid, data);
            }
        }
        return null;
    }
}
