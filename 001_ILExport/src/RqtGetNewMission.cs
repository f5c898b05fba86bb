/*
 * Starts a main-line mission by sid and, when the server accepts, lets MissionManager read the
 * mission's progress from the reply.
 */
using Core;

/// <summary>
/// 开始一个新的主线任务，取回其进度<para />
/// request: 任务sid(ushort)<para />
/// response: code, mission (as MissionManager.UpdateMission reads it)
/// </summary>
public class RqtGetNewMission : MyNetRequester
{
    public const byte TYPE = 4;

    private ushort missionSid;

    public RqtGetNewMission(ushort missionSid) : base(NetChannels.Mission)
    {
        this.missionSid = missionSid;
    }

    protected override void Encode(ByteArray data)
    {
        // Written as an unsigned 16-bit value, matching the ushort sid the constructor stores.
        data.WriteUInt16(missionSid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.MissionMgr.UpdateMission(data);
        }
        return null;
    }
}
