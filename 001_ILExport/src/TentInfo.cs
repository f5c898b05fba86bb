/*
 * Holds one tent entry: a list of soldiers read from a byte stream, an id, and an entry time from
 * which a fixed completion deadline is derived. Silver and coin totals are priced from each
 * soldier's tent condition.
 */
using System;
using System.Collections.Generic;
using Core;

/// <summary>
/// 帐篷信息
/// </summary>
public class TentInfo : TimeQueue
{
    /// <summary>
    /// 24 * 3600 = 86400, the number of seconds in a day; it is added to the entry time to get
    /// CompleteTime.
    /// </summary>
    private const int LIMIT_TIME = 24 * 3600;
    private List<Soldier> _soldieList;
    /// <summary>
    /// Returns a copy sorted ascending by order, so callers can reorder it without changing the
    /// tent's own list.
    /// </summary>
    public List<Soldier> GetAllSoldiers()
    {
        var ret = new List<Soldier>(_soldieList.Count);
        foreach (var item in _soldieList)
        {
            ret.Add(item);
        }
        ret.Sort((a, b) => { return a.order < b.order ? -1 : 1; });
        return ret;
    }
    private int _enterTentTime;
    public int EnterTentTime
    {
        set { _enterTentTime = value; }
        get { return _enterTentTime; }
    }

    /// <summary>
    /// Scratch field overwritten by each pricing loop with the current soldier's tent condition.
    /// </summary>
    private SoldierCondition condition;
    // 银币数量
    public int GetSliverCoin()
    {
        var ret = 0;
        var soldiers = GetAllSoldiers();
        foreach (var soldier in soldiers)
        {
            condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(soldier.Sid).GetTentCondition();
            ret += condition.silver * soldier.Count;
        }
        return ret;
    }
    // 金币数量
    public int GetGoldCount()
    {
        var ret = 0;
        var soldiers = GetAllSoldiers();
        foreach (var soldier in soldiers)
        {
            condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(soldier.Sid).GetTentCondition();
            ret += condition.coin * soldier.Count;
        }
        return ret;
    }

    // 根据soldier 删除指定部队
    public void RemoveBySolider(Soldier soldier)
    {
        // Subtracts the given count from the entry with the same Sid and drops that entry once it
        // reaches zero or below.
        for (int i = 0; i < _soldieList.Count; i++)
        {
            if (_soldieList[i].Sid == soldier.Sid)
            {
                var t = _soldieList[i].Count - soldier.Count;
                _soldieList[i].Count = t;
                if (t <= 0)
                {
                    _soldieList.Remove(_soldieList[i]);
                }
            }
        }
    }

    public TentInfo BytesRead(ByteArray data)
    {
        // Soldiers are appended without clearing, so reading twice into one instance accumulates
        // entries.
        var len = data.ReadUInt8();
        for (var i = 0; i < len; i++)
        {
            var sid = data.ReadUInt16();
            var soldier = BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid).BytesRead(data);
            UnityEngine.Debug.LogFormat("推送的帐篷sid is:{0}===sid Count:{1}", sid, soldier.Count);
            _soldieList.Add(soldier);
            // TotalTime is overwritten for each entry, so after the loop it holds the treat time
            // of the last soldier read.
            TotalTime = BaseConfig<Soldier, SoldierFactory>.GetConfig(sid).GetTreatTime(soldier.Count);
        }
        // Id and entry time follow the soldier block in the stream, so this read order must match
        // the sender's layout.
        Id = data.ReadInt32();
        UnityEngine.Debug.LogFormat("序列化帐篷的id：{0}", Id);
        EnterTentTime = data.ReadInt32();
        CompleteTime = EnterTentTime + LIMIT_TIME;
        return this;
    }

    public TentInfo()
    {
        _soldieList = new List<Soldier>();
    }
}
