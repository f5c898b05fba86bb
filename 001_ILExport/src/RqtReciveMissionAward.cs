using Core;

/// <summary>
/// 领取主线任务的奖励<para />
/// request: 任务sid(ushort)<para />
/// response: code
/// </summary>
public class RqtReciveMissionAward : MyNetRequester
{
    public const byte TYPE = 1;

    private Mission mission;

    public RqtReciveMissionAward(Mission mission) : base(NetChannels.Mission)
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
            // Shows and unpacks the award, marks the mission done and starts the next one.
            Player.Instance.MissionMgr.Recive(mission.Sid);
        }
        return null;
    }
}
