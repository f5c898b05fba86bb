/*
 * Fetches statistics for a legion id and keeps them on the request object itself rather than in a
 * shared manager, so the caller reads them from LegionStatisticsInfo.
 */
using Core;

/// <summary>
/// 军团统计<para />
/// request:军团id(int)<para />
/// response:统计(同LegionStatisticsMessage.DecodeMsg)
/// </summary>
public class RqtLegionStatisticsInfo : MyNetRequester
{
    public const byte TYPE = 40;
    protected int _legionID;

    /// <summary>
    /// 统计信息，请求成功前为null
    /// </summary>
    public LegionStatisticsMessage LegionStatisticsInfo { get; private set; }

    public RqtLegionStatisticsInfo(int legionID)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _legionID = legionID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_legionID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // A fresh message is built for each reply; on a nonzero code the property keeps its
            // previous value.
            LegionStatisticsInfo = new LegionStatisticsMessage().DecodeMsg(data);
        }
        return null;
    }
}
