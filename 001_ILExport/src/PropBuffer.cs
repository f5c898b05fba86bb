/*
 * A buff prop whose name and description show its duration, taken from value. The description adds
 * the effect text of the StatusProperty named by bufferValue. Props listed in the
 * CRAZE_BUFF_LIMIT_PROP config get a limit text and cannot be used while the fanatical buff is
 * active.
 */
using System;
using Core;

/// <summary>
/// 玩法道具的基类：定义各种状态的buff
/// </summary>
public class PropBuffer : Prop
{
    public readonly int bufferValue;

    public override string LimitDesc
    {
        get
        {
            return this.GetLimitDesc();
        }
    }

    public override string Name
    {
        get
        {
            // The duration text is used for every buff prop, whatever its type byte.
            return Language.Trans("##" + base.t_name, new object[] { Number2StringUtils.Number2TimeString(this.value) });
        }
    }

    public override string Desc
    {
        get
        {
            // bufferValue is read as a StatusProperty sid, cast to ushort. That entry's type and
            // value become the second text argument, after the duration.
            StatusProperty statusProperty = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity((ushort)this.bufferValue);
            string valueDescription = StatusProperty.GetValueDescription(statusProperty.Type, statusProperty.Value);
            return Language.Trans("##" + base.t_desc, new object[] { Number2StringUtils.Number2TimeString(this.value), valueDescription });
        }
    }

    /// <summary>
    /// 是否可以使用
    /// </summary>
    public override bool CanUse()
    {
        bool result = true;
        //如果是战狂红燧石，且已经拥有了战狂buff，不能使用
        if (this.IsWarFreeProp())
        {
            // For listed props the result is the opposite of the active-buff check; every other
            // buff prop can be used.
            return !Player.Instance.BaseGainMgr.CheckFanaticalBuff();
        }
        return result;
    }

    private string GetLimitDesc()
    {
        if (IsWarFreeProp())
        {
            return Language.Trans("##14153");
        }
        else
        {
            return "";
        }
    }

    public bool IsWarFreeProp()
    {
        // The config's Datas list holds the sids of the limited props.
        int[] datas = CommonConfig.GetConfig(CommonCfgType.CRAZE_BUFF_LIMIT_PROP).Datas;
        foreach (int num in datas)
        {
            if (num == this.sid)
            {
                return true;
            }
        }
        return false;
    }

    public override void DoUsing(int count = 1)
    {
    }
}
