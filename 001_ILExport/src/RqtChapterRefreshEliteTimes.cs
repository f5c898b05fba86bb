using Core;


/// <summary>
/// Refreshes elite attempts; on success the manager reads new counts from the reply.
/// </summary>
public class RqtChapterRefreshEliteTimes : MyNetRequester
{
    public const byte TYPE = 5;

	/// <summary>
	/// 构造
	/// </summary>
    public RqtChapterRefreshEliteTimes()
        : base(NetChannels.ChapterBattle)
    {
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
            // The true flag marks this as a requested refresh rather than a passive sync.
            Player.Instance.ChapterBattleMgr.RefreshElite(data, true);
        }
        return null;
    }
}
