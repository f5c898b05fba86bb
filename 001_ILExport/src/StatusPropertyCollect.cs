/*
 * Sums raw status values by StatusPropertyType. Add and Reduce merge single properties, raw
 * type/value pairs or other collections, and they insert a missing type (negated on Reduce). The
 * description methods format the totals through StatusProperty's static formatters. The operators
 * change the collection operand in place and return it, unlike StatusProperty's + which builds a
 * new collection.
 */
using System;
using System.Collections.Generic;
using Core;

public class StatusPropertyCollect
{
    /// <summary>
    /// Maps a type to its summed raw value. An entry can reach 0 after reductions and stay in the
    /// map, and the description lists skip it.
    /// </summary>
    private Dictionary<StatusPropertyType, int> collects;

    public StatusPropertyCollect()
    {
        collects = new Dictionary<StatusPropertyType, int>();
    }
    /// <summary>
    /// Seeds the collection with sp's type and value, so operator + on two properties counts both
    /// values.
    /// </summary>
    public StatusPropertyCollect(StatusProperty sp)
    {
        collects = new Dictionary<StatusPropertyType, int>();
        // Reads sp.Value, so a property with a negative index seeds 0.
        collects.Add(sp.Type, sp.Value);
    }
    public void Add(StatusProperty sp)
    {
        StatusPropertyType type = sp.Type;
        if (collects.ContainsKey(type))
        {
            collects[type] += sp.Value;
        }
        else
        {
            collects.Add(type, sp.Value);
        }
    }
    public void Add(StatusPropertyCollect target)
    {
        Dictionary<StatusPropertyType, int> list = target.collects;
        foreach (var p in list)
        {
            if (collects.ContainsKey(p.Key))
            {
                collects[p.Key] += p.Value;
            }
            else
            {
                collects.Add(p.Key, p.Value);
            }
        }
    }
    public void Add(StatusPropertyType tp, int value)
    {
        if (collects.ContainsKey(tp))
        {
            collects[tp] += value;
        }
        else
        {
            collects.Add(tp, value);
        }
    }
    public void Add(StatusPropertyCollect target, Dictionary<StatusPropertyType, bool> ignore)
    {
        // Any type present as a key in ignore is skipped, whatever its bool value.
        Dictionary<StatusPropertyType, int> list = target.collects;
        foreach (var p in list)
        {
            if (ignore.ContainsKey(p.Key))
                continue;
            if (collects.ContainsKey(p.Key))
            {
                collects[p.Key] += p.Value;
            }
            else
            {
                collects.Add(p.Key, p.Value);
            }
        }
    }
    public void Reduce(StatusProperty sp)
    {
        StatusPropertyType type = sp.Type;
        if (collects.ContainsKey(type))
        {
            collects[type] -= sp.Value;
        }
        else
        {
            // A missing type is inserted negated, so reducing 30 from an empty collection leaves
            // -30.
            collects.Add(type, -sp.Value);
        }
    }
    public void Reduce(StatusPropertyCollect target)
    {
        Dictionary<StatusPropertyType, int> list = target.collects;
        foreach (var p in list)
        {
            if (collects.ContainsKey(p.Key))
            {
                collects[p.Key] -= p.Value;
            }
            else
            {
                collects.Add(p.Key, -p.Value);
            }
        }
    }

    public List<Pair<string, string>> GetAllDescriptions(bool ignoreProsperity = false)
    {
        List<Pair<string, string>> result = new List<Pair<string, string>>();
        // Order follows dictionary enumeration. Zero totals are left out, and Prosperity is left
        // out on request.
        foreach (var pair in collects)
        {
            if (pair.Value != 0)
            {
                if (ignoreProsperity && pair.Key == StatusPropertyType.Prosperity)
                    continue;

                result.Add(new Pair<string, string>(StatusProperty.GetDescription(pair.Key), StatusProperty.GetValueDescription(pair.Key, pair.Value)));
            }
        }
        return result;
    }

    public List<Pair<string, string>> GetDescriptions()
    {
        List<Pair<string, string>> result = new List<Pair<string, string>>();
        foreach (var pair in collects)
        {
            if (pair.Value != 0)
            {
                // GetValueString does no percent scaling, so 125 of a 200+ type shows as "125"
                // here but as "+12.5%" in GetAllDescriptions.
                result.Add(new Pair<string, string>(StatusProperty.GetDescription(pair.Key), StatusProperty.GetValueString(pair.Key, pair.Value)));
            }
        }
        return result;
    }

    public Pair<string, string> GetDescription(StatusPropertyType sptype)
    {
        Pair<string, string> value = new Pair<string, string>();
        value.Key = StatusProperty.GetDescription(sptype);
        if (collects.ContainsKey(sptype))
        {
            value.Value = StatusProperty.GetValueDescription(sptype, collects[sptype]);
        }
        else
        {
            // An absent type is formatted as 0, which gives for example "+0" or "+0%".
            value.Value = StatusProperty.GetValueDescription(sptype, 0);
        }
        return value;
    }
    public Pair<string, string> GetUniqueDescription()
    {
        // Returns the first non-Prosperity entry in enumeration order, even if its total is zero.
        // Returns null when there is none.
        foreach (var pair in collects)
        {
            if (pair.Key == StatusPropertyType.Prosperity) continue;
            return new Pair<string, string>(StatusProperty.GetDescription(pair.Key), StatusProperty.GetValueDescription(pair.Key, pair.Value));
        }
        return null;
    }

    public decimal GetValue(StatusPropertyType sptype)
    {
        if (collects.ContainsKey(sptype))
        {
            if ((short)sptype >= 200)
            {
                // Scales by 0.001 for codes of 200 and up, so 125 becomes 0.125, a fraction, while
                // the display text shows 12.5%.
                return collects[sptype] * 0.001M;
            }
            else
                return collects[sptype];
        }
        else
            return 0M;
    }

	public int GetRawValue(StatusPropertyType sptype)
	{
		if (collects.ContainsKey(sptype))
		{
			return collects[sptype];
		}
		else
			return 0;
	}

    /// <summary>
    /// Modifies spc, so x = spc + sp also changes spc.
    /// </summary>
    public static StatusPropertyCollect operator +(StatusPropertyCollect spc, StatusProperty sp)
    {
        spc.Add(sp);
        return spc;
    }
    public static StatusPropertyCollect operator +(StatusProperty sp, StatusPropertyCollect spc)
    {
        spc.Add(sp);
        return spc;
    }
    public static StatusPropertyCollect operator +(StatusPropertyCollect a, StatusPropertyCollect b)
    {
        // a is changed in place and returned. b is left as it is.
        a.Add(b);
        return a;
    }

    public static StatusPropertyCollect operator -(StatusPropertyCollect spc, StatusProperty sp)
    {
        spc.Reduce(sp);
        return spc;
    }

    /// <summary>
    /// a is reduced in place.
    /// </summary>
    public static StatusPropertyCollect operator -(StatusPropertyCollect a, StatusPropertyCollect b)
    {
        a.Reduce(b);
        return a;
    }
}
