/*
 * A Condition that also needs a legion level, a legion tech point total and minimum levels of
 * listed legion technologies. Init parses t_technology into pairs of technology id and level.
 * ParseCondition turns those pairs into condition cells, and TestTechnology checks them against
 * the player's own legion. IsOpen needs both the base checks and these legion checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;
//编写数据类时请带上 public class，并用中文注释，给类和变量添加上summary。

// for文 请使用--i
// if条件尽量亲切

public class LegionTechCondition : Condition
{
    protected readonly string t_technology;
    protected readonly byte t_legionLevel;
    protected readonly int t_legionTechPoint;

    /// <summary>
    /// Stays null when t_technology is null or empty; ParseCondition and TestTechnology then skip
    /// the technology checks.
    /// </summary>
    protected Pair<ushort, byte>[] m_technology = null;

    public byte LegionLevel
    {
        get
        {
            return t_legionLevel;
        }
    }

    public int LegionTechPoint
    {
        get
        {
            return t_legionTechPoint;
        }
    }

    public Pair<ushort, byte>[] TecConditions
    {
        get
        {
            return m_technology;
        }
    }

    public override void Init()
    {
        base.Init();

        if (!String.IsNullOrEmpty(t_technology))
        {
            // The values alternate technology id and required level, so [101, 3, 102, 5] becomes
            // the pairs (101, 3) and (102, 5).
            int[] values = ConfigUtils.ParseIntArr(t_technology);
            int size = values.Length;
            m_technology = new Pair<ushort, byte>[size / 2];
            for (int i = 0; i < size; i += 2)
            {
                m_technology[i / 2] = new Pair<ushort, byte>((ushort)values[i], (byte)values[i + 1]);
            }
        }
    }

    public override List<ConditionCell> ParseCondition()
    {
        List<ConditionCell> list = base.ParseCondition();

        // A legion level of 0 adds no cell, but the tech point cell is added even when the point
        // total is 0.
        if (t_legionLevel != 0)
        {
            list.Add(new ConditionCell(ConditionType.LegionLevel, t_legionLevel, 0));
        }

        if (m_technology != null)
        {
            foreach (Pair<ushort, byte> item in m_technology)
            {
                // Each cell carries the required level as its value and the technology id as its
                // key.
                list.Add(new ConditionCell(ConditionType.LegionTech, item.Value, item.Key));
            }
        }
        list.Add(new ConditionCell(ConditionType.LegionTechPoint, t_legionTechPoint, 0));
        return list;
    }

    public bool TestTechnology()
    {
        LegionSelf legionSelf = Player.Instance.LegionMgr.Self;
        // Checks run in the order level, tech points, technologies, and return false at the first
        // shortfall.
        if (legionSelf.Level < t_legionLevel)
        {
            return false;
        }

        if (legionSelf.TechMgr.TechPoint < t_legionTechPoint)
        {
            return false;
        }

        if (m_technology != null)
        {
            LegionTechManager techMgr = legionSelf.TechMgr;
            for (int i = 0; i < m_technology.Length; ++i)
            {
                if (techMgr.GetTech(m_technology[i].Key).Level < m_technology[i].Value)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override bool IsOpen()
    {
        // && stops early, so TestTechnology runs only when the base condition is open.
        if (base.IsOpen() && TestTechnology())
        {
            return true;
        }
        return false;
    }
}
