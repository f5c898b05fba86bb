/*
 * Holds the player's equipment keyed by server ID and answers lookups by id, by type or as a
 * rating-sorted list. Both readers decode records made of a ushort config id followed by
 * HeroEquip.BytesRead. BytesRead replaces the whole set and UpdateBytesRead adds to it. Changes
 * are announced through CMDCenter events.
 */
using System.Collections.Generic;
using Core;

public class HeroEquipManager
{

    private Dictionary<int, HeroEquip> m_heroEquips;

    public HeroEquipManager()
    {
        m_heroEquips = new Dictionary<int, HeroEquip>();
    }

    public List<HeroEquip> GetEquipList()
    {
        List<HeroEquip> equips = new List<HeroEquip>(m_heroEquips.Values);
        equips.Sort((a,b) => {
            // Highest t_rating first; List.Sort is not stable, so items with equal ratings keep no
            // fixed order.
            return b.t_rating - a.t_rating;
        });
        return equips;
    }

    public void AddEquip(HeroEquip equip)
    {
        // Dictionary.Add throws if an equip with this ID is already held.
        m_heroEquips.Add(equip.ID, equip);
        CMDCenter.DispatchAsynCmd("Equip_Update", 0d);
    }

    public HeroEquip RemoveEquip(int id)
    {
        if (m_heroEquips.ContainsKey(id))
        {
            HeroEquip equip = m_heroEquips[id];
            m_heroEquips.Remove(id);
            // The event fires only when something was removed.
            CMDCenter.DispatchAsynCmd("EquipMgr_Remove", 0d);
            return equip;
        }
        return null;
    }

    public int GetEquipCount()
    {
        return m_heroEquips.Count;
    }


    /// <summary>
    /// 得到各个装备,使用的时候要判断是否为空
    /// </summary>
    /// <param name="id">装备ID</param>
    public HeroEquip GetEquip(int id)
    {
        if (m_heroEquips.ContainsKey(id))
        {
            return m_heroEquips[id];
        }
        return null;

    }

    /// <summary>
    /// 得到各个装备,使用的时候要判断是否为空
    /// </summary>
    /// <param name="temp">装备类型</param>
    public List<HeroEquip> GetEquip(byte temp)
    {
        // Type 0 means every type, sorted by rating; other types come back unsorted.
        if (temp == 0)
        {
            return GetEquipList();
        }
        List<HeroEquip> equips = new List<HeroEquip>();
        foreach (HeroEquip item in m_heroEquips.Values)
        {
            if (item.t_type == temp)
            {
                equips.Add(item);
            }
        }
        return equips;
    }

    public bool HadEquip(byte temp)
    {
        foreach (HeroEquip item in m_heroEquips.Values)
        {

            if (item.t_type == temp)
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateBytesRead(ByteArray data)
    {
        // An update has a one-byte signed count and keeps existing entries, unlike BytesRead.
        int length = data.ReadInt8();
        ushort resourceID = 0;
        for (int i = 0; i < length; i++)
        {
            resourceID = data.ReadUInt16();
            HeroEquip equip = BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(resourceID).BytesRead(data);
            m_heroEquips.Add(equip.ID, equip);
        }
        CMDCenter.DispatchAsynCmd("Equip_Update", 0d);
    }

    public void BytesRead(ByteArray data)
    {
        m_heroEquips.Clear();
        // A full load starts from empty and uses a two-byte count.
        int length = data.ReadInt16();
        ushort resourceID = 0;
        for (int i = 0; i < length; i++)
        {
            resourceID = data.ReadUInt16();
            HeroEquip equip = BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(resourceID).BytesRead(data);
            m_heroEquips.Add(equip.ID, equip);
        }
        CMDCenter.DispatchAsynCmd("Equip_Update", 0d);
    }
}
