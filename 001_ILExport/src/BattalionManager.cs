/*
 * Keeps the player's army state on top of the inherited soldier store: which soldier kinds are
 * unlocked, the formations keyed by byte ID, and a recruit manager. Server payloads arrive through
 * the *BytesRead methods. These overwrite or patch the state, then dispatch commands such as
 * Soldier_UpdateBatch or Troops_Update so listeners refresh. Changes to soldier counts also make
 * the player recalculate status properties. Query methods find formations by ID, queue ID or hero,
 * and GetMaxPowerTroops picks the strongest stock for each soldier kind in a formation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;

public class BattalionManager : BaseTroops
{
    /// <summary>
    /// Soldier kind IDs seen as unlocked, searched linearly. UnlockSoldier adds one only if it is
    /// absent. UnlockBytesRead rebuilds the list from the payload plus one entry per built
    /// barracks.
    /// </summary>
    private List<ushort> m_unlockSoldiers = new List<ushort>();

    /// <summary>
    /// Formations keyed by their byte ID; the 4 is only an initial capacity. TroopsBytesRead
    /// replaces the whole set and UpdateTroopBytesRead patches one formation in place.
    /// </summary>
    private Dictionary<byte, NormalizeTroops> m_troops = new Dictionary<byte, NormalizeTroops>(4);

    private RecruitInfoManager m_recruitMgr = new RecruitInfoManager();

    public RecruitInfoManager RecruitMgr
    {
        get { return m_recruitMgr; }
    }

    /// <summary>
    /// Applies the base count change, then refreshes the player's status properties with different
    /// flags from the all-false call used after bulk resets.
    /// </summary>
    public override void UpdateSoldier(ushort sid, int count)
    {
        base.UpdateSoldier(sid, count);
        Player.Instance.UpdateStatusProperty(false, true, false);
    }

    /// <summary>
    /// Sums the counts of all formations; returns 0 when none are loaded.
    /// </summary>
    public int GetTroopsSoldierCount()
    {
        int count = 0;
        foreach (var item in m_troops)
        {
            count += item.Value.GetCount();
        }
        return count;
    }

    /// <summary>
    /// Inherited prosperity plus each formation's own prosperity.
    /// </summary>
    public override int GetAllProsperity()
    {
        int prosperity = base.GetAllProsperity();
        foreach (var item in m_troops)
        {
            prosperity += item.Value.GetAllProsperity();
        }
        return prosperity;
    }

    public List<NormalizeTroops> GetNormalizeTroopsList()
    {
        // Returns a new list, so adding to or removing from it leaves the stored formations
        // untouched; the order follows dictionary enumeration.
        return new List<NormalizeTroops>(m_troops.Values);
    }

	public NormalizeTroops GetNormalizeTroops(byte id)
	{
        if (m_troops.ContainsKey(id))
        {
            return m_troops[id];
        }
        return null;
	}

    /// <summary>
    /// Linear scan; returns the first formation whose QueueID matches, or null.
    /// </summary>
    public NormalizeTroops GetNormalizeTroopsByQueueID(int id)
    {
        foreach (var item in m_troops)
        {
            if (item.Value.QueueID == id)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first formation holding the hero, or null. If several hold it, dictionary order
    /// decides which one is returned.
    /// </summary>
    public NormalizeTroops GetHeroTroops(ushort heroSid)
    {
        foreach (var item in m_troops)
        {
            if (item.Value.ContainsHero(heroSid))
            {
                return item.Value;
            }
        }
        return null;
    }

    //NormalizeTroops是编队数据
    public int[] GetMaxPowerTroops(NormalizeTroops troops)
    {
        // The result holds three [sid, count] pairs for Bubing, Qibing and Paobing, at indexes i*2
        // and i*2+1. A pair stays 0,0 when no owned soldier of that kind gives positive power.
        int[] arr = new int[6];
        // Works on fresh entities copied from the owned stock, so setting Count here does not
        // touch m_soldiers.
        Dictionary<ushort, Soldier> soldiers = new Dictionary<ushort, Soldier>();
        foreach (var item in m_soldiers)
        {
            Soldier soldier = Soldier.CreateEntity(item.Key);
            soldier.Count = item.Value.Count;
            soldiers.Add(soldier.Sid, soldier);
        }

        byte[] types = new byte[] { Soldier.Bubing, Soldier.Qibing, Soldier.Paobing };
        for (int i = 0; i < types.Length; i++)
        {
            byte type = types[i];
            int maxCount = troops.GetMaxCount(type);
            int count;
            int max = 0;
            foreach (var item in soldiers)
            {
                if (item.Value.type == type)
                {
                    // The count is capped at the formation's limit for the kind. Example: 500
                    // owned with a cap of 300 gives count 300, so power is the per-soldier power
                    // times 300.
                    count = (item.Value.Count < maxCount) ? item.Value.Count : maxCount;
                    int power = (int)(item.Value.GetPower(troops) * count);
                    // Strict greater-than keeps the first candidate on ties.
                    if (power > max)
                    {
                        arr[i * 2] = item.Value.Sid;
                        arr[i * 2 + 1] = count;
                        max = power;
                    }
                }
            }
        }

        return arr;
    }

    /// <summary>
    /// 解锁兵种
    /// </summary>
    /// <param name="soldierSid"></param>
    public void UnlockSoldier(ushort soldierSid)
    {
        // An already unlocked kind returns before dispatching, so Recruit_UnlockSoldier fires only
        // for new kinds.
        for (int i = 0; i < m_unlockSoldiers.Count; ++i)
        {
            if(m_unlockSoldiers[i] == soldierSid)
            {
                return;
            }
        }
        m_unlockSoldiers.Add(soldierSid);
        CMDCenter.DispatchCmd("Recruit_UnlockSoldier", soldierSid);
    }

    /// <summary>
    /// 判断是否已解锁兵种
    /// </summary>
    /// <param name="soldierSid"></param>
    /// <returns></returns>
    public bool IsUnlock(ushort soldierSid)
    {
        for(int i = 0; i < m_unlockSoldiers.Count; ++i)
        {
            if (m_unlockSoldiers[i] == soldierSid)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 阅兵解锁
    /// </summary>
    /// <param name="data"></param>
    public void UnlockBytesRead(ByteArray data)
    {
        // Full replace. The payload list is read first, then every barracks with level above 0
        // adds its first soldier kind, even though that kind is not in the payload.
        m_unlockSoldiers.Clear();
        int count = data.ReadUInt8();//解锁数量
        for (int i = 0; i < count; ++i)
        {
            ushort ssid = data.ReadUInt16();
            // Each entry carries this 32-bit value. It is read and discarded so the stream stays
            // aligned for the next entry.
            data.ReadInt32();//结束时间
            m_unlockSoldiers.Add(ssid);
        }
        City city = Player.Instance.City;

        BuildingType[] types = new BuildingType[3] { BuildingType.BuBingYing, BuildingType.QiBingYing, BuildingType.PaoBingYing };
        for(int i = 0; i < types.Length; ++i)
        {
            BattalionBuilding build = city.GetFuncBuilding(types[i]) as BattalionBuilding;
            if (build.Level > 0)
                m_unlockSoldiers.Add(build.GetFirstSoldierSid());
        }
    }

    /// <summary>
    /// 编队数据
    /// </summary>
    /// <param name="data"></param>
    public void TroopsBytesRead(ByteArray data)
    {
        int count = data.ReadUInt8();

        // Cleared after the count is read. Each entry begins with its byte ID, and the formation
        // then reads its own fields. A repeated ID in one payload makes Dictionary.Add throw.
        m_troops.Clear();

        for (int i = 0; i < count; ++i)
        {
            NormalizeTroops troops = new NormalizeTroops(data.ReadUInt8());
            troops.BytesRead(data);
            m_troops.Add(troops.ID, troops);
        }
    }

    /// <summary>
    /// 编队数据更新
    /// </summary>
    /// <param name="data"></param>
    public void UpdateTroopBytesRead(ByteArray data)
    {
        byte id = data.ReadUInt8();
        // An unknown ID is only logged, and the rest of that formation's data is left unread.
        if (m_troops.ContainsKey(id))
        {
            m_troops[id].BytesRead(data);
            CMDCenter.DispatchAsynCmd("Troops_Update", 0, id);
        }
        else
        {
            Debug.LogErrorFormat("数据出错：没有ID = {0}的编队", id);
        }
    }

    /// <summary>
    /// 损兵
    /// </summary>
    /// <param name="data"></param>
    public void SubBytesRead(ByteArray data)
    {
        // Each entry is a sid followed by a count that replaces the stored count rather than being
        // subtracted from it. Unknown sids get a new entry.
        int count = data.ReadUInt8();//减兵数量

        for (int i = 0; i < count; ++i)
        {
            ushort sid = data.ReadUInt16();
            if (m_soldiers.ContainsKey(sid))
            {
                m_soldiers[sid].BytesRead(data);
            }
            else
            {
                m_soldiers.Add(sid, Soldier.CreateEntity(sid).BytesRead(data));
            }
        }
        CMDCenter.DispatchAsynCmd("Soldier_UpdateBatch", 0);
    }

    /// <summary>
    /// Same entry format as SubBytesRead, but it also refreshes the player's status properties
    /// before notifying, since changed counts change power.
    /// </summary>
    public void ResetPartBytesRead(ByteArray data)
    {
        int count = data.ReadUInt8();//size

        for (int i = 0; i < count; ++i)
        {
            ushort sid = data.ReadUInt16();
            if (m_soldiers.ContainsKey(sid))
            {
                m_soldiers[sid].BytesRead(data);
            }
            else
            {
                m_soldiers.Add(sid, Soldier.CreateEntity(sid).BytesRead(data));
            }
        }
        //重新计算战力
        Player.Instance.UpdateStatusProperty(false, false, false);
        CMDCenter.DispatchAsynCmd("Soldier_UpdateBatch", 0);
    }

    /// <summary>
    /// Rereads the whole soldier store through the inherited BytesRead, then refreshes status and
    /// notifies in the same way as ResetPartBytesRead.
    /// </summary>
    public void ResetBytesRead(ByteArray data)
    {
        BytesRead(data);
        //重新计算战力
        Player.Instance.UpdateStatusProperty(false, false, false);
        CMDCenter.DispatchAsynCmd("Soldier_UpdateBatch", 0);
    }
} 
