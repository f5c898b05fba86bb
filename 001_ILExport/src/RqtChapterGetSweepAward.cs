/*
 * Requests sweep rewards for one battle repeated a given number of times. On a zero reply code, it
 * passes the reply payload, the sid and the count to the chapter manager. It always returns null.
 */
using Core;


public class RqtChapterGetSweepAward : MyNetRequester
{
    public const byte TYPE = 3;
    /// <summary>
    /// 关卡Sid
    /// </summary>
    private ushort battleSid;
    /// <summary>
    /// 扫荡次数
    /// </summary>
    private byte times;
    /// <summary>
    /// 构造
    /// </summary>
    public RqtChapterGetSweepAward(ChapterBattleData battleData, byte times)
        : base(NetChannels.ChapterBattle)
    {
        this.battleSid = battleData.Sid;
        this.times = times;
    }

    protected override void Encode(ByteArray data)
    {
        // The battle sid is written as UInt16, then the count as a single byte, so at most 255
        // sweeps fit in one request.
        data.WriteUInt16(battleSid);
        data.WriteUInt8(times);
    }


    /// <summary>
    /// 第一个参数格式:
    /// ========NAME==DESC====SIZE
    /// ret           结果                  INT8
    /// </summary>
    /// <param name="data">Data.</param>
    override protected INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The sid and count are the values stored at construction, not values read back from
            // the reply.
            Player.Instance.ChapterBattleMgr.SweepBattle(data, battleSid, times);
        }
        return null;
    }
}
