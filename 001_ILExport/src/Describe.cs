/*
 * Builds a localized description from a lang key and a property list. Each property entry fills
 * one format slot, either with another translated key or with one of arg1, arg2, arg3 and percent.
 */
using UnityEngine;
using Core;
//编写数据类时请带上 public class，并用中文注释，给类和变量添加上summary。

// for文 请使用--i
// if条件尽量亲切

public class DescribeFactory : ConfigFactory<DescribeFactory>
{
}

public class Describe : BaseConfig<Describe, DescribeFactory>
{
    public const int PERCENT_INDEX = 4;

    readonly string lang;

    readonly string[] property;

    readonly string arg1;
    readonly string arg2;
    readonly string arg3;
    readonly string percent;

    readonly string t_value1;
    readonly string t_value2;

    readonly string exSid;

    public string ExLang
    {
        get
        {
            // The arguments go in the fixed order arg1, arg2, arg3, percent, so the digits 1 to 4
            // in property pick them.
            return Trans(lang, property, new string[] { arg1, arg2, arg3, percent });
        }
    }

    public string Arg1
    {
        get
        {
            return arg1;
        }
    }

    public string Value1
    {
        get
        {
            return t_value1;
        }
    }

    public string Value2
    {
        get
        {
            return t_value2;
        }
    }

    public ushort ExtraSid
    {
        get
        {
            // TryParse leaves sid at 0 when exSid is null, empty or not a ushort.
            ushort.TryParse(exSid, out ushort sid);
            return sid;
        }
    }

    static string Trans(string lang, string[] property, params string[] args)
    {
        if (property == null || property.Length == 0)
        {
            return Language.Trans("##" + lang);
        }

        int len = property.Length;

        object[] arr = new object[len];

        for (int i = 0; i < len; i++)
        {
            // Entries longer than one character are translation keys. A single character, or an
            // empty entry, is a one-based index into args.
            if (property[i].Length > 1)
            {
                arr[i] = Language.Trans("##" + property[i]);
            }
            else
            {
                int.TryParse(property[i], out int index);
                // An unparsable or non-positive index falls back to 1.
                index = index > 0 ? index : 1;
                if (index == PERCENT_INDEX)
                {
                    // Index 4 takes the percent argument and appends '%', so "20" becomes "20%".
                    arr[i] = args[index - 1] + '%';
                }
                else
                {
                    if (int.TryParse(args[index - 1], out int value))
                    {
                        // Integer arguments get group separators from N0, so "1500" becomes
                        // "1,500" in a culture that groups with commas. Other text passes through
                        // unchanged.
                        arr[i] = value.ToString("N0");
                    }
                    else
                    {
                        arr[i] = args[index - 1];
                    }
                }
            }
        }
        return Language.Trans("##" + lang, arr);
    }
}
