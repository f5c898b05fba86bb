/*
 * Wage row whose maximum ratio comes from LegionCfg's member setting, set before base Start.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团工资-团员条目
/// </summary>
public class LegionWagesPayItem_Member : LegionWagesPayItem
{
    /// <summary>
    /// 开始
    /// </summary>
    protected override void Start()
    {
        _maxRatio = LegionCfg.LegionWagesMemberMaxRatio;
        base.Start();
    }
}
