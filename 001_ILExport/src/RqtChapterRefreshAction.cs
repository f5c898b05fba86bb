using Core;


/// <summary>
/// Refreshes action points; on success the manager resets them from the reply.
/// </summary>
public class RqtChapterRefreshAction : MyNetRequester
{
    public const byte TYPE = 4;

    /// <summary>
    /// 构造
    /// </summary>
    public RqtChapterRefreshAction()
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
            Player.Instance.ChapterBattleMgr.ResetAction(data, true);
        }
        return null;
    }
}
