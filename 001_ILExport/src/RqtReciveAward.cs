/*
 * Claims the award of a finished time mission by its sid; on code 0 the mission is marked received
 * in the time page matching its type.
 */
using Core;

/// <summary>
/// 领取完成的拓荒任务的奖励<para />
/// request: 任务sid(ushort)<para />
/// response: code
/// </summary>
public class RqtReciveAward : MyNetRequester
{
    public const byte TYPE = 3;

    private TimeMission mission;

    public RqtReciveAward(TimeMission mission) : base(NetChannels.TimeMission)
    {
        this.mission = mission;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(mission.Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The page comes from the stored mission's Type, not from the reply.
            Player.Instance.MissionMgr.GetTimePage(mission.Type).RecivedTimeMission(mission.Sid);
        }
        return null;
    }
}
