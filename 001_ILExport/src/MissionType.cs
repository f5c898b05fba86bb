/*
 * Config rows for mission types, loaded through BaseConfig with an empty factory. Name and Icon
 * resolve through Language and ResourceManager. t_sub is a bit mask in which bit 1 selects
 * achievement types and bit 2 mission types, so one row can belong to both lists.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class MissionTypeFactory : ConfigFactory<MissionTypeFactory>
{
}

public class MissionType : BaseConfig<MissionType, MissionTypeFactory>
{
    private readonly byte t_sub = 0;

    private readonly string t_name = null;

    private readonly string t_icon = null;

    public string Name
    {
        get
        {
            // The language key is t_name with "##" prepended.
            return Language.Trans("##" + t_name);
        }
    }

    public Sprite Icon
    {
        get
        {
            // Returns null when no path is set, and AchievementTypeItem then keeps its existing
            // sprite.
            if(!string.IsNullOrEmpty(t_icon))
            return ResourceManager.Instance.GetAsset<Sprite>(t_icon);

            return null;
        }
    }

    public static List<MissionType> GetMissionTypes()
    {
        return GetTypes(2);
    }

    public static List<MissionType> GetAchievementTypes()
    {
        return GetTypes(1);
    }

    private static List<MissionType> GetTypes(byte value)
    {
        List<MissionType> list = new List<MissionType>();

        foreach (var item in BaseConfig<MissionType, MissionTypeFactory>.GetConfigs())
        {
            // t_sub 3 matches both masks and 0 matches neither; order follows GetConfigs
            // enumeration.
            if ((item.Value.t_sub & value) > 0)
                list.Add(item.Value);
        }

        return list;
    }
}
