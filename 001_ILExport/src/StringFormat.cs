/*
 * Static text helpers for durations, digits inside strings and resource amounts.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Core;

class StringFormat
{
	/// <summary>
	/// 格式化时间
	/// </summary>
	 public static string TimeFormat(int time)
	{
		// Non-positive input gives a placeholder. Otherwise seconds are split into days, hours,
		// minutes and seconds by integer division, so 90061 gives 1 day and 01:01:01. The day part
		// comes from a language key and is placed before the time only when it is above zero.
		if (time <= 0)
			return "--:--:--";

		int day = Mathf.FloorToInt(time / (24 * 3600));
		time %= 24 * 3600;
		int hour = Mathf.FloorToInt(time / 3600);
		time %= 3600;
		int minute = Mathf.FloorToInt(time / 60);
		time %= 60;
		int second = time % 60;

		string hourStr = hour < 10 ? "0" + hour : hour.ToString();
		string minuteStr = minute < 10 ? "0" + minute : minute.ToString();
		string secondStr = second < 10 ? "0" + second : second.ToString();

		string result = string.Empty;
		if (day > 0)
		{
			result += Language.Trans("##3188",day) + " ";
		}

		result += hourStr + ":" + minuteStr + ":" + secondStr;

		return result;
	}

    /// <summary>
    /// Strips every non-digit and parses what is left, so "a1b2" gives 12; text with no digits, or
    /// too many, makes int.Parse throw.
    /// </summary>
    public static int GetNumberInString(string value)
    {
        string result = Regex.Replace(value, @"[^0-9]+", "");
        return int.Parse(result);
    }

    /// <summary>
    /// Returns -1 for null, empty or digit-free text, otherwise the index of the first digit.
    /// </summary>
    public static int IndexOfFirstNumber(string text)
    {
        if (string.IsNullOrEmpty(text))
            return -1;
        int i;
        int length = text.Length;
        for (i = 0; i < length; i++)
        {
            char c = text[i];
            if (char.IsDigit(c))
                break;
        }
        return i == length ? -1 : i;
    }

    public static string ResourceFormat(int value)
    {
        return value.ToString();
    }
}
