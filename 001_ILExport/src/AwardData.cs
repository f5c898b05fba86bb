/*
 * Holds one reward bundle, made of resource amounts, gold, betting coins, hero experience, props,
 * soldiers, equipment and heroes. It is filled either from config text through Init or from a
 * binary message through BytesRead. UnpackAward applies the bundle to the player. GetAllAward
 * turns it into icon entries for display. The + operator merges two bundles into a new one and may
 * reuse the operands' arrays and entries, so changing a merged result can touch the originals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;

/// <summary>
/// 奖励数据
/// </summary>
public class AwardData : BaseConfig<AwardData, AwardFactory>
{
    /// <summary>
    /// Mask bits read by BytesRead. Each set bit means the matching value follows in the stream.
    /// </summary>
    protected const int COIN = 0x0002;
    protected const int WOOD = 0x0004;
    protected const int IRON = 0x0008;
    protected const int SILVER = 0x0010;
    protected const int HEROEXP = 0x0020;
    protected const int PROP = 0x0100;
    protected const int SOLIDER = 0x0200;
    protected const int CONTRIBUTION = 0x400;
    protected const int VIP_POINT = 0x800;
    protected const int ENERGY_POINT = 0x1000;
    protected const int EQUIP = 0x10000;
    protected const int HERO = 0x20000;
    protected const int SUBGOLD = 0x40000;
    protected const int BET = 0x80000;

    protected string t_resources;
    protected int[] m_resources = null;

    protected int subGold;
    protected int bet;

    protected int legionCoin; //无配置配置

    protected string t_props;
    protected Prop[] m_props = null;

    protected string t_soldiers;
    protected Soldier[] m_soldiers = null;

    protected string t_equips;
    protected HeroEquip[] m_equips = null;

    protected string t_heros;
    protected Hero[] m_heros = null;
    protected int[] m_heroExp = null;
    /// <summary>
    /// m_heroExp is a flat array of (sid, exp) pairs. The method returns the exp of the first pair
    /// whose sid matches, or 0 when there is no match or no array. Example: {5,100,7,30} with sid 7
    /// returns 30.
    /// </summary>
    public int GetHeroExp(UInt16 sid)
    {
        if (m_heroExp == null)
        {
            return 0;
        }
        for (int i = 0; i < m_heroExp.Length; i += 2)
        {
            if (m_heroExp[i] == sid)
            {
                return m_heroExp[i + 1];
            }
        }
        return 0;
    }

    public void UnpackAward()
    {
        Player player = Player.Instance;
        // Slots 0 to 3 go to UpdateSource in BytesRead order: coin, wood, iron, silver. Slot 4,
        // the contribution value, is applied as legion honor, and only while the player is in a
        // legion.
        if (m_resources != null)
        {
            Debug.LogFormat("奖励，金币:{0}  木矿：{1}  铁矿：{2}  银币{3}", m_resources[0], m_resources[1], m_resources[2], m_resources[3]);
            player.UpdateSource(m_resources[0], m_resources[1], m_resources[2], m_resources[3]);
            if (m_resources[4] > 0 && player.IsInLegion())
            {
                player.LegionMgr.Self.SelfMemberInfo.UpdateHonor(m_resources[4]);
            }
        }
        if (subGold > 0)
        {
            player.SetSubGold(subGold);
        }
        if(bet > 0)
        {
            GamblingManager.Instance.SetGamblingCion(bet);
        }
        if (m_props != null)
        {
            player.PropMgr.UpdateProp(m_props);
        }
        if (m_soldiers != null)
        {
            player.BattalionMgr.AddSoldiers(m_soldiers);
        }
        // This null check guards the whole for loop below it. Each hero is added by sid, so the
        // Hero entities created in Init or BytesRead serve only as sid carriers here.
        if (m_heros != null)
		for (int i = 0; i < m_heros.Length; i++)
        {
            Player.Instance.HeroMgr.AddHero(m_heros[i].Sid);
        }
        // Experience goes only to heroes the player already owns. Pairs for unknown sids are
        // skipped, and duplicate sids each add their amount.
        if (m_heroExp != null)
        {
            for (int i = 0; i < m_heroExp.Length; i += 2)
            {
                Hero hero = player.HeroMgr.GetHero((ushort)m_heroExp[i]);
                if (hero != null)
                {
                    hero.AddExp(m_heroExp[i + 1]);
                }
            }
        }
    }

    /// <summary>
    /// 获取奖励信息
    /// </summary>
    /// <returns></returns>
    public List<IDataDisplayIcon> GetAllAward()
    {
        // Each resource slot with a positive value becomes a Prop whose sid is 65000 plus the slot
        // index. Gold, legion coin and bets use the fixed sids that follow. Example: m_resources
        // {100,0,50} gives two entries, 65000 with Count 100 and 65002 with Count 50. Hero
        // experience is not listed.
        List<IDataDisplayIcon> listData = new List<IDataDisplayIcon>(); 
              
        //资源
        UInt16[] resSids = { 65000, 65001, 65002, 65003, 65004, 65005, 65006 };
        
        Prop propTemp = null;

        if (m_resources != null)
        {
            for (int i = 0; i < m_resources.Length; i++)
            {
                if (m_resources[i] > 0)
                {
                    propTemp = Prop.CreateEntity(resSids[i]);
                    propTemp.Count = m_resources[i];
                    listData.Add(propTemp);
                }
            }
        }

        //表现
        if (subGold > 0)
        {
            propTemp = Prop.CreateEntity((UInt16)65007);
            propTemp.Count = subGold;
            listData.Add(propTemp);
        }

        //军团币
        if (legionCoin > 0)
        {
            propTemp = Prop.CreateEntity((UInt16)65008);
            propTemp.Count = legionCoin;
            listData.Add(propTemp);
        }
        //赌币
        if(bet > 0)
        {
            propTemp = Prop.CreateEntity((UInt16)65009);
            propTemp.Count = bet;
            listData.Add(propTemp);
        }

        //物品
        if (m_props != null)
        {
            // The stored Prop, Soldier, HeroEquip and Hero instances are added directly, without
            // copies.
            listData.AddRange(m_props);
        }

        //士兵
        
        if (m_soldiers != null)
        {
            listData.AddRange(m_soldiers);
        }

        if (m_equips != null)
        {
            listData.AddRange(m_equips);
        }
        
        //武将
        if (m_heros != null)
        {
            listData.AddRange(m_heros);
        }

        return listData;
    }

    //是否有道具
    public bool IsHasProp(UInt16 propSid)
    {

        if (m_props == null)
            return false;

        for (int i = 0; i < m_props.Length; i++)
        {
            if (m_props[i].Sid == propSid)
                return true;
        }
        return false;
    }

    /// <summary>
    /// ParseIntArr turns each config string into a flat int array. Props, soldiers and equips read
    /// it as (sid, count) pairs. Example: {1001,5,1002,3} gives two props with Counts 5 and 3.
    /// Heroes read it as a plain list of sids.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if (!String.IsNullOrEmpty(t_resources))
        {
            m_resources = ConfigUtils.ParseIntArr(t_resources);
        }

        if (!String.IsNullOrEmpty(t_props))
        {
            int[] propsArray = ConfigUtils.ParseIntArr(t_props);
            m_props = new Prop[propsArray.Length / 2];
            for (int prop = 0; prop < propsArray.Length; prop += 2)
            {
                m_props[prop / 2] = Prop.CreateEntity((UInt16)propsArray[prop]);
                m_props[prop / 2].Count = propsArray[prop + 1];
            }
        }

        if (!String.IsNullOrEmpty(t_soldiers))
        {
            int[] soldierArray = ConfigUtils.ParseIntArr(t_soldiers);
            m_soldiers = new Soldier[soldierArray.Length / 2];
            for (int soldier = 0; soldier < soldierArray.Length; soldier += 2)
            {
                m_soldiers[soldier / 2] = Soldier.CreateEntity((UInt16)soldierArray[soldier]);
                m_soldiers[soldier / 2].Count = soldierArray[soldier + 1];
            }
        }

        if (!String.IsNullOrEmpty(t_equips))
        {
            int[] equipArray = ConfigUtils.ParseIntArr(t_equips);
            m_equips = new HeroEquip[equipArray.Length / 2];
            for (int equip = 0; equip < equipArray.Length; equip += 2)
            {
                m_equips[equip / 2] = HeroEquip.CreateEntity((UInt16)equipArray[equip]);
                m_equips[equip / 2].Count = equipArray[equip + 1];
            }
        }

        if (!String.IsNullOrEmpty(t_heros))
        {
            int[] heroArray = ConfigUtils.ParseIntArr(t_heros);
            m_heros = new Hero[heroArray.Length];
            for (int hero = 0; hero < heroArray.Length; hero++)
            {
                m_heros[hero] = Hero.CreateEntity((UInt16)heroArray[hero]);
            }
        }
    }

    /// <summary>
    /// Every array starts null, and each consumer treats null as "none of this kind".
    /// </summary>
    public AwardData()
    {
        m_resources = null;
        m_props = null;
        m_soldiers = null;
        t_equips = null;
        m_equips = null;
        t_heros = null;
        m_heroExp = null;
    }

    /// <summary>
    /// Fields must be read in exactly this order: resources, gold, bet, hero exp, props, soldiers,
    /// equips, heroes. Each value is present only if its mask bit is set. The method returns this
    /// so the call can be chained.
    /// </summary>
    public AwardData BytesRead(ByteArray data)
    {
        int mask = data.ReadInt32();
        // The array always has 7 slots, even when no resource bit is set. Missing resources stay
        // 0. Example: mask 0x000A (COIN|IRON) reads two ints, into slots 0 and 2.
        m_resources = new int[7];
        int[] mas = { COIN, WOOD, IRON, SILVER, CONTRIBUTION, VIP_POINT, ENERGY_POINT };
        for (int i = 0; i < mas.Length; i++)
        {
            if ((mask & mas[i]) != 0)
                m_resources[i] = data.ReadInt32();
        }
        if ((mask & SUBGOLD) != 0)
            subGold = data.ReadInt32();
        if ((mask & BET) != 0)
            bet = data.ReadInt32();
        if ((mask & HEROEXP) != 0)
        {
            // This count byte is the number of ints, not pairs. Each step reads a ushort sid and
            // an int32 exp, so a count of 4 reads 2 pairs.
            byte count = data.ReadUInt8();
            m_heroExp = new int[count];
            for (int i = 0; i < count; i += 2)
            {
                m_heroExp[i] = data.ReadUInt16();
                m_heroExp[i + 1] = data.ReadInt32();
            }
        }
        if ((mask & PROP) != 0)
        {
            // Props and soldiers use the same convention: the count is twice the number of
            // entries, and each entry is a ushort sid followed by an int32 Count.
            byte count = data.ReadUInt8();
            m_props = new Prop[count / 2];
            for (int i = 0; i < count; i += 2)
            {
                m_props[i / 2] = Prop.CreateEntity(data.ReadUInt16());
                m_props[i / 2].Count = data.ReadInt32();
            }
        }
        if ((mask & SOLIDER) != 0)
        {
            byte count = data.ReadUInt8();
            m_soldiers = new Soldier[count / 2];
            for (int i = 0; i < count; i += 2)
            {
                m_soldiers[i / 2] = Soldier.CreateEntity(data.ReadUInt16());
                m_soldiers[i / 2].Count = data.ReadInt32();
            }
        }
        if ((mask & EQUIP) != 0)
        {
            // For equipment and heroes the count byte is the number of entries, and each entry is
            // only a ushort sid with no Count.
            byte cout = data.ReadUInt8();
            m_equips = new HeroEquip[cout];
            for (int i = 0; i < cout; i++)
            {
                m_equips[i] = HeroEquip.CreateEntity(data.ReadUInt16());
            }
        }
        if ((mask & HERO) != 0)
        {
            byte coount = data.ReadUInt8();
            m_heros = new Hero[coount];
            for (int i = 0; i < coount; i++)
            {
                m_heros[i] = Hero.CreateEntity(data.ReadUInt16());
            }
        }
        return this;
    }

    public static AwardData operator +(AwardData data1, AwardData data2)
    {
        // The casts to object force a reference check, so any == overload on the type is bypassed.
        // If both operands are null the result is a new empty bundle. If only one is null, that
        // other instance itself is returned.
        if ((object)data1 == null)
        {
            return (object)data2 == null ? new AwardData() : data2;
        }
        else if ((object)data2 == null)
        {
            return data1;
        }
        else {
            AwardData data = new AwardData();

            // The merged result reuses the operands' Prop instances; a sid found in both gets a copy,
            // so adding the Counts leaves data1's entries as they were.
            Dictionary<ushort, Prop> props = new Dictionary<ushort, Prop>();
            if (data1.m_props != null)
            {
                foreach (var item in data1.m_props)
                {
                    props.Add(item.Sid, item);
                }
            }
            if (data2.m_props != null)
                foreach (var item in data2.m_props)
                {
                    if (props.ContainsKey(item.Sid))
                    {
                        props[item.Sid] = (Prop)props[item.Sid].Clone();
                        props[item.Sid].Count += item.Count;
                    }
                    else
                    {
                        props.Add(item.Sid, item);
                    }
                }
            data.m_props = props.Values.ToArray();

            // When one side has no resources, the result shares the other side's array rather than
            // a copy. Example of summing: {10,20} + {1,2,3} gives {11,22,3}.
            if (data1.m_resources == null)
            {
                data.m_resources = data2.m_resources;
            }
            else if (data2.m_resources == null)
            {
                data.m_resources = data1.m_resources;
            }
            else
            {
                // Summing is sized by the longer operand; a slot the shorter one lacks counts as 0.
                data.m_resources = new int[Math.Max(data1.m_resources.Length, data2.m_resources.Length)];
                for (int i = 0; i < data.m_resources.Length; i++)
                {
                    data.m_resources[i] = (i < data1.m_resources.Length ? data1.m_resources[i] : 0) + (i < data2.m_resources.Length ? data2.m_resources[i] : 0);
                }
            }

            data.subGold = data1.subGold + data2.subGold;
            data.bet = data1.bet + data2.bet;
            data.legionCoin = data1.legionCoin + data2.legionCoin;
            // Hero experience is concatenated, not merged by sid. {5,100} + {5,50} gives
            // {5,100,5,50}. GetHeroExp then returns 100, while UnpackAward applies both amounts.
            data.m_heroExp = (data1.m_heroExp ?? new int[0]).Concat(data2.m_heroExp ?? new int[0]).ToArray();
            //soldiers
            Dictionary<ushort, Soldier> soldiers = new Dictionary<ushort, Soldier>();
            if (data1.m_soldiers != null)
            {
                foreach (var item in data1.m_soldiers)
                {
                    soldiers.Add(item.Sid, item);
                }
            }
            // Soldiers merge the same way as props: a sid present in both operands gets a cloned
            // entry with the Counts added.
            if (data2.m_soldiers != null)
                foreach (var item in data2.m_soldiers)
                {
                    if (soldiers.ContainsKey(item.Sid))
                    {
                        soldiers[item.Sid] = (Soldier)soldiers[item.Sid].Clone();
                        soldiers[item.Sid].Count += item.Count;
                    }
                    else
                    {
                        soldiers.Add(item.Sid, item);
                    }
                }
            data.m_soldiers = soldiers.Values.ToArray();

            //equips
            List<HeroEquip> equips = new List<HeroEquip>();
            if (data1.m_equips != null)
                equips.AddRange(data1.m_equips);
            if (data2.m_equips != null)
                equips.AddRange(data2.m_equips);
            data.m_equips = equips.ToArray();

            List<Hero> heros = new List<Hero>();
            if (data1.m_heros != null)
                heros.AddRange(data1.m_heros);
            if (data2.m_heros != null)
                heros.AddRange(data2.m_heros);
            data.m_heros = heros.ToArray();

            return data;
        }
    }

    /// <summary>
    /// 按资源等级给予资源，策划的需求.Ex：1-金币，木矿，铁矿；2-金币,银币；0-只有金币；
    /// </summary>
    /// <param name="value"></param>
    /// <param name="resIndexs"></param>
    /// <returns></returns>
    public AwardData AddResourcesByLevel(int value, params int[] resIndexs)
    {
        // This overwrites, not adds to, each listed resource slot, and it needs m_resources to be
        // already allocated. Example: value 500 with indices 0 and 3 sets slots 0 and 3 to 500.
        for (int i = 0; i < resIndexs.Length; i++)
            m_resources[resIndexs[i]] = value;

        return this;
    }
}
