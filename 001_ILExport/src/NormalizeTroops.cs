/*
 * Models one troop slot, holding three hero IDs (lead at index 0, two sub-leaders) and three
 * preset soldier IDs, which are read from a byte stream after the base troop data. Count, power,
 * capacity and gather speed each take one of two paths. When QueueID is nonzero they use the base
 * class's m_soldiers; otherwise they build soldiers from the presets, capped by per-type maxima
 * drawn from player, lead and sub-leader properties. The setters write the arrays and then
 * dispatch "Troops_Update" with the troop ID. The name comes from the cached field, else from
 * player-stored JSON keyed by ID, else from a translated default.
 */
using Core;
using LitJson;
using System;
using System.Collections.Generic;
using HotIL.Generated;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// 部队
/// </summary>
public class NormalizeTroops : BaseTroops
{
    public const byte MAX_NAME_LEN = 10;             // 部队名最大长度
    public const int Main_Leader = 0;                 // 部队编排：武将1 位置 0  主将 
    public const int Sub_Leader_1 = 1;                // 部队编排：武将2  位置1  副将 
    public const int Sub_Leader_2 = 2;                // 部队编排：武将3  位置2  副将 


    /// <summary>
    /// Always three entries, filled in order by BytesRead; GetLeader, Leader and SubLeaders all
    /// read them by position.
    /// </summary>
    private ushort[] m_heroSids;                                              // 当前部队设置上将雷和副将id 如果当前未上阵id为零
    /// <summary>
    /// GetPresetSoldier looks up a slot by each soldier's config type, not by its index.
    /// </summary>
    private ushort[] m_presetSoldier;                                         // 部队出征预设部队下标 = type - 1  如果为0 则无兵种出征
                                                                              //预设出征类型  1.普陆 2.弓弩 3.重骑
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte tw;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int tx;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool ty;
    protected string m_name;

    /// <summary>
    /// Assigned only in the constructor, and used as the key for the stored name and in update
    /// dispatches.
    /// </summary>
    public byte ID
    {
        private set { tw = value; }
        get { return tw; }
    }

    /// <summary>
    /// A nonzero value counts as in battle for IsBattle, and that switches every stat method to the
    /// deployed soldiers.
    /// </summary>
    public int QueueID
    {
        set { tx = value; }
        get { return tx; }
    }
    public bool AutoAdd
    {
        set { ty = value; }
        get { return ty; }
    }

