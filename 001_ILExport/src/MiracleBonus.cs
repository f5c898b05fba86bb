/*
 * Config record for a miracle bonus: Bonus returns the stored amount. The display name is built
 * from two translation keys plus miracle text the caller supplies. Init must run before Name,
 * because it parses the raw t_describe text into m_describe with ConfigUtils.ParseIntArr. SetName
 * must run first too, since it stores the miracle text used as the first translation argument.
 */
using System;
using Core;
using HotIL.Generated;
using UnityEngine;

public class MiracleBonus : BaseConfig<MiracleBonus, MiracleBonusFactory>
{
    #region Attribute

    /// <summary>
    /// 描述
    /// </summary>
    private readonly string t_describe;
    public int[] m_describe;
    private readonly ushort t_data;
    public string miracle;

    /// <summary>
    /// 加成程度 
    /// </summary>
    public ushort Bonus
    {
        get
        {
            if (__fix_get_Bonus__ != null) return FixerEx.__FixFunction_24__((HotIL.Fixer) __fix_get_Bonus__, this);
            return t_data;
        }
    }
    private static object __fix_get_Bonus__;

    /// <summary>
    /// 名字
    /// </summary>
    public string Name
    {
        get
        {
            if (__fix_get_Name__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_Name__, this);

            // m_describe needs at least two entries. For m_describe {7, 9}, the result is
            // Trans("##7") given miracle and Trans("##9") as its arguments.
            return Language.Trans("##" + m_describe[0], new object[]{miracle, Language.Trans("##" + m_describe[1]) });
        }
    }
    private static object __fix_get_Name__;

    public void SetName(string str) {
        if (__fix_SetName__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_SetName__, this, str); return; }
        // Overwrites the shared miracle field, so every later Name read uses this text.
        miracle = str;
    }
    private static object __fix_SetName__;
    #endregion

    public override void Init()
    {
        if (__fix_Init__ != null) { FixerEx.__FixFunction_4__((HotIL.Fixer) __fix_Init__, this); return; }
        m_describe = ConfigUtils.ParseIntArr(t_describe);
    }
    private static object __fix_Init__;

    public MiracleBonus()
    {
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_4__((HotIL.Fixer) __c_fix_ctor__, this);
    }
    private static object __c_fix_ctor__;
}
