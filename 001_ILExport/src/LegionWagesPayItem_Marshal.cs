/*
 * Wage row whose maximum ratio comes from LegionCfg's marshal setting, set before base Start.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团工资-堂主条目
/// </summary>
public class LegionWagesPayItem_Marshal : LegionWagesPayItem
{
    /// <summary>
    /// 开始
    /// </summary>
    protected override void Start()
    {
        _maxRatio = LegionCfg.LegionWagesMarshalMaxRatio;
        base.Start();
    }
}
