/*
 * Describes one timed treatment entry, extending TimeQueue with the soldiers it holds; the Id,
 * CompleteTime and TotalTime it sets come from that base. One reader handles a header-only record
 * and the other a full record with soldiers.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class TreatmentInfo : TimeQueue
{
    #region Protected

    #region Hotfix
    private List<Soldier> _soldiersList = new List<Soldier>();
    #endregion

    #endregion
    #region Public

    #region Hotfix
    public List<Soldier> SoldiersList
    {
        get
        {
            return _soldiersList;
        }
    }
    /// <summary>
    /// Rebuilds the list from fresh config entities that carry only each input's sid and count,
    /// then returns the internal list itself.
    /// </summary>
    public List<Soldier> SetSoldiersList(List<Soldier> list)
    {
        _soldiersList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            var tmpSol = BaseConfig<Soldier, SoldierFactory>.CreateEntity(list[i].Sid);
            tmpSol.Count = list[i].Count;

            _soldiersList.Add(tmpSol);
        }
        return _soldiersList;
    }
    #endregion

    public TreatmentInfo ReadByteByCreate(ByteArray data)
    {
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        Debug.LogFormat("当前时间：{0}，完成时间：{1}", Number2StringUtils.Number2Time(ServerDateSync.Instance.ServerUTC), Number2StringUtils.Number2Time(CompleteTime));
        // Remaining time from now: a completion time of 1500 at server time 1200 gives 300.
        TotalTime = CompleteTime - ServerDateSync.Instance.ServerUTC;
        return this;
    }
    public TreatmentInfo ReadByteInit(ByteArray data)
    {
        _soldiersList.Clear();
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        TotalTime = CompleteTime - ServerDateSync.Instance.ServerUTC;
        Debug.LogFormat("当前时间：{0}，完成时间：{1}", ServerDateSync.Instance.ServerUTC, CompleteTime);
        // A soldier count byte follows, then for each soldier a 16-bit sid and the soldier's own
        // record.
        int len = data.ReadInt8();
        for (int i = 0; i < len; i++)
        {
            ushort sid = (ushort)data.ReadInt16();
            Soldier soldier = BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid).BytesRead(data);
            _soldiersList.Add(soldier);
        }
        return this;
    }

    /// <summary>
    /// Total units across all held soldiers, 0 for an empty list.
    /// </summary>
    public int GetCount()
    {
        int count = 0;
        foreach (var item in _soldiersList)
        {
            count += item.Count;
        }
        return count;
    }
    #endregion
}
