/*
 * Holds one row of the guide table and reads its dialogue text on request. The text is split into
 * entries separated by semicolons, and each entry into comma-separated fields whose first field is
 * a level. GetNext reads a follow-up guide id from nextGuide by position.
 */
using System;
using Core;
using System.Collections.Generic;

/// <summary>
/// 引导表，解析表中的数据结构
/// </summary>
public class GuideData : BaseConfig<GuideData, GuideFactory>
{
    public const byte TYPE_DEFAULT = (byte)0x00;
    public const byte TYPE_DIALOGUE = (byte)0x01;

    #region 获取数据的方法

    /// <summary>
    /// Returns the fields of the first entry whose first field equals the level, with that level
    /// field kept as element zero, or null when there is no text or no match; e.g. "1,a,b;2,c" with
    /// level 2 gives ["2", "c"].
    /// </summary>
    public List<string> GetDialoguesData(int level = 0)
    {
        if (t_dialogue == null)
        {
            return null;
        }


        string dialogue = t_dialogue;
        string[] nums = dialogue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < nums.Length; i++)
        {
            string[] dialogueInfo = nums[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (dialogueInfo[0] != level.ToString())
            {
                continue;
            }
            List<string> dialoguesData = new List<string>(dialogueInfo);
            return dialoguesData;
        }
        
        return null;
    }

    /// <summary>
    /// index must lie within the length of nextGuide.
    /// </summary>
    public ushort GetNext(int index = 0)
    {
        return nextGuide[index];
    }

    #endregion 获取数据的方法

    #region 配表数据

    public readonly byte type;
    public readonly bool noCondition;
    public readonly bool isForce;
    public readonly bool save;

    protected readonly ushort[] nextGuide;
    protected readonly string t_dialogue;
    #endregion 配表数据
}
