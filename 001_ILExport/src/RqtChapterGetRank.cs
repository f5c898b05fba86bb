/*
 * Sends a bodiless request on the chapter battle channel and, on a zero code, hands the reply to
 * the chapter manager to read rankings.
 */
using Core;


/// <summary>
/// 获取排行榜信息
/// </summary>
public class RqtChapterGetRank : MyNetRequester
{
    public const byte TYPE = 6;

	/// <summary>
	/// 构造
	/// </summary>
    public RqtChapterGetRank()
        : base(NetChannels.ChapterBattle)
    {
    }

	/// <param name="data">Data.</param>
    override protected INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.ChapterBattleMgr.ReadRanks(data);
        }
        return null;
    }
}
