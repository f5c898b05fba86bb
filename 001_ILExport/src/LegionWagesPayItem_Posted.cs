/*
 * Wage row whose maximum ratio comes from LegionCfg's posted setting, set before base Start.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团工资-副堂主条目
/// </summary>
public class LegionWagesPayItem_Posted : LegionWagesPayItem
{
    /// <summary>
    /// 开始
    /// </summary>
    protected override void Start()
    {
        _maxRatio = LegionCfg.LegionWagesPostedMaxRatio;
        base.Start();
    }
}
