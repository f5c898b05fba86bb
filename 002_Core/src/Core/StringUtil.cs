/*
 * Static helpers for strings: regex checks for digit strings, conversion between bytes and
 * space-separated hex text, removal of CJK ideographs, and fitting a UI Text to its RectTransform
 * width. Width is measured by summing each glyph's advance from the Text's font at its size and
 * style. SetTextWithEllipsis assigns the text, measures it with GetTextLeng, and, if too wide,
 * cuts it with StripLength, which reads the text already assigned.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.Rendering;
using System.Text;

namespace Core
{
    public sealed class StringUtil
    {
        public static Boolean IsInteger(string s)
        {
            // The star quantifier means an empty string also matches.
            string pattern = @"^\d*$";//判断整数

            return Regex.IsMatch(s, pattern);
        }

        public static Boolean IsNumber(string s)
        {
            // With scale 0, only 1 to 32 digits match and a decimal point is rejected.
            return IsNumber(s, 32, 0);
        }

        public static Boolean IsNumber(string s, int precision, int scale)
        {
            if (precision == 0 && scale == 0)
            {
                return false;
            }
            string pattern = @"(^\d{1," + precision + "}";
            if (scale > 0)
            {
                // For precision 5 and scale 2 the final pattern is
                // (^\d{1,5}\.\d{0,2}$)|(^\d{1,5}$), so "12.", "12.34" and "12345" match, but
                // "12.345" and "-1" do not.
                pattern = pattern + @"\.\d{0," + scale + "}$)|" + pattern;
            }
            pattern += "$)";
            return Regex.IsMatch(s, pattern);
        }


        //convert bytes to Hex String
        public static string ToHexString(byte[] bytes)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
                s.Append(string.Format("{0:X2} ", bytes[i]));
            return s.ToString();
        }

        //convert Hex String to bytes
        public static byte[] FromHexString(string str)
        {
            string[] tmp = str.Split(' ');
            // The last element of the split is dropped because the trailing space that ToHexString
            // writes produces an empty final part.
            byte[] bytes = new byte[tmp.Length - 1];
            for (int i = 0; i < tmp.Length - 1; i++)
                bytes[i] = byte.Parse(tmp[i], System.Globalization.NumberStyles.HexNumber);
            return bytes;
        }

        public static string GetStringByValue(string str)
        {
            string value = str;
            // Only strings containing a character in U+4E00 to U+9FA5 are rebuilt; all others are
            // returned unchanged.
            if (Regex.IsMatch(str, "[\u4e00-\u9fa5]"))
            {
                value = string.Empty;
                char[] chars = str.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    if (chars[i] >= 0x4E00 && chars[i] <= 0x9FA5)
                    {
                    }
                    else value += chars[i].ToString();
                }
            }
            return value;
        }

        /// <summary>
        /// 给user Text赋值,根据范围裁剪字符串
        /// </summary>
        public static void SetTextWithEllipsis(Text textComponent, string value, string follow = "...")
        {
            //将值传给Text后进行长度判定将其进行宽度裁剪
            int pixelLeight = (int)textComponent.GetComponent<RectTransform>().rect.size.x;
            // StripLength trims text.text rather than value, so the assignment must come first.
            textComponent.text = value;
            int textLeng = GetTextLeng(textComponent, value);
            if (textLeng > pixelLeight)
            {
                // The room left for text is the width minus the width of the suffix, e.g. 100 px
                // minus a 12 px "..." leaves 88 px.
                textComponent.text = StripLength(textComponent, (pixelLeight - GetTextLeng(textComponent, follow))) + follow;
            }
        }


        /// <summary>
        /// 根据最大宽度，求出文本的长度
        /// </summary>
        public static string StripLength(Text text, int width)
        {
            int stripWidth = 0;
            Font font = text.font;
            // Glyphs are requested so that GetCharacterInfo has data for this size and style.
            font.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);
            CharacterInfo characterInfo = new CharacterInfo();
            char[] chars = text.text.ToCharArray();
            int stripCharCount;
            for (stripCharCount = 0; stripCharCount < chars.Length; stripCharCount++)
            {
                font.GetCharacterInfo(chars[stripCharCount], out characterInfo, text.fontSize, text.fontStyle);
                int newWidth = stripWidth + characterInfo.advance;
                // With advances of 10 and width 25, the third character gives 30 > 25, the loop
                // stops at count 2, and Substring keeps two characters.
                if (newWidth > width)
                {
                    if (Mathf.Abs(newWidth - width) > Mathf.Abs(width - stripWidth))
                    {
                        break;
                    }
                    stripWidth = newWidth;
                    break;
                }
                stripWidth += characterInfo.advance;

            }

            return text.text.Substring(0, stripCharCount);
        }

        /// <summary>
        /// 取得text的字符长度，根据字体大小；字符串可以作为参数传进来
        /// </summary>
        public static int GetTextLeng(Text text, string str = null)
        {
            Font font = text.font;
            // A null or empty argument measures the Text's current text instead.
            string showString = string.IsNullOrEmpty(str) ? text.text : str;
            font.RequestCharactersInTexture(showString, text.fontSize, text.fontStyle);
            char[] chars = showString.ToCharArray();
            int textLeng = 0;
            CharacterInfo characterInfo = new CharacterInfo();
            for (int i = 0; i < chars.Length; i++)
            {
                font.GetCharacterInfo(chars[i], out characterInfo, text.fontSize, text.fontStyle);
                textLeng += characterInfo.advance;
            }
            return textLeng;

        }
    }
}
