using Core;

/// <summary>
/// 开始一个拓荒任务<para />
/// request: 任务sid(ushort)<para />
/// response: code, completion time(i32)
/// </summary>
public class RqtBeginMission : MyNetRequester
{
    public const byte TYPE = 2;

    private TimeMission mission;

    public RqtBeginMission(TimeMission mission) : base(NetChannels.TimeMission)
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
            TimeMissionPage page = Player.Instance.MissionMgr.GetTimePage(mission.Type);
            // The started mission becomes the page's current one.
            page.SetFirst(mission.Sid);
            page.StartTimeMission(mission.Sid, data);
        }
        return null;
    }
}
