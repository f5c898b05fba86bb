/*
 * Counts and cuts UTF-8 byte arrays by character, sizing each character from its lead byte and
 * skipping ahead by that many bytes.
 */
using System;

/// <summary>
/// UTF8 字节数组按字符（字母、汉字）计数与截取
/// </summary>
public class UTF8Utils
{
    /// <summary>逻辑长度：单字节字符算 1，多字节字符算 2（同 NameUtils.GetLength）</summary>
    public static int GetLogicLen(string text)
    {
        return NameUtils.GetLength(ref text);
    }

    /// <summary>字节数组中的字符数</summary>
    public static int GetLetterLen(byte[] utf8Bytes)
    {
        int len = 0;
        int i = 0;
        while (i < utf8Bytes.Length)
        {
            // Example: bytes 61 E4 B8 AD: 0x61 takes 1 byte and 0xE4 takes 3, giving 2 characters.
            i += GetLetterBytes(utf8Bytes[i]);
            len++;
        }
        return len;
    }

    /// <summary>前 count 个字符组成的字符串</summary>
    public static string GetLetters(byte[] utf8Bytes, int count)
    {
        int i = 0;
        while (i < utf8Bytes.Length && count > 0)
        {
            i += GetLetterBytes(utf8Bytes[i]);
            count--;
        }
        // Math.Min trims the end when the last lead byte claims more bytes than remain.
        return System.Text.Encoding.UTF8.GetString(utf8Bytes, 0, Math.Min(i, utf8Bytes.Length));
    }

    /// <summary>按首字节得到该字符所占字节数</summary>
    private static int GetLetterBytes(byte bt)
    {
        // Below 0xC0 counts as 1 byte (ASCII and stray continuation bytes), 0xC0–0xDF as 2,
        // 0xE0–0xEF as 3, 0xF0–0xF7 as 4, and higher values as 5 or 6.
        return bt < 0xC0 ? 1 : ((bt < 0xE0) ? 2 : ((bt < 0xF0) ? 3 : ((bt < 0xF8) ? 4 : ((bt < 0xFC) ? 5 : 6))));
    }
}
