/*
 * Sends a Miracle-channel request, TYPE 6, with a sid byte and a start byte, and on success
 * rebuilds the manager's rank list. It decodes the player's own entry with DecodeData, then a
 * second entry with Decode, then a count byte followed by that many rows fed to ByteRankData. It
 * dispatches Map_MiracleRank with the manager's rank info, the second entry and the own entry.
 */
using Core;
using UnityEngine;

public class NetMapMiracleGetRank : MyNetRequester
{
    public const byte TYPE = 6;

    private byte sid;

    private byte start;


    public NetMapMiracleGetRank(byte sid,byte start)
        : base(NetChannels.Miracle, NetConnectName.Default)
    {
        this.sid = sid;

        this.start= start;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(sid);
        data.WriteUInt8(start);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // Stored rank info is cleared before any row from this response is read.
            MapMiracleManager.Instance.ClearRankInfo();
            //解析 显示
            MapMiracleOtherRankData otherdata, rankdata;

            //解析自身数据
            rankdata = new MapMiracleOtherRankData().DecodeData(data);

            //解析当前排行榜上的最后一名的数据
            otherdata = new MapMiracleOtherRankData().Decode(data);

            // The count is a single byte, so one response carries at most 255 rows. A count of 0
            // reads no rows at all.
            byte conut = data.ReadUInt8();
            for (int i = 0; i < conut; i++)
            {
                MapMiracleManager.Instance.ByteRankData(data);
            }

            bool isLast = data.ReadBoolean();
            //显示排行榜
            CMDCenter.DispatchCmd(CMDDef.Map_MiracleRank,
                    MapMiracleManager.Instance.GetRankInfo(), otherdata, rankdata);

        }
        return null;
    }
}
