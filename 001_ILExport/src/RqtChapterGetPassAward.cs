/*
 * Requests the pass award for one chapter, identified by its sid written as UInt16. When the reply
 * code is zero, it tells the chapter manager the award was received. It always returns null.
 */
using Core;


public class RqtChapterGetPassAward : MyNetRequester
{
    public const byte TYPE = 2;
    /// <summary>
    /// 章节sid
    /// </summary>
    private ushort chapterSid;

	/// <summary>
	/// 构造
	/// </summary>
    public RqtChapterGetPassAward(ChapterMapData chapter)
        : base(NetChannels.ChapterBattle)
    {
        chapterSid = chapter.Sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(chapterSid);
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
            // The reply body is not read here. Success alone marks this chapter's award as
            // received.
            Player.Instance.ChapterBattleMgr.ReciveChapterAward(chapterSid);
        }
        return null;
    }
}
