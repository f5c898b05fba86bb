/*
 * Keeps the tents currently holding soldiers, keyed by tent id, and answers questions about their
 * soldiers and gold cost. BytesRead replaces the whole set and ReadOne adds a single tent.
 * Removals hand soldiers back to the player's battalion manager and broadcast Tent_Complete. On
 * each ServerTime command it drops expired tents without returning their soldiers.
 */
using Core;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TentManager : ICmdReceiver
{
    #region Protected
    #region Hotfix
    private Dictionary<int, TentInfo> _tentInfoDict = new Dictionary<int, TentInfo>();
    #endregion

    #endregion
    #region Public

    #region Hotfix
    #endregion
    /// <summary>
    /// Flattens every tent's soldiers into one new list sorted by ascending order value.
    /// </summary>
    public List<Soldier> GetTentSoldiers()
    {
        List<Soldier> soldiers = new List<Soldier>();
        foreach (KeyValuePair<int, TentInfo> item in _tentInfoDict)
        {
            soldiers.AddRange(item.Value.GetAllSoldiers());
        }
        soldiers.Sort((Soldier a, Soldier b) =>
        {
            return a.order < b.order ? -1 : 1;
        });
        return soldiers;
    }
    /// <summary>
    /// Searches the merged tent soldiers by sid; when none matches, it returns whatever
    /// CreateEntity builds for that sid.
    /// </summary>
    public Soldier GetSoldierBySid(ushort sid)
    {
        List<Soldier> tmpSoldiers = GetTentSoldiers();
        if (tmpSoldiers.Count > 0)
        {
            for (int i = 0; i < tmpSoldiers.Count; i++)
            {
                if (tmpSoldiers[i].Sid == sid)
                {
                    return tmpSoldiers[i];
                }
            }
        }
        return BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid);
    }
    /// <summary>
    /// Returns null, not an empty list, when there are no tents, so callers must check for null as
    /// GetImmediateCoin does.
    /// </summary>
    public List<TentInfo> GetTentInfos()
    {
        if (_tentInfoDict.Count > 0)
        {
            return _tentInfoDict.Values.ToList();
        }
        else
            return null;
    }
    public int GetImmediateCoin()
    {
        int goldCount = 0;
        if (GetTentInfos() != null)
        {
            foreach (TentInfo info in GetTentInfos())
            {
                goldCount += info.GetGoldCount();
            }
        }
        Debug.LogFormat("Gold Count：{0}", goldCount);
        return goldCount;
    }
    /// <summary>
    /// Total coin cost of the given soldiers, per-unit coin from config times count: 4 units at 3
    /// plus 5 units at 2 give 22.
    /// </summary>
    public int GetSliverCountByData(Dictionary<ushort, Soldier> datas)
    {
        int sumCoinCount = 0;
        foreach (var item in datas.Values)
        {
            var condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(item.Sid).GetTentCondition();
            sumCoinCount += condition.coin * item.Count;
        }
        return sumCoinCount;
    }
    /// <summary>
    /// Greedily counts how many tent soldiers the player's gold can cover, walking them in sorted
    /// order and stopping at the first group it cannot pay for in full. With 10 gold, 3 units at
    /// cost 2 then 4 units at cost 3, it takes 3 (leaving 4 gold), then 1 of 4, and returns 4.
    /// </summary>
    public int GetMaxCount()
    {
        int count = Player.Instance.Gold;
        int sumSoldierCount = 0;
        List<Soldier> soldiers = GetTentSoldiers();
        for (int i = 0; i < soldiers.Count; i++)
        {
            var condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(soldiers[i].Sid).GetTentCondition();
            var coinOne = condition.coin;
            // A zero cost becomes 1 only for the division, to avoid dividing by zero; the
            // subtraction below still uses the real cost, so free units leave the gold unchanged.
            if (coinOne == 0)
            {
                coinOne = 1;
            }
            var tmpCount = count / coinOne;
            var c = tmpCount >= soldiers[i].Count ? soldiers[i].Count : tmpCount;
            count -= (condition.coin * c);
            sumSoldierCount += c;
            if (c < soldiers[i].Count)
            {
                break;
            }
        }
        return sumSoldierCount;
    }
    public void RemoveSoldierByData(int id, Dictionary<ushort, Soldier> datas)
    {
        if (_tentInfoDict.ContainsKey(id))
        {
            var coinCount = GetSliverCountByData(datas);
            foreach (var item in datas.Values)
            {
                _tentInfoDict[id].RemoveBySolider(item);
                Player.Instance.BattalionMgr.UpdateSoldier(item.Sid, item.Count);
                Debug.LogFormat("部队跟新sid is {0}=====count is {1}", item.Sid, item.Count);
            }
        }
        // A tent left with no soldiers is dropped; Tent_Complete is sent even when the id was
        // unknown.
        if (_tentInfoDict.ContainsKey(id) && _tentInfoDict[id].GetAllSoldiers().Count <= 0)
        {
            _tentInfoDict.Remove(id);
        }
        CMDCenter.DispatchCmd("Tent_Complete");
    }
    /// <summary>
    /// Timed-out tents are removed without giving their soldiers back; otherwise each soldier's sid
    /// and count return to the battalion. Nothing is sent for an unknown id.
    /// </summary>
    public void Remove(int id, bool isOutTime = false)
    {
        if (_tentInfoDict.ContainsKey(id))
        {
            var info = _tentInfoDict[id];
            _tentInfoDict.Remove(id);
            if (!isOutTime)
            {
                foreach (Soldier item in info.GetAllSoldiers())
                {
                    Player.Instance.BattalionMgr.UpdateSoldier(item.Sid, item.Count);
                }
            }
            CMDCenter.DispatchCmd("Tent_Complete");
        }
    }
    /// <summary>
    /// Rebuilds all tents from a count byte followed by that many tent records; Dictionary.Add
    /// throws if two records share an id, and ReadOne below does the same.
    /// </summary>
    public void BytesRead(ByteArray data)
    {
        _tentInfoDict.Clear();
        int count = data.ReadInt8();
        for (int index = 0; index < count; index++)
        {
            var info = new TentInfo().BytesRead(data);
            _tentInfoDict.Add(info.Id, info);
        }
    }

    public void ReadOne(ByteArray data)
    {
        var info = new TentInfo().BytesRead(data);
        _tentInfoDict.Add(info.Id, info);
        CMDCenter.DispatchCmd("Tent_ReceiveMessages");
    }

    public void Reset()
    {
        _tentInfoDict.Clear();
    }
    /// <summary>
    /// Iterates a snapshot list because Remove edits the dictionary, which would break enumeration
    /// of the live collection.
    /// </summary>
    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime" && _tentInfoDict.Count > 0)
        {
            foreach (TentInfo info in _tentInfoDict.Values.ToList())
            {
                if (info.GetRemainingtime() <= 0)
                {
                    Remove(info.Id, true);
                }
            }
        }
    }

    #endregion
}
