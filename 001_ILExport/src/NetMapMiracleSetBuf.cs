/*
 * Sends a Miracle-channel request, TYPE 9, writing a sid byte, a buff id as Int16 and a player id
 * as Int32. On success it issues NetMapMiracleGetBufInfo for the same sid and dispatches
 * Map_RefreshBufInfo. On failure it calls ShowErrorCode.
 */
using Core;
using UnityEngine;

public class NetMapMiracleSetBuf : MyNetRequester
{
    public const byte TYPE = 9;

    private byte sid;

    private short bufId;

    private int playerID;

    public NetMapMiracleSetBuf(byte sid, short bufID, int playerID)
        : base(NetChannels.Miracle, NetConnectName.Default)
    {
        this.sid = sid;
        this.bufId = bufID;
        this.playerID = playerID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(sid);
        data.WriteInt16(bufId);
        data.WriteInt32(playerID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            //重新请求 Buff 
            new NetMapMiracleGetBufInfo(sid).Exec();

            //刷新界面
            CMDCenter.DispatchCmd(CMDDef.Map_RefreshBufInfo);
        }
        else
        {
            ShowErrorCode();
        }
        return null;
    }
}