    public NormalizeTroops(byte id)
    {
        m_heroSids = new ushort[3];
        m_presetSoldier = new ushort[3];
        m_name = null;
        ID = id;
    }
    /// <summary>
    /// Name
    /// </summary>
    public string Name
    {
        get
        {
            // A name that was set in this session wins, so the player data is not read again.
            if (!string.IsNullOrEmpty(m_name))
            {
                return m_name;
            }
            else
            {
                JsonData data = LocalUserData.Instance.GetPlayerJsonData("troopsName");
                string key = ID.ToString();
                // Stored names are a JSON object keyed by the ID as a string; with no entry, a
                // translated default keyed by an offset of the ID is used.
                if (data != null && data.ContainsKey(key))
                {
                    return (string)data[key];
                }
                else
                    return Language.Trans("##" + (1489 + ID));
            }
        }
        set
        {
            // Same-value and empty names are ignored; because m_name starts null, the first
            // non-empty set always writes.
            if (value == m_name || string.IsNullOrEmpty(value)) return;
            JsonData data = LocalUserData.Instance.GetPlayerJsonData("troopsName");
            string key = ID.ToString();
            // When nothing is stored yet, a fresh object is created that holds only this troop's
            // key.
            if (data != null)
            {
                data[key] = value;
            }
            else
            {
                data = new LitJson.JsonData();
                data[key] = value;
            }
            LocalUserData.Instance.SavePlayerData("troopsName", data);
            // Cached only after the save, so the getter returns it directly from then on.
            m_name = value;
        }
    }
    /// <summary>
    /// 是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpen()
    {
        // Open when the ID is no higher than the player's TroopsCountAdd value; for example, a
        // value of 2 opens IDs up to 2.
        return (decimal)ID <= Player.Instance.Property.GetValue(StatusPropertyType.TroopsCountAdd);
    }
    /// <summary>
    /// 是否正在战斗
    /// </summary>
    /// <returns></returns>
    public bool IsBattle()
    {
        return QueueID != 0;
    }
    /// <summary>
    /// 是否可用
    /// </summary>
    /// <returns></returns>
    public bool IsEnable()
    {
        // Usable only with a lead hero and at least one preset soldier; sub-leaders alone are not
        // enough.
        if (m_heroSids[0] == 0)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < m_presetSoldier.Length; i++)
            {
                if (m_presetSoldier[i] > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// 是否为空
    /// </summary>
    /// <returns></returns>
    public bool IsNull()
    {
        // True only when all six hero and preset slots are zero.
        for (int i = 0; i < m_heroSids.Length; i++)
        {
            if (m_heroSids[i] != 0)
            {
                return false;
            }
        }
        for (int i = 0; i < m_presetSoldier.Length; i++)
        {
            if (m_presetSoldier[i] != 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 该队伍是否超过兵力上限
    /// </summary>
    public bool TroopsLargeHalf()
    {
        return true;
    }
    /// <summary>
    /// 设置出征类型对应兵id
    /// </summary>
    /// <param name="m_sid">1.普陆 兵种id</param>
    /// <param name="c_sid">2.弓弩 兵种id</param>
    /// <param name="a_sid">3.重骑 兵种id</param>
    public void SetPresetSoldier(ushort m_sid, ushort c_sid, ushort a_sid)
    {
        // Stored by position, with no check that each ID's config type matches its slot.
        m_presetSoldier[0] = m_sid;
        m_presetSoldier[1] = c_sid;
        m_presetSoldier[2] = a_sid;
       

        // Every setter dispatches this command with the troop ID, so listeners can refresh.
        CMDCenter.DispatchAsynCmd("Troops_Update", 0, ID);
    }
    /// <summary>
    /// 设置预设兵种
    /// </summary>
    /// <param name="sid"></param>
    public void SetPresetSildier(ushort sid)
    {
        // Picks the slot from the soldier's config type; other type values change nothing but
        // still dispatch.
        switch (Soldier.GetConfig(sid).type)
        {
            case 1:
                m_presetSoldier[0] = sid;
                break;
            case 2:
                m_presetSoldier[1] = sid;
                break;
            case 3:
                m_presetSoldier[2] = sid;
                break;
        }

        CMDCenter.DispatchAsynCmd("Troops_Update", 0, ID);
    }

    /// <summary>
    /// 设置将领
    /// </summary>
    /// <param name="index"></param>
    /// <param name="sid"></param>
    public void SetLeader(byte index, ushort sid)
    {
        // The index follows Main_Leader, Sub_Leader_1 and Sub_Leader_2.
        m_heroSids[index] = sid;
        CMDCenter.DispatchAsynCmd("Troops_Update", 0, ID);
    }
    /// <summary>
    /// 获取当前预设兵种详细
    /// </summary>
    /// <param name="type"> 1.普陆 2.弓弩 3.重骑</param>
    /// <returns></returns>
    public Soldier GetPresetSoldier(byte type)
    {
        for (int i = 0; i < m_presetSoldier.Length; i++)
        {
            // Uses the first non-empty slot whose config type matches, and returns a new entity
            // whose count is the lesser of owned and allowed; for example, 1500 owned with a max
            // of 1200 gives 1200.
            if (m_presetSoldier[i] > 0 && Soldier.GetConfig(m_presetSoldier[i]).type == type)
            {
                int count = Player.Instance.BattalionMgr.GetSoldierCount(m_presetSoldier[i]);
                int max = GetMaxCount(type);
                Soldier soldier = Soldier.CreateEntity(m_presetSoldier[i]);
                soldier.Count = count > max ? max : count;
                return soldier;
            }
        }
        return null;
    }

    /// <summary>
    /// 返回一份预设兵种的copy数组
    /// </summary>
    /// <returns></returns>
    public ushort[] GetPresetSoldiers()
    {
        // Callers get a copy, so changing it does not touch the presets.
        ushort[] temp = new ushort[m_presetSoldier.Length];
        m_presetSoldier.CopyTo(temp, 0);
        return temp;
    }
    public override int GetCount()
    {
        // A deployed troop reports the base count; otherwise the capped preset counts are summed.
        if (IsBattle())
        {
            return base.GetCount();
        }
        else
        {
            int count = 0;
            byte[] datas = { Soldier.Bubing, Soldier.Qibing, Soldier.Paobing };
            for (int i = 0; i < datas.Length; i++)
            {
                Soldier soldier = GetPresetSoldier(datas[i]);
                if (soldier != null)
                {
                    count += soldier.Count;
                }
            }
            return count;
        }
    }
    public int GetPower()
    {
        // A troop that fails IsEnable reports zero even while deployed.
        if (!IsEnable())
        {
            return 0;
        }

        decimal power = 0;
        if (IsBattle())
        {
            foreach (KeyValuePair<ushort, Soldier> kv in m_soldiers)
            {
                // Each soldier's power for this troop is multiplied by its count, summed in
                // decimal, then truncated to int.
                power += kv.Value.GetPower(this) * kv.Value.Count;
            }
        }
        else
        {
            byte[] datas = { Soldier.Bubing, Soldier.Qibing, Soldier.Paobing };
            for (int i = 0; i < datas.Length; i++)
            {
                Soldier soldier = GetPresetSoldier(datas[i]);
                if (soldier != null)
                {
                    power += soldier.GetPower(this) * soldier.Count;
                }
            }
        }
        return (int)power;
    }
    /// <summary>
    /// 队伍主将信息
    /// </summary>
    public Hero Leader
    {
        get
        {
            // An empty lead slot gives null without asking the hero manager.
            if (m_heroSids[0] == 0) return null;
            return Player.Instance.HeroMgr.GetHero(m_heroSids[0]);
        }
    }
    /// <summary>
    /// 队伍副将信息
    /// </summary>
    public List<Hero> SubLeaders
    {
        get
        {
            // Always returns two entries, null for an empty slot, so each position matches its
            // slot.
            List<Hero> heros = new List<Hero>(m_heroSids.Length - 1);
            for (int i = 1; i < m_heroSids.Length; i++)
            {
                if (m_heroSids[i] == 0)
                {
                    heros.Add(null);
                }
                else
                {
                    heros.Add(Player.Instance.HeroMgr.GetHero(m_heroSids[i]));
                }

            }
            return heros;
        }
    }
    /// <summary>
    /// 是否包含指定武将
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public bool ContainsHero(ushort sid)
    {
        for (int i = 0; i < m_heroSids.Length; i++)
        {
            // The nonzero check means asking for ID 0 returns false even when slots are empty.
            if (m_heroSids[i] != 0 && m_heroSids[i] == sid)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取 所有武将id
    /// </summary>
    /// <returns></returns>
    public List<ushort> GetLeaderSids() { return new List<ushort>(m_heroSids); }
    /// <summary>
    /// 获取指定位置上的将领（0.主将 1.副将1 2.副将2）
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Hero GetLeader(int index)
    {
        // An index past the last slot, or an empty slot, gives null.
        if (index < m_heroSids.Length)
        {
            if (m_heroSids[index] != 0)
            {
                return Player.Instance.HeroMgr.GetHero(m_heroSids[index]);
            }
        }
        return null;
    }
    /// <summary>
    /// 获取该队伍最大兵力数
    /// </summary>
    public int GetMaxCount()
    {
        // Without a lead the total is 0; otherwise it is the sum of the three per-type maxima.
        if (m_heroSids[0] == 0)
        {
            return 0;
        }
        return GetMaxCount(Soldier.Bubing) + GetMaxCount(Soldier.Qibing) + GetMaxCount(Soldier.Paobing);
    }
    /// <summary>
    /// 获取指定兵种当前队伍最大兵力数
    /// </summary>
    /// <param name="soldierType">兵种类型 Soldier.TYPE_x</param>
    /// <returns></returns>
    public int GetMaxCount(byte soldierType)
    {
        // Without a lead every type's maximum is 0, whatever the sub-leaders hold.
        if (m_heroSids[0] == 0)
        {
            return 0;
        }
        decimal maxCount = 0;
        // Player properties plus those of the lead and of each sub-leader; e.g. ArmyAdd 1000 and
        // M_ArmyAdd 200 give 1200 for Bubing. An unknown type gets ArmyAdd alone.
        StatusPropertyCollect statsProps = Player.Instance.Property;
        Hero leader = Leader;
        if (leader != null)
        {
            statsProps += leader.GetAllProperty();
        }
        List<Hero> subLeaders = SubLeaders;
        for (int i = 0; i < subLeaders.Count; i++)
        {
            if (subLeaders[i] != null)
            {
                statsProps += subLeaders[i].GetAllProperty();
            }
        }
        maxCount = statsProps.GetValue(StatusPropertyType.ArmyAdd);
        switch (soldierType)
        {
            case Soldier.Bubing:
                // Only these three types get a type-specific bonus on top of ArmyAdd.
                maxCount += statsProps.GetValue(StatusPropertyType.M_ArmyAdd);
                break;
            case Soldier.Qibing:
                maxCount += statsProps.GetValue(StatusPropertyType.C_ArmyAdd);
                break;
            case Soldier.Paobing:
                maxCount += statsProps.GetValue(StatusPropertyType.A_ArmyAdd);
                break;
        }
        return (int)maxCount;
    }

    public int GetAttack()
    {
        decimal attack = 0;
        for (int i = 0; i < m_heroSids.Length; i++)
        {
            if (m_heroSids[i] != 0)
            {
                // Sums Attack over filled slots only, so an empty slot adds nothing; truncated to
                // int.
                attack += GetLeader(i).Attack;
            }
        }
        return (int)attack;
    }
    public int GetDefense()
    {
        decimal defense = 0;
        for (int i = 0; i < m_heroSids.Length; i++)
        {
            if (m_heroSids[i] != 0)
            {
                // Sums Defense in the same way as GetAttack.
                defense += GetLeader(i).Defense;
            }
        }
        return (int)defense;
    }
    /// <summary>
    ///   资源容量
    /// </summary>
    public int GetResourceCapacity()
    {
        if (!IsEnable())
        {
            return 0;
        }
        decimal capacity = 0;
        // Adds the player's properties to the lead's alone; sub-leaders do not count here.
        StatusPropertyCollect playerStatusProps = Player.Instance.Property + GetAllStatusProperty();

        if (IsBattle())
        {
            foreach (var item in m_soldiers)
            {
                // For example, 100 soldiers of capacity 10 with M_CapUp 0.2 give 1200.
                decimal temp = item.Value.Count * item.Value.Capacity;
                switch (item.Value.type)
                {
                    case Soldier.Bubing:
                        temp *= decimal.One + playerStatusProps.GetValue(StatusPropertyType.M_CapUp); break;
                    case Soldier.Qibing:
                        temp *= decimal.One + playerStatusProps.GetValue(StatusPropertyType.C_CapUp); break;
                    case Soldier.Paobing:
                        temp *= decimal.One + playerStatusProps.GetValue(StatusPropertyType.A_CapUp); break;
                }
                capacity += temp;
            }
        }
        else
        {
            byte[] datas = { Soldier.Bubing, Soldier.Qibing, Soldier.Paobing };
            for (int i = 0; i < datas.Length; i++)
            {
                Soldier soldier = GetPresetSoldier(datas[i]);
                if (soldier != null)
                {
                    decimal temp = soldier.Count * soldier.Capacity;
                    switch (soldier.type)
                    {
                        case Soldier.Bubing:
                            temp *= decimal.One + playerStatusProps.GetValue(StatusPropertyType.M_CapUp); break;
                        case Soldier.Qibing:
                            temp *= decimal.One + playerStatusProps.GetValue(StatusPropertyType.C_CapUp); break;
                        case Soldier.Paobing:
                            temp *= decimal.One + playerStatusProps.GetValue(StatusPropertyType.A_CapUp); break;
                    }

                    capacity += temp;
                }
            }
        }
        // Then the total gets the shared bonuses; with ArmyCapUp 0.1 and FarmAndCapacityUp 0, the
        // 1200 above becomes 1320.
        capacity *= decimal.One + playerStatusProps.GetValue(StatusPropertyType.ArmyCapUp) + playerStatusProps.GetValue(StatusPropertyType.FarmAndCapacityUp);
        return (int)capacity;
    }
    /// <summary>
    /// 采集速率
    /// </summary>
    /// <returns></returns>
    public decimal GetFarmSpeed(decimal addValue = 0)
    {
        int GatherSum = 0;
        int count = 0;
        if (IsBattle())
        {
            foreach (var item in m_soldiers)
            {
                GatherSum += item.Value.Gather * item.Value.Count;
                count += item.Value.Count;
            }
        }
        else
        {
            byte[] datas = { Soldier.Bubing, Soldier.Qibing, Soldier.Paobing };
            for (int i = 0; i < datas.Length; i++)
            {
                Soldier soldier = GetPresetSoldier(datas[i]);
                if (soldier != null)
                {
                    GatherSum += (soldier.Gather * soldier.Count);
                    count += soldier.Count;
                }
            }

        }

        // This is a count-weighted mean gather; for example, 100 soldiers at 4 and 50 at 10 give
        // 900/150 = 6, and with no soldiers it is 0.
        decimal gather = count == 0 ? decimal.Zero : (decimal)GatherSum / (decimal)count;
        StatusPropertyCollect heroProp = Player.Instance.Property + GetAllStatusProperty();
        // addValue is added straight into the multiplier; for example, FarmSpeedUp 0.5 with no
        // other bonus turns 6 into 9.
        decimal rate = decimal.One + heroProp.GetValue(StatusPropertyType.FarmSpeedUp) + heroProp.GetValue(StatusPropertyType.FarmAndCapacityUp) + addValue;
        gather *= rate;
        return gather;
    }
    /// <summary>
    /// 获取行军时间
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public int GetMarchTime(MapDataBase data)
    {
        // Straight-line distance from the player's world position to the target, scaled by 1000
        // and truncated to int.
        Vector2 v2 = new Vector2((float)(Player.Instance.WorldX - data.X), (float)(Player.Instance.WorldY - data.Y));
        int dis = (int)(v2.magnitude * 1000);
        int ms = GetMarchingSpeed(data.DataType == MapDataBase.MapDataType.NPC);
        // A troop without a lead has speed 0 and is given a march time of 0.
        if (ms == 0) return 0;
        // NPC targets divide by speed times 2.5; for example, distance 5000 at speed 100 gives 20
        // for an NPC and 50 otherwise, using integer division.
        return dis / (int)(ms * (data.DataType == MapDataBase.MapDataType.NPC ? 2.5f : 1f));
    }
    /// <summary>
    /// 获取队伍行军速度 km/h
    /// </summary>
    /// <param name="isNpc"> 必须是玩家 </param>
    /// <returns></returns>
    public int GetMarchingSpeed(bool isNpc = false)
    {
        Hero leader = Leader;
        if (leader == null)
        {
            return 0;
        }

        StatusPropertyCollect state = Player.Instance.Property + GetAllStatusProperty();
        // For example, t_speed 100 with ArmySpeedUp 0.2 and, for NPCs, ArmyPVESpeedUp 0.3 gives
        // 150.
        decimal rate = decimal.One +
                             state.GetValue(StatusPropertyType.ArmySpeedUp) +
                             (isNpc ? state.GetValue(StatusPropertyType.ArmyPVESpeedUp) : decimal.Zero);
        decimal speed = (decimal)leader.t_speed * rate;
        return (int)speed;
    }
    /// <summary>
    /// 获取所有属性加成
    /// </summary>
    /// <returns></returns>
    public StatusPropertyCollect GetAllStatusProperty()
    {
        // Only the lead's properties count; with no lead an empty collection is returned.
        var leader = Leader;
        if (leader != null)
        {
            return leader.GetAllProperty();
        }
        return new StatusPropertyCollect();
    }
    /// <summary>
    /// 获取要用来展示的数值
    /// </summary>
    /// <returns></returns>
    public StatusPropertyCollect GetShowStatusProperty()
    {
        StatusPropertyCollect c = new StatusPropertyCollect();
        var leader = Leader;
        if (leader != null)
        {
            c += leader.GetShowProperty();
        }
        // Clears the lead's own ArmyAdd by adding its negative raw value, then adds the troop's
        // full max count.
        c.Add(StatusPropertyType.ArmyAdd, -c.GetRawValue(StatusPropertyType.ArmyAdd));
        c.Add(StatusPropertyType.ArmyAdd, GetMaxCount());
        // The leader's own HeroAttack is replaced by the summed attack of all heroes; the same is
        // done for defence below.
        c.Add(StatusPropertyType.HeroAttack, -c.GetRawValue(StatusPropertyType.HeroAttack));
        c.Add(StatusPropertyType.HeroAttack, GetAttack());
        c.Add(StatusPropertyType.HeroDefense, -c.GetRawValue(StatusPropertyType.HeroDefense));
        c.Add(StatusPropertyType.HeroDefense, GetDefense());
        return c;
    }

    public override void BytesRead(ByteArray data)
    {
        // Read order is base data, a 32-bit queue ID, three hero IDs, then three preset soldier
        // IDs, and it must match the stream's layout.
        base.BytesRead(data);
        QueueID = data.ReadInt32();
        for (int i = 0; i < 3; i++)
        {
            m_heroSids[i] = data.ReadUInt16();
        }
        for (int i = 0; i < 3; i++)
        {
            m_presetSoldier[i] = data.ReadUInt16();
        }
    }
}
