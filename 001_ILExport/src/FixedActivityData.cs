/*
 * Extends the time-limited activity config with progress read from the server: expiry time, score,
 * own rank and rank rewards. GetFixedDatasByType groups the configured entries of one type into
 * runs that share a dayOfWeek. Desc expands the score description string into a flat list of
 * ushort ids. ReadDetailed fills the progress fields and returns the same instance.
 */
using Core;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 限时活动数据
/// 抢夺活动(joyType = 1; luck = 1)
/// 千人屠(joyType = 2; luck = 2)
/// 
/// </summary>
public class FixedActivityData : TimeLimitData
{
    /// <summary>
    /// 个人活动
    /// </summary>
    public const int PERSONAL = 1;
    /// <summary>
    /// 军团活动
    /// </summary>
    public const int LEGION = 2;
    /// <summary>
    /// 限时钻石活动
    /// </summary>
    public const int URGENT = 3;
    /// <summary>
    /// 计分的描述
    /// </summary>
    private readonly string integralDesc;
    /// <summary>
    /// 排名
    /// </summary>
    public readonly ushort ranking;
    /// <summary>
    /// 历史排名
    /// </summary>
    public readonly ushort historyRanking;

    /// <summary>
    /// 当前积分
    /// </summary>
    private int mValue;
    /// <summary>
    /// 当前积分
    /// 不用重新获取这个活动，就用这个值真正进度值，依次往上加，直到全满足活动
    /// </summary>
    public int Value
    {
        get { return mValue; }
        private set { mValue = value; }
    }
    /// <summary>
    /// 当前排名
    /// </summary>
    private int mOwnRank;

    public int OwnRank
    {
        get { return mOwnRank; }
        private set { mOwnRank = value; }
    }
    /// <summary>
    /// 过期时间
    /// </summary>
    public override int Time
    {
        // Returns the time field as set by ReadDetailed, with no further adjustment.
        get
        {
            return time;
        }
    }

    /// <summary>
    /// 状态(全部活动都会为开启状态，所以删除了roll状态)
    /// </summary>
    public override LimitState State
    {
        get
        {
            // Every state other than open maps to Beat; no other LimitState is returned.
            return Open ? LimitState.Open : LimitState.Beat;
        }
    }

    /// <summary>
    /// 排名奖励
    /// </summary>
    private FixedAwardData mFixedAward;

    public FixedAwardData FixedAward
    {
        get { return mFixedAward; }
        private set { mFixedAward = value; }
    }

    /// <summary>
    /// 计分的描述
    /// 多组用.分割，几到几用(,)分割，一组的用(,)分割
    /// 汉字使用【】
    /// </summary>
    public ushort[] Desc
    {
        get
        {
            // Groups split on '.', and a pair split on ',' is an inclusive range, so "1,3.5"
            // yields 1, 2, 3, 5; empty groups, such as after a trailing '.', are skipped.
            string[] desc0 = integralDesc.Split('.');
            List<ushort> list = new List<ushort>();
            foreach (var d in desc0)
            {
                if (string.IsNullOrEmpty(d))
                {
                    continue;
                }
                string[] d2 = d.Split(',');
                if (d2.Length == 1)
                {
                    list.Add(ushort.Parse(d2[0]));
                }
                else
                {
                    ushort from = ushort.Parse(d2[0]);
                    ushort to = ushort.Parse(d2[1]);
                    // Both ends are included; a from greater than to adds nothing.
                    for (ushort i = from; i <= to; ++i)
                    {
                        list.Add(i);
                    }
                }
            }
            return list.ToArray();
        }
    }

    /// <summary>
    /// 通过活动类型获取活动id集合（同一周开的活动id存为一个集合，按开始时间排序）
    /// </summary>
    /// <param name="type">1为抢夺活动，2千人屠活动</param>
    public static List<List<FixedActivityData>> GetFixedDatasByType(byte type)
    {
        List<List<FixedActivityData>> result = new List<List<FixedActivityData>>();
        var configs = BaseConfig<TimeLimitData, TimeLimitFactory>.GetConfigs();
        List<FixedActivityData> list = new List<FixedActivityData>();
        foreach (var item in configs)
        {
            if(item.Value.Type == type)
            {
                // Entries of the right type that are plain TimeLimitData, not FixedActivityData,
                // are ignored.
                if(item.Value is FixedActivityData)
                {
                    list.Add(item.Value as FixedActivityData);
                }
            }
        }
        // When no config matches, the outer list comes back empty.
        if(list.Count > 0)
        {
            // Sorted by sid, then cut into consecutive runs of equal dayOfWeek: sids 1, 2, 3, 4
            // with days 1, 1, 3, 1 give [[1, 2], [3], [4]], so a day forms one group only if its
            // sids are adjacent.
            list.Sort((c1, c2) => c1.sid - c2.sid);
            int dayOfWeek = list[0].dayOfWeek;
            result.Add(new List<FixedActivityData>());
            foreach(var item in list)
            {
                if (item.dayOfWeek != dayOfWeek)
                {
                    result.Add(new List<FixedActivityData>());
                    dayOfWeek = item.dayOfWeek;
                }
                result[result.Count - 1].Add(item);
            }
        }
        return result;
    }

    /// <summary>
    /// 读取活动详细
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public FixedActivityData ReadDetailed(ByteArray data)
    {
        // Read order is fixed: time, score, own rank, then FixedAwardData reads its own part from
        // the same stream.
        time = data.ReadInt32();
        Value = data.ReadInt32();
        OwnRank = data.ReadInt32();
        FixedAward = new FixedAwardData(data);
        return this;
    }

    /// <summary>
    /// 读取排名列表
    /// </summary>
    /// <param name="data"></param>
    public void ReadAward(ByteArray data)
    {

    }
}
