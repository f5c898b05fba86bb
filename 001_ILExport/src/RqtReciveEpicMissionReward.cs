/*
 * Claims the reward of one epic mission by its sid; on code 0 the epic mission manager gets that
 * sid together with the rest of the reply, which it reads itself, unlike the main-line claim that
 * passes no data.
 */
using Core;

/// <summary>
/// 领取史诗任务（当前章节中的一个任务）的奖励<para />
/// request: 任务sid(ushort)<para />
/// response: code
/// </summary>
public class RqtReciveEpicMissionReward : MyNetRequester
{
    public const byte TYPE = 2;

    private Mission mission;

    public RqtReciveEpicMissionReward(Mission mission) : base(NetChannels.Mission)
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
            Player.Instance.EpicMissionMgr.ReciveMission(mission.Sid, data);
        }
        return null;
    }
}
