using System.Collections.Generic;
using Core;

/// <summary>
/// 世界BOSS排行: the damage ranking of a world boss activity.<para />
/// request: activity sid(ushort)<para />
/// response: code, count(byte), then per row (first = rank 1): player id(int), damage(int), name(string)
/// </summary>
public class NetGetWorldBossRankData : MyNetRequester
{
    public const byte TYPE = 11;

    private ushort activitySid;

    public NetGetWorldBossRankData(ushort activitySid) : base(NetChannels.TimeLimitActivity, NetConnectName.Default)
    {
        this.activitySid = activitySid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(activitySid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            byte count = data.ReadUInt8();
            List<WorldBossRank> list = new List<WorldBossRank>(count);
            for (int i = 0; i < count; i++)
            {
                list.Add(new WorldBossRank(i + 1, data));
            }
            CMDCenter.DispatchCmd(CMDDef.TimeLimit_WorldBoss_GetRank, list);
        }
        return null;
    }
}
