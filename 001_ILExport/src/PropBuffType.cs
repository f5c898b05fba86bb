/*
 * Config for a prop buff type that groups several buff sids. Callers set CompleteTime and
 * UsefulBuffsid at runtime. The methods derive the remaining duration and the props tied to the
 * buffs, and the name and description pick the chosen buff's text when UsefulBuffsid is set.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class PropBuffType : BaseConfig<PropBuffType, PropBuffTypeFactory>
{
    public const ushort WAR_FREE_PROTOCOL = 1;

    private readonly ushort[] t_buffSid;

    private readonly string t_icon;

    private readonly string t_name;

    private readonly string t_des;

    private readonly string t_nameRemark;

    private int completeTime;

    private ushort m_usefulBuffsid;

    public ushort[] BuffSidArr => t_buffSid;

    public string Name => Language.Trans("##" + t_name);

    public string Icon => t_icon;

    public string Des => Language.Trans("##" + t_des);

    public string NameRemark => t_nameRemark;

    public int CompleteTime
    {
        set => completeTime = value;
        get => completeTime;
    }

    public virtual int GetRemainingtime()
    {
        var duration = CompleteTime - ServerDateSync.Instance.ServerUTC;
        // Clamped at zero: CompleteTime 1000 and server time 1300 give -300, reported as 0.
        duration = duration < 0 ? 0 : duration;
        return duration;
    }

    public List<Prop> GetPresetProps()
    {
        var props = new List<Prop>();
        for (var i = 0; i < BuffSidArr.Length; i++)
        {
            // Each buff sid expands into a BaseGain whose Datas entries are cast to prop sids.
            var gains = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(BuffSidArr[i]).Datas;
            for (var j = 0; j < gains.Length; j++)
                props.Add(Player.Instance.PropMgr.GetProp((ushort)gains[j]));
        }

        // Walking backward keeps RemoveAt from skipping the element that shifts into the removed
        // slot. Props with zero coin and zero count are dropped.
        for (var i = props.Count - 1; i >= 0; i--)
            if (props[i].coin == 0 && props[i].Count == 0)
                props.RemoveAt(i);
        return props;
    }

    public bool IsContainSid(ushort sid)
    {
        for (var i = 0; i < BuffSidArr.Length; i++)
            if (BuffSidArr[i] == sid)
                return true;
        return false;
    }

    public ushort UsefulBuffsid
    {
        set => m_usefulBuffsid = value;
        get => m_usefulBuffsid;
    }

    public string DetailNameDescription()
    {
        var name = Name;
        // Zero means no specific buff is chosen, so the type's own translated name is used.
        if (UsefulBuffsid == 0)
        {
            return name;
        }

        // A chosen buff overrides the type name with that BaseGain's name.
        var baseGain = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(UsefulBuffsid);
        name = baseGain.Name;
        return name;
    }

    public string DetailDescription()
    {
        var des = Des;
        // Same fallback rule as the name: zero keeps the type's description, otherwise the chosen
        // BaseGain's description is used.
        if (UsefulBuffsid == 0)
        {
            return des;
        }

        var baseGain = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(UsefulBuffsid);
        des = baseGain.Des;
        return des;
    }
}
