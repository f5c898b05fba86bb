/*
 * Length checks for the legion create form: each one appends a translated rule message to errList
 * when the measured length falls outside the configured bounds, and adds nothing otherwise.
 */
using Core;
using System.Collections.Generic;

public partial class LegionCreateWindow
{
    /// <summary>
    /// 军团名字长度不符合时，加入名字规则的说明
    /// </summary>
    protected void VerificationName(string text, ref List<string> errList)
    {
        // The length comes from NameUtils.GetLength, not string.Length. The ref passes this local
        // copy, so the caller's string is never changed.
        int len = NameUtils.GetLength(ref text);
        if (len < LegionCfg.LegionNameMinLength || len > LegionCfg.LegionNameMaxLength)
        {
            errList.Add(Language.Trans("##LegionCreate_NamePlaceHolder", LegionCfg.LegionNameMinLength, LegionCfg.LegionNameMaxLength));
        }
    }

    /// <summary>
    /// 军团简称长度不符合时，加入简称规则的说明
    /// </summary>
    protected void VerificationShortName(string text, ref List<string> errList)
    {
        int len = NameUtils.GetLength(ref text);
        if (len < LegionCfg.LegionShortNameMinLength || len > LegionCfg.LegionShortNameMaxLength)
        {
            // With equal bounds, e.g. 3 and 3, the message names one exact length instead of a
            // range.
            if (LegionCfg.LegionShortNameMinLength == LegionCfg.LegionShortNameMaxLength)
            {
                errList.Add(Language.Trans("##LegionCreate_ShortNamePlaceHorlder_Same", LegionCfg.LegionShortNameMinLength));
            }
            else
            {
                errList.Add(Language.Trans("##LegionCreate_ShortNamePlaceHorlder", LegionCfg.LegionShortNameMinLength, LegionCfg.LegionShortNameMaxLength));
            }
        }
    }
}
