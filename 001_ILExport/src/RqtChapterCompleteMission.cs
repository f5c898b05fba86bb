/*
 * Submits the current chapter mission with a chosen condition sid; on code 0 the local mission is
 * marked complete, and the next mission is then read from the rest of the reply.
 */
using Core;

/// <summary>
/// 提交帷幄任务（选择的策略），服务器判定完成后下发下一个任务<para />
/// request: 策略sid(ushort，0 为全部条件)<para />
/// response: code, 下一个任务sid(ushort，0 为没有)+其策略进度(同 ChapterMission.BytesRead)
/// </summary>
public class RqtChapterCompleteMission : MyNetRequester
{
    public const byte TYPE = 1;

    private ushort condition;

    public RqtChapterCompleteMission(ushort condition) : base(NetChannels.Chapter)
    {
        this.condition = condition;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(condition);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // Completing the current mission comes first; only after that are the reply's
            // remaining bytes read as the next one.
            Player.Instance.ChapterMission.CompleteMission();
            Player.Instance.ChapterMission.AccpetedMissionBytesRead(data);
        }
        return null;
    }
}
