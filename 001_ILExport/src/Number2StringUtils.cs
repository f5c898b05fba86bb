/*
 * Static helpers that turn raw numbers into display strings: large counts get k/m/b suffixes,
 * seconds become clock, day or unit-pair text, a timestamp becomes either a full server date or a
 * translated "how long ago" phrase, cents become money text, and integers get digit grouping. None
 * of the methods keep state. Only Time2PossibleDate reads outside state, through ServerDateSync
 * and Core.Language.
 */
using System;
public class Number2StringUtils
{
    public static string Number2String(long value,bool isRound = false)
    {
        // Without rounding, integer division first drops the low digits and dividing by 10 then
        // leaves one decimal, so 12345 becomes 123, then 12.3, giving "12.3k". With isRound the
        // value is divided as a double, so the same input gives 12.345, which "###.##" shows as
        // "12.35k".
        if(!isRound)
        {
            if (value < 1000)
            {
                return value.ToString();
            }
            else if (value < 1000000)
            {
                return (Convert.ToDouble(value / 100) / 10).ToString("###.##k");
            }
            else if (value < 1000000000)
            {
                return (Convert.ToDouble(value / 100000) / 10).ToString("###.##m");
            }
            else
            {
                return (Convert.ToDouble(value / 100000000) / 10).ToString("###.##b");
            }
        }
        else
        {
            if (value < 1000)
            {
                return value.ToString();
            }
            else if (value < 1000000)
            {
                return (Convert.ToDouble(value) / 1000).ToString("###.##k");
            }
            else if (value < 1000000000)
            {
                return (Convert.ToDouble(value) / 1000000).ToString("###.##m");
            }
            else
            {
                return (Convert.ToDouble(value) / 1000000000).ToString("###.##b");
            }
        }
    }

    /// <summary>
    /// Hours do not wrap at a day, so 3725 gives "01:02:05" and 90000 gives "25:00:00".
    /// </summary>
    public static string Number2Time(int value)
    {
        int sec = value % 60;
        int min = (value / 60) % 60;
        int hour = (value / 3600);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
    }

    /// <summary>
    /// Only the largest unit is shown, truncated, and the limits are strict, so exactly 86400 gives
    /// "24h" and exactly 3600 gives "60m".
    /// </summary>
    public static string Number24Time(int value)
    {
        if(value > 86400)
        {
            return string.Format("{0}d",value/86400);
        }
        else if(value <= 86400 && value > 3600)
        {
            return string.Format("{0}h", value / 60/60);
        }
        else
        {
            return string.Format("{0}m", value / 60);
        }
    }

    public static string Number2Time_Ex(int value)
    {
        // Exactly one day stays on the clock path and gives "24:00:00". Above that, 90061 gives
        // "1d  01:01:01".
        if (value > 86400)
        {
            return string.Format("{0}d  {1}", value / 86400, Number2Time(value % 86400));
        }
        else
        {
            return Number2Time(value);
        }
    }
    public static string Number2Time_Ex2(int value)
    {
        // Unlike Number2Time_Ex this starts at a full day and drops the clock part when there is
        // no remainder. 86400 gives "1d" and 90061 gives "1d  01:01:01".
        if (value >= 86400)
        {
            int mod = value % 86400;
            if (mod == 0)
            {
                return string.Format("{0}d", value / 86400);
            }
            return string.Format("{0}d  {1}", value / 86400, Number2Time(value % 86400));
        }
        else
        {
            return Number2Time(value);
        }
    }
    //时间高位比需要一级一级的显示，分别显示两位
    public static string Number2TimeSplitSpace(int value)
    {
        // Limits are strict, so 3600 falls to the minute branch as "60m 0s". 90000 gives "1d 1h".
        if (value > 86400)
            return string.Format("{0}d {1}h", value / 86400, (value%86400) / 3600);
        else if (value > 3600)
            return string.Format("{0}h {1}m", value / 3600, (value %3600) / 60);
        else if (value > 60)
            return string.Format("{0}m {1}s", value / 60, value % 60);
        else
            return string.Format("{0}s", value);
        
    }

    /// <summary>
    /// Like Number2TimeSplitSpace but without a space, and a zero lower unit is dropped. 7200 gives
    /// "2h" and 3660 gives "1h1m".
    /// </summary>
    public static string Number2TimeString(int value)
    {
        if (value > 86400)
        {
            int lowUnit = value % 86400 / 3600;
            if (lowUnit == 0)
            {
                return string.Format("{0}d", value / 86400);
            }
            return string.Format("{0}d{1}h", value / 86400, lowUnit);
        }
        else if (value > 3600)
        {
            int lowUnit = (value % 3600) / 60;
            if (lowUnit == 0)
            {
                return string.Format("{0}h", value / 3600);
            }
            return string.Format("{0}h{1}m", value / 3600, lowUnit);
        }
        else if(value > 60)
        {
            int lowUnit = value % 60;
            if (lowUnit == 0)
            {
                return string.Format("{0}m", value / 60);
            }
            return string.Format("{0}m{1}s", value / 60, lowUnit);
        }
        else
        {
            return string.Format("{0}s", value);
        }
    }

    public static string Time2PossibleDate(int time,int interval)
    {
        // gap is how many seconds before the server's current UTC time the given time lies. Within
        // interval the exact date is shown. Beyond it the count is given in hours, days, 30-day
        // months (2592000) or 365-day years (31536000), truncated.
        int gap = ServerDateSync.Instance.ServerUTC - time;
        if(gap <= interval)
        {
            return string.Format("{0:dd/MM/yyyy    HH:mm:ss}", ServerDateSync.Instance.Convert2ServerDataTime(time));            
        }
        else
        {
            if (gap < 86400)
            {
                return Core.Language.Trans("##1290", new object[] { gap / 3600 });
            }
            else if (gap < 2592000)
            {
                return Core.Language.Trans("##1291", new object[] { gap / 86400 });
            }
            else if (gap < 31536000)
            {
                return Core.Language.Trans("##1292", new object[] { gap / 2592000 });
            }
            else
            {
                return Core.Language.Trans("##1293", new object[] { gap / 31536000 });
            }
        }
    }

    /// <summary>
    /// money is in hundredths: 50 gives "0.50", 1200 gives "12.0" and 1234 gives "12.34". Zero and
    /// negative amounts give "0.00".
    /// </summary>
    public static string Money2Str(int money)
    {
        if (money <= 0)
        {
            return "0.00";
        }
        if (money < 100)
        {
            return "0."+money.ToString("D2");
        }
        if (money % 100 == 0)
        {
            return (money / 100)+".0";
        }
        return (money/100.0).ToString("###.##");
    }
    /// <summary>
    /// 每xx位数用xx分隔
    /// </summary>
    /// <param name="number">需要格式化的数字</param>
    /// <param name="split">格式化之后使用的符号，默认为逗号</param>
    /// <returns></returns>
    public static string NumberFormatByChar(int number,char split = ',')
    {
        // Zero needs its own branch because "#" placeholders print nothing for a zero value, so
        // the format would return an empty string.
        if (number == 0)
        {
            return "0";
        }
        // With the default ',' the custom format groups digits in threes, so 1234567 gives
        // "1,234,567".
        return number.ToString($"###{split.ToString()}###");
    }
}
