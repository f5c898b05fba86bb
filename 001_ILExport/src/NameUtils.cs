/*
 * Measures text length for names, counting each single-byte UTF-8 character as one and each
 * multi-byte character as two.
 */
using UnityEngine;
using System;

public class NameUtils
{
    /// <summary>计算UTF8编码字符的长度</summary>
    public static int GetLength(Byte[] utf8CharArray)
    {
        int charLen = 0;
        byte bt = 0;
        int i = 0;

        int iArrayLen = utf8CharArray.Length;

        while(i < iArrayLen)
        {
            //按照UTF-8编码格式，当某个字符的一个字节的值小于128时，该字符是单字节编码的字符( C0-DF 两个字节，E0-EF 三个字节)
            bt = utf8CharArray[i];
            if(bt < 0xC0)
            {
                i++;
                charLen ++;
            }
            else
            {
                // The lead byte's range gives the sequence length to skip. For example, bytes 61
                // E4 B8 AD (one ASCII byte, then a three-byte sequence) give 1 + 2 = 3.
                i += (bt < 0xE0) ? 2 : ((bt < 0xF0) ? 3 : ((bt < 0xF8) ? 4 : ((bt < 0xFC) ? 5 : 6)));
                charLen += 2;
            }
        }

        return charLen;
    }

    /// <summary>计算字符串按UTF8编码的长度（null为0）</summary>
    public static int GetLength(ref string text)
    {
        return text == null ? 0 : GetLength(System.Text.Encoding.UTF8.GetBytes(text));
    }
}
