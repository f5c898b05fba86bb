/*
 * Turns raw markup into the string a UGUI Text renders, plus a list of element records that say
 * which vertex range each element fills. ParseText walks the UTF-8 bytes of the input once. On
 * "[^" it hands the shared index to ParseExpressionID, then to ParseHyperlinkContent for an ID of
 * -1, then to ParseExpressionParam; each step advances the index and copies every byte it consumes
 * into the fallback buffer. A failed element is written back verbatim from that buffer. A template
 * element or an emoji becomes a quad tag, and a hyperlink becomes its plain content. Records come
 * from static pools and go back through ClearElementInfoList before the list is refilled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

using Core;

/// <summary>
/// 富文本控件自定义格式字符串解析器<br />
/// 
/// *****************************替代内容****************************<br />
/// 多媒体元素: [^TemplateIndex|ParamsString]<br />
/// 超链接元素: [^-1|Content$ParamsString]<br />
/// 表情元素: .....各种UTF8表情文本内容<br />
/// **********************************************************<br />
/// </summary>
public class CustomElementParser
{
    /// <summary>
    /// The delimiters are compared as single bytes. Each is ASCII, below 0x80, so none can equal a
    /// UTF-8 continuation byte.
    /// </summary>
    protected const byte START_1_CHAR = (byte)'[';
    protected const byte START_2_CHAR = (byte)'^';
    protected const byte END_CHAR = (byte)']';
    protected const byte ID_END_CHAR = (byte)'|';
    protected const byte CONTENT_END_CHAR = (byte)'$';

    /// <summary>
    /// The output builder and the rollback buffer are static and reused by every ParseText call, so
    /// calls must not overlap. The builder is reset when a parse starts, and its contents are
    /// copied out by ToString when it ends.
    /// </summary>
    protected static readonly StringBuilder stringBuilder = new StringBuilder(2048);
    protected static readonly ByteArray fallback = new ByteArray(1024);
    /// <summary>
    /// There is one pool per record type, and ClearElementInfoList returns each record to the pool
    /// matching its Type.
    /// </summary>
    protected static readonly Pool prefabInfoPool = new Pool();
    protected static readonly Pool hyperlinkInfoPool = new Pool();
    protected static readonly Pool emojiInfoPool = new Pool();

    /// <summary>
    /// 解析Escape字符
    /// </summary>
    protected static byte ParseEscapeChar(byte[] array, int count, ref int index)
    {
        return (byte)'0';
    }

    /// <summary>
    /// 解析元素模块ID<br />
    /// Id:
    /// +:UIPrefabTemplate
    /// -1:Hyperlink
    /// -2:Fallback
    /// </summary>
    protected static int ParseExpressionID(byte[] array, int count, ref int index, ByteArray fallbackBuff, ref int fallbackCharCount)
    {
        int i;

        // Reads the ID that follows "[^", stopping right after the first byte that ends or breaks
        // it; that byte is also written to fallbackBuff. Returns the number when digits are closed
        // by '|' or ']', -1 for the exact sequence "-1|", and -2 otherwise: a non-digit, a
        // multi-byte character, "[^|" or "[^]" with no digits, or running out of input. Example:
        // after "[^", the bytes "12|" give 12 and leave index just past '|'. idBuffIndex marks
        // where this ID's bytes start, and every length check is measured from it.
        var idBuffIndex = fallbackBuff.Position;
        var ret = -2;

        byte ch = 0x00;

        while (index < count)
        {
            ch = array[index];

            // ascii字符
            if (ch < 0b_1100_0000)
            {
                // Bytes below 0xC0 are handled as single characters, which covers ASCII and any
                // stray continuation byte.
                ++index;

                fallbackBuff.WriteInt8(ch);
                ++fallbackCharCount;

                // Digits only accumulate, and the loop moves on to the next byte.
                if (ch >= '0' && ch <= '9')
                {
                }
                else
                {
                    switch (ch)
                    {
                        // 超链接: [^-1|详情$参数]
                        case (byte)'-':
                            // 保险起见 通过字符构造判断
                            if (index + 1 < count
                                && array[index] == (byte)'1' && array[index + 1] == ID_END_CHAR
                                && fallbackBuff.Length - idBuffIndex == 1)
                            {
                                // The '-' must be the only byte of the ID so far. Then "1|" is
                                // consumed and written too, which leaves index just past '|';
                                // ParseText checks that byte through bytes[i - 1].
                                index += 2;

                                fallbackBuff.WriteInt8('1').WriteInt8(ID_END_CHAR);
                                fallbackCharCount += 2;

                                ret = -1;
                            }
                            break;

                        //  '|'的前一个字符为数字 构造有效id
                        //    ']'元素的闭合字符 构造有效id
                        case (byte)ID_END_CHAR:
                        case (byte)END_CHAR:
                            // The length includes the closing byte, so a length above 1 means at
                            // least one digit precedes it, and the parse leaves that last byte
                            // out. Only digits can precede it here, because any other byte would
                            // already have ended the loop. A digit run outside the int range makes
                            // int.Parse throw.
                            if (fallbackBuff.Length - idBuffIndex > 1)
                            {
                                ret = int.Parse(
                                    Encoding.UTF8.GetString(
                                        fallbackBuff.Bytes(), idBuffIndex,
                                        fallbackBuff.Length - idBuffIndex - 1
                                    )
                                );
                            }
                            break;
                    }
                    // Any non-digit byte ends the scan, whether or not it produced an ID; when it
                    // did not, ret stays -2.
                    break;
                }
            }
            // 宽字符
            else
            {
                // The high bits of the lead byte give the sequence length: 110xxxxx is 2 bytes,
                // 1110xxxx is 3, 11110xxx is 4, and longer forms are 5 or 6. The whole character
                // is kept for rollback and counted as one character. No ID contains one, so the
                // scan ends with -2.
                i = ch < 0b_1110_0000 ? 2 : ch < 0b_1111_0000 ? 3 : ch < 0b_1111_1000 ? 4 : ch < 0b_1111_1100 ? 5 : 6;
                fallbackBuff.CopyBytesFrom(array, i, index);

                ++fallbackCharCount;
                index += i;

                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// 解析超链接内容
    /// </summary>
    /// <param name="array"></param>
    /// <param name="count"></param>
    /// <param name="index"></param>
    /// <param name="fallbackBuff"></param>
    /// <param name="fallbackCharCount"></param>
    /// <param name="contentCharCount">内容字符数</param>
    /// <returns></returns>
    protected static string ParseHyperlinkContent(byte[] array, int count, ref int index, ByteArray fallbackBuff, ref int fallbackCharCount, out int contentCharCount)
    {
        // Collects the link's visible text up to the '$' that closes it, copying every byte into
        // fallbackBuff for rollback. Returns the text before '$', or null when '$' comes first
        // (empty content) or the input ends before any '$'. Example: "ab$x]" returns "ab", leaves
        // index on 'x' and reports contentCharCount 3.
        var idBuffIndex = fallbackBuff.Position;
        // Holds the character count from before this call, so the characters consumed here can be
        // reported on their own.
        var oriCharCount = fallbackCharCount;

        string ret = null;
        byte ch = 0x00;
        int charByteOffset = 0;

        while (index < count)
        {
            ch = array[index];

            if (ch < 0b_1100_0000)
            {
                ++index;

                fallbackBuff.WriteInt8(ch);
                ++fallbackCharCount;

                if (ch == CONTENT_END_CHAR)
                {
                    // The length includes the '$', so a length above 1 means the content has at
                    // least one character.
                    if (fallbackBuff.Length - idBuffIndex > 1)
                    {
                        ret = Encoding.UTF8.GetString(
                            fallbackBuff.Bytes(), idBuffIndex,
                            fallbackBuff.Length - idBuffIndex - 1
                        );
                    }
                    break;
                }
            }
            // 宽字符
            else
            {
                // Wide characters belong to the content. Their byte length comes from the lead
                // byte, and each counts as one character.
                charByteOffset = ch < 0b_1110_0000 ? 2 : ch < 0b_1111_0000 ? 3 : ch < 0b_1111_1000 ? 4 : ch < 0b_1111_1100 ? 5 : 6;

                // This operation is just to test if the format is correct
                var tempStr = Encoding.UTF8.GetString(array, index, charByteOffset);

                fallbackBuff.CopyBytesFrom(array, charByteOffset, index);

                ++fallbackCharCount;
                index += charByteOffset;
            }
        }

        // Counts every character consumed here, including the closing '$'. The caller adds this
        // count, less the '$', to the output character index.
        contentCharCount = fallbackCharCount - oriCharCount;

        return ret;
    }

    /// <summary>
    /// 解析元素模块参数字符串
    /// </summary>
    /// <param name="array"></param>
    /// <param name="count"></param>
    /// <param name="index"></param>
    /// <param name="fallbackBuff"></param>
    /// <param name="fallbackCharCount"></param>
    /// <returns></returns>
    protected static string ParseExpressionParam(byte[] array, int count, ref int index, ByteArray fallbackBuff, ref int fallbackCharCount)
    {
        // Reads the parameter string up to the closing ']', copying every byte into fallbackBuff.
        // Returns the text before ']', or null for an empty parameter or for input that ends
        // without ']'. A null result makes ParseText roll the whole element back, so "[^3|]" and
        // "[^-1|ab$]" are printed as typed.
        var idBuffIndex = fallbackBuff.Position;

        string ret = null;
        byte ch = 0x00;
        int charByteOffset = 0;

        while (index < count)
        {
            ch = array[index];


            if (ch < 0b_1100_0000)
            {
                ++index;

                fallbackBuff.WriteInt8(ch);
                ++fallbackCharCount;

                // A '[', '|' or '$' inside the parameters is kept as ordinary text, and only ']'
                // ends it.
                if (ch == END_CHAR)
                {
                    if (fallbackBuff.Length - idBuffIndex > 1)
                    {
                        ret = Encoding.UTF8.GetString(
                            fallbackBuff.Bytes(), idBuffIndex,
                            fallbackBuff.Length - idBuffIndex - 1
                        );
                    }
                    break;
                }
            }
            // 宽字符
            else
            {
                charByteOffset = ch < 0b_1110_0000 ? 2 : ch < 0b_1111_0000 ? 3 : ch < 0b_1111_1000 ? 4 : ch < 0b_1111_1100 ? 5 : 6;

                // This operation is just to test if the format is correct
                var tempStr = Encoding.UTF8.GetString(array, index, charByteOffset);

                fallbackBuff.CopyBytesFrom(array, charByteOffset, index);

                ++fallbackCharCount;
                index += charByteOffset;
            }
        }

        return ret;
    }

    /// <summary>
    /// 解析原始文本
    /// </summary>
    /// <param name="text"></param>
    /// <param name="elementInfoList"></param>
    /// <returns></returns>
    public static string ParseText(string text, List<RichText.ElementInfo> elementInfoList, RichText uiText, RichTextElementManager elementManager)
    {
        // Builds the render string from text and appends one record per element to
        // elementInfoList; the caller clears that list first. charByteIndex counts the characters
        // written to the output. Records store vertex positions as charByteIndex * 4, taking one
        // quad of four vertices per output character. uiText supplies the font size and is passed
        // to templates, and elementManager resolves template IDs.
        var fontSize = uiText.fontSize;

        var bytes = Encoding.UTF8.GetBytes(text);
        var byteLen = bytes.Length;

        // Clearing the shared builder drops any output left from the previous call.
        stringBuilder.Length = 0;

        // 回滚内容的字符数
        int strLen = 0;
        var emojiMgr = EmojisElementManager.Instance;

        byte ch = 0x00;

        // loop index
        int i = 0;

        // 输出文本的字符数
        int charByteIndex = 0;
        int charByteOffset = 0;

        while (i < byteLen)
        {
            ch = bytes[i];

            // ascii字符
            if (ch < 0b_1100_0000)
            {
                ++i;

                // Only "[^" opens an element. A lone '[' is copied like any other character.
                if (ch == START_1_CHAR
                    && i < byteLen && bytes[i] == START_2_CHAR)
                {
                    // 元素的起始顶点下标
                    var abort = charByteIndex * 4;

                    // Skips the '^'. The two opening bytes are seeded into the fallback and
                    // counted in strLen, so a rollback reproduces them.
                    ++i;

                    fallback.Clear();
                    fallback.WriteInt8(START_1_CHAR).WriteInt8(START_2_CHAR);
                    strLen = 2;

                    var elId = 0;

                    string paramString = null;

                    var hyperlink = 0;
                    string content = null;

                    elId = ParseExpressionID(bytes, byteLen, ref i, fallback, ref strLen);

                    // -2 means there is no usable ID. The index has still moved past the byte that
                    // broke the ID, and that byte sits in the fallback.
                    var valid = elId != -2;

                    // 超链接元素
                    if (valid && elId == -1)
                    {
                        // [^-1|Content$ParamsString]
                        if (bytes[i - 1] == ID_END_CHAR)
                        {
                            content = ParseHyperlinkContent(bytes, byteLen, ref i, fallback, ref strLen, out hyperlink);

                            valid = content != null;
                        }
                        else
                        {
                            valid = false;
                        }
                    }

                    // 参数字符串
                    if (valid && bytes[i - 1] != END_CHAR)
                    {
                        paramString = ParseExpressionParam(bytes, byteLen, ref i, fallback, ref strLen);

                        valid = paramString != null;
                    }

                    // 回滚
                    if (!valid)
                    {
                        // Rollback writes every consumed byte back as plain text, including the
                        // byte that broke the parse, and advances the count by the characters
                        // consumed. Scanning then resumes after that byte. Example: "[^a" is
                        // output as "[^a" and adds 3.
                        stringBuilder.Append(Encoding.UTF8.GetString(fallback.Bytes(), 0, fallback.Length));
                        charByteIndex += strLen;
                    }
                    // multimedia element
                    else if (elId != -1)
                    {
                        string quad = null;

                        object userData = null;

                        // An ID outside the manager's template list gives null, which falls back
                        // to a square quad of the font size.
                        var template = elementManager.GetTemplate(elId);

                        // 不为空就参考Text.Width和Text.Height各向异性的排版拉伸 函数返回是展开后的(width,height)
                        if (template != null)
                        {
                            // 解析参数
                            var size = template.ParseParamString(paramString, uiText, out userData);

                            // The quad's size is the y of the template's size, and its width is
                            // carried as the ratio x / y with height 1. Example: a size of (40,
                            // 20) produces "<quad size=20 x=0 y=0 width=2 height=1/>".
                            quad = "<quad size=" + (size.y) + " x=0 y=0 width=" + (size.x / size.y) + " height=1/>";
                        }
                        // 默认的一个字符长度
                        else
                        {
                            quad = "<quad size=" + fontSize + "/>";
                        }

                        stringBuilder.Append(quad);
                        // The position advances by the tag's full character count, so the record
                        // spans the vertices of every tag character, and
                        // RichText.HandleRichElement keeps only the first quad of that span.
                        // Example: at charByteIndex 5, the 15-character tag "<quad size=20/>"
                        // spans vertices 20 to 80.
                        charByteIndex += quad.Length;

                        // userData comes from the template's ParseParamString, and later sets the
                        // size and offset of the spawned instance.
                        elementInfoList.Add(
                            prefabInfoPool.Get<RichText.PrefabInfo>()
                                .SetParams(
                                    elId, paramString,
                                    abort, charByteIndex * 4,

                                    userData
                                )
                        );
                    }
                    // 超链接元素
                    else
                    {
                        stringBuilder.Append(content);
                        // Advances by the content length counted by ParseHyperlinkContent. That
                        // count includes the '$', which is not output, so it is taken off.
                        charByteIndex += hyperlink - 1;

                        // The hyperlink record spans only its visible content, one quad per
                        // character. paramString is the text between '$' and ']'.
                        elementInfoList.Add(
                            hyperlinkInfoPool.Get<RichText.HyperlinkInfo>()
                                .SetParams(
                                    content, paramString,
                                    abort, charByteIndex * 4
                                )
                        );
                    }
                }
                else
                {
                    stringBuilder.Append((char)ch);
                    ++charByteIndex;
                }
            }
            // 宽字符
            else
            {
                // emoji表情检测
                charByteOffset = ch < 0b_1110_0000 ? 2 : ch < 0b_1111_0000 ? 3 : ch < 0b_1111_1000 ? 4 : ch < 0b_1111_1100 ? 5 : 6;

                // Each multi-byte character is decoded on its own and looked up as an emoji; if no
                // sprite is found, it is copied to the output as text.
                var charUTF8 = Encoding.UTF8.GetString(bytes, i, charByteOffset);

                var emojiSprite = emojiMgr.GetEmoji(charUTF8);

                if (emojiSprite != null)
                {
                    // An emoji takes the same form as an unresolved template: a square quad tag of
                    // the font size, whose vertex span is recorded together with the sprite.
                    var abort = charByteIndex * 4;

                    var quad = "<quad size=" + fontSize + "/>";

                    stringBuilder.Append(quad);
                    charByteIndex += quad.Length;

                    elementInfoList.Add(
                        emojiInfoPool.Get<RichText.EmojiInfo>()
                            .SetParams(
                                charUTF8, emojiSprite,
                                abort, charByteIndex * 4
                            )
                    );
                }
                // 非emoji表情的宽字符放入文本字符串中
                else
                {
                    stringBuilder.Append(charUTF8);
                    ++charByteIndex;
                }

                i += charByteOffset;
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns every record to the pool of its Type and empties the list. Anything that is neither
    /// Prefab nor Emoji goes to the hyperlink pool. The pools hand records out again and SetParams
    /// overwrites them, so nothing should keep a reference to them after this call.
    /// </summary>
    public static void ClearElementInfoList(List<RichText.ElementInfo> elementInfoList)
    {
        foreach (var item in elementInfoList)
        {
            if (item.Type == RichText.ElementType.Prefab)
            {
                prefabInfoPool.Put(item as RichText.PrefabInfo);
            }
            else if (item.Type == RichText.ElementType.Emoji)
            {
                emojiInfoPool.Put(item as RichText.EmojiInfo);
            }
            else
            {
                hyperlinkInfoPool.Put(item as RichText.HyperlinkInfo);
            }
        }

        elementInfoList.Clear();
    }
}
