/*
 * Tracks how many soldiers of each soldier id a troop holds, as one Soldier entry per id whose
 * Count is the number held. Totals are computed on demand by summing over the dictionary. The
 * update methods and BytesRead create entries only when an id first appears. Lookups of an unknown
 * id return a fresh entity without storing it. BytesRead replaces all contents from a stream
 * holding a one-byte entry count, then for each entry a ushort id followed by that soldier's own
 * data.
 */
using System.Collections.Generic;
using Core;

public class BaseTroops
{
    /// <summary>
    /// Keyed by soldier id, with at most one entry per id.
    /// </summary>
    protected Dictionary<ushort, Soldier> m_soldiers;

    public BaseTroops()
    {
        m_soldiers = new Dictionary<ushort, Soldier>(12);
    }

    /// <summary>
    /// 获取所有兵种总数量
    /// </summary>
    public virtual int GetCount()
    {
        int count = 0;
        foreach (var v in m_soldiers)
        {
            count += v.Value.Count;
        }
        return count;
    }

    public virtual int GetAllProsperity()
    {
        int prosperity = 0;
        foreach (var v in m_soldiers)
        {
            // Each type adds its per-unit property times its count; property 5 with Count 3 adds
            // 15.
            prosperity += v.Value.property * v.Value.Count;
        }
        return prosperity;
    }

    public Soldier GetSoldier(ushort sid)
    {
        if (m_soldiers.ContainsKey(sid))
        {
            return m_soldiers[sid];
        }
        // The fresh entity is not added to the dictionary, so changes made to it are not kept.
        return BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid);
    }

    public int GetSoldierCount(ushort sid)
    {
        if (m_soldiers.ContainsKey(sid))
        {
            return m_soldiers[sid].Count;
        }
        return 0;
    }

    /// <summary>
    /// 获取主城中某一类型的所有兵种
    /// </summary>
    public virtual List<Soldier> GetSoldierByType(byte type)
    {
        List<Soldier> list = new List<Soldier>();
        foreach(var soldier in m_soldiers.Values)
        {
            if (soldier.type == type)
                list.Add(soldier);
        }
        // Orders by t_level from highest to lowest.
        list.Sort((a,b)=>
        {
            return b.t_level - a.t_level;
        });
        return list;
    }

    /// <summary>
    /// 获取主城中的所有兵种
    /// </summary>
    public List<Soldier> GetAllSoldiers()
    {
        // Returns a new list, so adding or removing items does not change the stored entries.
        return new List<Soldier>(m_soldiers.Values);
    }

    public virtual void UpdateSoldier(ushort sid, int count)
    {
        if (!m_soldiers.ContainsKey(sid))
        {
            m_soldiers[sid] = BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid);
        }
        // Adds to the existing total; a negative count subtracts.
        m_soldiers[sid].Count += count;
    }

    public virtual void SetSoldier(ushort sid, int count)
    {
        if (!m_soldiers.ContainsKey(sid))
        {
            m_soldiers[sid] = BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid);
        }
        m_soldiers[sid].Count = count;
    }

    public virtual void AddSoldiers(Soldier[] soldierlist)
    {
        for (int i = 0; i < soldierlist.Length; i++)
        {
            var soldier = soldierlist[i];
            if (!m_soldiers.ContainsKey(soldier.Sid))
            {
                m_soldiers[soldier.Sid] = BaseConfig<Soldier, SoldierFactory>.CreateEntity(soldier.Sid);
            }
            // Only Sid and Count are taken from the incoming soldiers; the stored entry comes from
            // the factory.
            m_soldiers[soldier.Sid].Count += soldier.Count;
        }
    }

    public virtual void BytesRead(Core.ByteArray data)
    {
        // Clearing first drops ids missing from the stream. The count is one byte, so at most 255
        // entries are read, and a repeated id makes Add throw.
        m_soldiers.Clear();
        int soldierCount = data.ReadUInt8();
        for (int i = 0; i < soldierCount; i++)
        {
            var sid = data.ReadUInt16();
            m_soldiers.Add(sid, BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid).BytesRead(data));
        }
    }
}
