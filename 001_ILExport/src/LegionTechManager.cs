/*
 * Holds the legion's tech points and a cache of LegionTech objects keyed by sid. Decode replaces
 * the whole set from a snapshot, and UpdateTech changes one tech's level. The aggregate methods
 * sum status properties over every cached tech to derive totals such as radius and free count.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class LegionTechManager
{
    protected int _techPoint;
    protected Dictionary<ushort, LegionTech> _techTree;

    public LegionTechManager()
    {
        _techPoint = 0;
        _techTree = new Dictionary<ushort, LegionTech>();
    }

    public int TechPoint { get { return _techPoint; } }

    /// <summary>
    /// Creates the tech from config on its first request and caches it, so later calls return the
    /// same object.
    /// </summary>
    public LegionTech GetTech(ushort sid)
    {
        LegionTech tech;
        if (_techTree.TryGetValue(sid, out tech))
        {
            return tech;
        }
        else
        {
            tech = BaseConfig<LegionTech, LegionTechFactory>.CreateEntity(sid);
            _techTree.Add(tech.Sid, tech);
            return tech;
        }
    }

    public StatusPropertyCollect GetAllStatusProperty()
    {
        StatusPropertyCollect p = new StatusPropertyCollect();
        foreach (var item in _techTree)
        {
            p += item.Value.GetStatusProperty();
        }
        return p;
    }

    /// <summary>
    /// Clears the cache before filling it. The one-byte count caps a snapshot at 255 techs, and a
    /// duplicate sid makes Dictionary.Add throw. Points set here raise no change event, unlike
    /// SetTechPoint.
    /// </summary>
    public LegionTechManager Decode(ByteArray data)
    {
        _techPoint = data.ReadInt32();
        _techTree.Clear();
        int s = data.ReadUInt8();
        for (int i = 0; i < s; i++)
        {
            var tech = LegionTech.Decode(data);
            _techTree.Add(tech.Sid, tech);
        }
        return this;
    }

    /// <summary>
    /// A sid that is not yet cached is created through GetTech before its level is set.
    /// </summary>
    public LegionTechManager UpdateTech(ByteArray data)
    {
        ushort sid = data.ReadUInt16();
        var lev = data.ReadUInt8();
        var tech = GetTech(sid);
        tech.SetLevel(lev);
        return this;
    }

    public LegionTechManager SetTechPoint(int value)
    {
        _techPoint = value;
        CMDCenter.DispatchCmd("LegionTech_TechPoint_Changed", _techPoint);
        return this;
    }

    /// <summary>
    /// Adds the configured base to each tech's range bonus, casting each bonus to int; for example,
    /// base 10 with techs giving 2 and 3 yields 15.
    /// </summary>
    public int GetLegionRadius()
    {
        int add = 0;
        int normal = CommonConfig.GetConfig(CommonCfgType.LEGION_RADIUS).Datas[0];
        foreach (var item in _techTree.Values)
        {
            add += (int)(item.GetStatusProperty().GetValue(StatusPropertyType.LegionLocationRange));
        }
        return add + normal;
    }

    public int GetLegionFreeCount()
    {
        int add = 0;
        int normal = CommonConfig.GetConfig(CommonCfgType.LEGION_LEVEL_FREE).Datas[0];
        foreach (var item in _techTree.Values)
        {
            add += (int)(item.GetStatusProperty().GetValue(StatusPropertyType.LegionFreeCount));
        }
        return add + normal;
    }
}
