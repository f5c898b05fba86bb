using System.Collections.Generic;
using Core;

/// <summary>
/// 限时活动：the time-limited activities the server lists now (world bosses and fixed
/// activities), the details of fixed activities and the history rank pages read for them.
/// </summary>
public class LimitActivityManager
{
    private List<TimeLimitData> datas = new List<TimeLimitData>();
    private Dictionary<ushort, RankDataList> ranks = new Dictionary<ushort, RankDataList>();

    /// <summary>
    /// 活动列表：count(byte), then per activity sid(u16) and what TimeLimitData.BytesRead reads.
    /// Listeners get the new list with "Activity_TimeLimit_Get".
    /// </summary>
    public void ReadDatas(ByteArray data)
    {
        datas.Clear();
        int count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            TimeLimitData limitData = BaseConfig<TimeLimitData, TimeLimitFactory>.CreateEntity(data.ReadUInt16());
            limitData.BytesRead(data);
            datas.Add(limitData);
        }
        CMDCenter.DispatchCmd("Activity_TimeLimit_Get", GetDatas());
    }

    public List<TimeLimitData> GetDatas()
    {
        return new List<TimeLimitData>(datas);
    }

    /// <summary>
    /// 活动是否进行中
    /// </summary>
    public bool GetState(ushort sid)
    {
        TimeLimitData data = GetLimitData(sid);
        return data != null && data.Open;
    }

    public TimeLimitData GetLimitData(ushort sid)
    {
        return datas.Find(d => d.Sid == sid);
    }

    public List<LimitBossData> GetBossList()
    {
        List<LimitBossData> list = new List<LimitBossData>();
        foreach (TimeLimitData data in datas)
        {
            if (data is LimitBossData)
            {
                list.Add(data as LimitBossData);
            }
        }
        return list;
    }

    /// <summary>
    /// 世界boss所在的活动
    /// </summary>
    public LimitBossData GetWorldBossData(ushort bossSid)
    {
        return GetBossList().Find(b => b.TypeSid == bossSid);
    }

    public FixedActivityData GetActivityByType(byte type)
    {
        foreach (TimeLimitData data in datas)
        {
            if (data is FixedActivityData && data.Type == type)
            {
                return data as FixedActivityData;
            }
        }
        return null;
    }

    /// <summary>
    /// 活动详细：sid(u16), then what FixedActivityData.ReadDetailed reads. Listeners get the type
    /// and the activity with "FixedActivityRefresh".
    /// </summary>
    public void ReadActivity(ByteArray data)
    {
        ushort sid = data.ReadUInt16();
        FixedActivityData activity = GetLimitData(sid) as FixedActivityData;
        if (activity == null)
        {
            activity = BaseConfig<TimeLimitData, TimeLimitFactory>.CreateEntity<FixedActivityData>(sid);
        }
        activity.ReadDetailed(data);
        CMDCenter.DispatchCmd("FixedActivityRefresh", activity.Type, activity);
    }

    /// <summary>
    /// 历史排名的一页：the rows add to those read before for this activity; the rank window of
    /// the activity's history ranking gets them with "RankPageRefresh".
    /// </summary>
    public void ReadRank(bool isSync, ushort sid, ByteArray data)
    {
        RankDataList list;
        if (!ranks.TryGetValue(sid, out list))
        {
            list = new RankDataList();
            ranks.Add(sid, list);
        }
        bool refresh = list.RankList.Count == 0;
        refresh |= list.ReadRank(isSync, RankData.SHOW_ALL, data);
        FixedActivityData activity = BaseConfig<TimeLimitData, TimeLimitFactory>.GetConfig(sid) as FixedActivityData;
        CMDCenter.DispatchCmd("RankPageRefresh", activity.historyRanking, list, refresh);
    }

    public void ClearRank(ushort sid)
    {
        ranks.Remove(sid);
    }
}
