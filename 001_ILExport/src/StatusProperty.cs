/*
 * Keeps an integer table t_datas, a type code and a current index m_index. Value reads the entry
 * at that index and NextValue the entry after it. The static formatters turn a type and a raw
 * value into display text: type codes of 200 and up hold tenths of a percent, so raw 125 shows as
 * "+12.5%". The + operator merges two properties into a StatusPropertyCollect. StatusUnlock parses
 * a "level,payload;…" string in Init and builds unlock descriptions for the level after the
 * current index.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class StatusProperty : BaseConfig<StatusProperty, StatusPropertyFactory>
{
	/// <summary>
	/// One value per index. Value and NextValue read it through m_index.
	/// </summary>
	protected readonly int[] t_datas;
    protected readonly short t_type;
    public StatusPropertyType Type
    {
        get { return (StatusPropertyType)t_type; }
    }
    /// <summary>
    /// Starts at 0. A negative index means no entry is selected, and Value then returns 0.
    /// </summary>
    protected short m_index = 0;

    public StatusProperty() { }
    public StatusProperty(StatusPropertyType tp)
    {
        t_type = (short)tp;
    }

    public int Value
    {
        get
        {
            if (m_index < 0)
            {
                return 0;
            }
            else
                return t_datas[m_index];
        }
    }

    public int NextValue
    {
        get
        {
            int next = m_index + 1;
            // Past the end, the warning is logged and the last entry is returned. For example,
            // with length 3 and m_index 2, next is 3, so the result is t_datas[2].
            if (next >= t_datas.Length)
            {
                UnityEngine.Debug.LogWarningFormat("StatusProperty 获取值警告： sid = {0}，index = {1}，配置数据长度为 {2}", sid, next, t_datas.Length);
                return t_datas[t_datas.Length - 1];
            }
            else
                return t_datas[next];
        }
    }

    /// <summary>
    /// Returns this so calls can chain, as in sp.SetIndex(2).Value. There is no range check, so the
    /// index must stay below t_datas.Length or be negative for Value to succeed.
    /// </summary>
    public StatusProperty SetIndex(short index)
    {
        m_index = index;
        return this;
    }
    public short GetIndex()
    {
        return m_index;
    }

    public virtual Pair<string, string> GetDescription()
    {
        Pair<string, string> result = new Pair<string, string>(GetDescription(Type), GetValueDescription(Type, Value));
        return result;
    }
    public static string GetDescription(StatusPropertyType tp)
    {
        // The translation key is built from the numeric type code, so type 205 gives "##sp-205".
        return Language.Trans("##sp-" + (short)tp);
    }
    public static string GetValueDescription(StatusPropertyType tp, int rawValue)
    {
        if (tp == StatusPropertyType.BuildingFreeTime
            || tp == StatusPropertyType.LegionFreeTimeAdd)
        {
            // The two time types show seconds with N0 grouping, so 3600 gives "3,600s" under a
            // comma-grouping culture.
            return string.Format("{0:N0}s", rawValue);
        }
        else
        {
            if (tp == StatusPropertyType.ChapterLevelActivePointAdd
                || tp == StatusPropertyType.ChapterLevelSoloAdd)
            {
                // For these two types, a negative value returns a fixed translated text instead of
                // a number.
                if (rawValue < 0)
                {
                    return Language.Trans("##1310");
                }
            }

            // Tenths of a percent: 125 gives "+12.5%" and -50 gives "-5%". Zero counts as
            // non-negative and gives "+0%".
            if ((short)tp >= 200)
            {
                if (rawValue >= 0)
                {
                    return string.Format("+{0}%", rawValue * 0.1f);
                }
                else
                {
                    return string.Format("{0}%", rawValue * 0.1f);
                }
            }
            else
            {
                // Whole numbers: 1500 gives "+1,500". A negative such as -3 keeps its own sign and
                // gives "-3".
                if (rawValue >= 0)
                {
                    return string.Format("+{0:N0}", rawValue);
                }
                else
                {
                    return rawValue.ToString();
                }
            }
        }
    }
    /// <summary>
    /// Branches the same way as GetValueDescription but adds no plus sign and no grouping on
    /// seconds: 3600 gives "3600s" and 125 of a 200+ type gives "12.5%".
    /// </summary>
    public static string BuildingGetValueDescription(StatusPropertyType tp,int rawValue)
    {
        if (tp == StatusPropertyType.BuildingFreeTime
            || tp == StatusPropertyType.LegionFreeTimeAdd)
        {
            return string.Format("{0}s", rawValue);
        }
        else
        {
            if (tp == StatusPropertyType.ChapterLevelActivePointAdd
                || tp == StatusPropertyType.ChapterLevelSoloAdd)
            {
                if (rawValue < 0)
                {
                    return Language.Trans("##1310");
                }
            }

            if ((short)tp >= 200)
            {
                if (rawValue < 0)
                {
                    return string.Format("{0}%", rawValue * 0.1f);
                }
                else
                {
                    return string.Format("{0}%", rawValue * 0.1f);
                }
            }
            else
            {
                if (rawValue >= 0)
                {
                    return string.Format("{0:N0}", rawValue);
                }
                else
                {
                    return rawValue.ToString();
                }
            }
        }
    }

    public virtual Pair<string, string> GetDeBuffDescription()
    {
        Pair<string, string> result = new Pair<string, string>(GetDescription(Type), GetDeBuffDescription(Type, Value));
        return result;
    }
    public static string GetDeBuffDescription(StatusPropertyType tp, int rawValue)
    {
        // No sign is added: 125 gives "12.5%" and 30 gives "30".
        if ((short)tp >= 200)
        {
            return string.Format("{0}%", rawValue * 0.1f);
        }
        else
        {
            return string.Format("{0}", rawValue);
        }
    }
    public static string GetValueDescription_1(StatusPropertyType tp, int value)
    {
        // Only BuildingFreeTime gets seconds here. Percent types always get a leading "+".
        if (tp == StatusPropertyType.BuildingFreeTime)
        {
            return string.Format("{0}s", value);
        }
        else
        {
            if ((short)tp >= 200)
            {
                return string.Format("+{0}%", value * 0.1f);
            }
            else
            {
                return string.Format("{0}", value);
            }
        }
    }

    public static string GetValueString(StatusPropertyType tp, int value)
    {
        // Applies no percent scaling, so every type except BuildingFreeTime prints its raw number.
        // StatusPropertyCollect.GetDescriptions uses this.
        if (tp == StatusPropertyType.BuildingFreeTime)
        {
            return string.Format("{0}s", value);
        }
        else
            return string.Format("{0}", value);
    }

    /// <summary>
    /// Returns a new collection that holds both a's and b's values.
    /// </summary>
    public static StatusPropertyCollect operator +(StatusProperty a, StatusProperty b)
    {
        // Neither operand is modified. If a and b share a type, the result has one entry holding
        // the sum, for example 100 + 50 gives 150.
        StatusPropertyCollect result = new StatusPropertyCollect(a);
        result.Add(b);
        return result;
    }

    public List<int> GetDatas()
    {
        // Returns a copy, so callers cannot alter t_datas through it.
        return new List<int>(t_datas);
    }
}

/// <summary>
/// Adds per-level unlock lists, read from t_unlock, on top of the value table.
/// </summary>
public class StatusUnlock : StatusProperty
{
    protected string t_unlock;
    protected Dictionary<short, string> m_unlocks;
    public override void Init()
    {
        base.Init();
        // Entries are separated by ';' and empty ones are dropped. Each entry must contain a
        // comma, and each level may appear only once, because Dictionary.Add throws on a duplicate
        // key.
        string[] arr = t_unlock.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        m_unlocks = new Dictionary<short, string>(arr.Length);

        string str;
        for (int i = 0; i < arr.Length; i++)
        {
            str = arr[i];
            int index = str.IndexOf(",");
            m_unlocks.Add(short.Parse(str.Substring(0, index)), str.Substring(index + 1));
        }
    }


    public new List<Pair<string, string>> GetDescription()
    {
        List<Pair<string, string>> result = new List<Pair<string, string>>();
        // Describes the next level: m_index 0 looks up key 1.
        short unlockLV = (short)(m_index + 1);
        if (m_unlocks.ContainsKey(unlockLV))
        {
            int[] unlocks = Core.ConfigUtils.ParseIntArr(m_unlocks[unlockLV]);
            // The payload is read as groups of three integers, so its length must be a multiple of
            // 3. A payload of "1,5,3" gives kind 1 with the arguments 5 and 3.
            for (int i = 0; i < unlocks.Length; i += 3)
            {
                string key = string.Format("##sp-unlock{0}", unlocks[i]);
                // Kinds other than 1, 2 and 3 add nothing. Kind 1 looks up a building name and
                // kind 3 a soldier name. Kind 2 passes both numbers straight to the translation.
                switch (unlocks[i])
                {
                    case 1://BUILDING_TYPE
                        result.Add(new Pair<string, string>(Language.Trans(key, BaseConfig<Building, BuildingFactory>.GetConfig((ushort)unlocks[i + 1]).Name, unlocks[i + 2]), ""));
                        break;
                    case 2:
                        result.Add(new Pair<string, string>(Language.Trans(key, unlocks[i + 1], unlocks[i + 2]), ""));
                        break;
                    case 3:
                        result.Add(new Pair<string, string>(Language.Trans(key, BaseConfig<Soldier, SoldierFactory>.GetConfig((ushort)unlocks[i + 1]).Name), ""));
                        break;
                }
            }
        }
        return result;
    }
}
