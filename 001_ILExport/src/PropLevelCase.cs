/*
 * Item case whose use can depend on building levels. t_limit is read in triples of type, building
 * id and level, so its length is taken as a multiple of three. CanUse fails when any type-1 triple
 * names a building below its level, and LimitDesc describes the first type-1 triple.
 */
using Core;

public class PropLevelCase : PropCase
{
    public override bool CanUse()
    {
        if (t_limit == null)
            return true;
        // A null t_limit means no limit; e.g. {1, 5, 10} needs building 5 at level 10 or higher.
        for (int i = 0; i < t_limit.Length; i += 3)
        {
            var type = t_limit[i];
            if (type == 1)
            {
                var building = Player.Instance.City.GetBuildingBySid((ushort)t_limit[i + 1]);
                if (building.Level < t_limit[i + 2])
                    return false;
            }
        }
        return true;
    }

    public override string LimitDesc
    {
        get
        {
            if (t_limit != null)
            {
                for (int i = 0; i < t_limit.Length; i += 3)
                {
                    var type = t_limit[i];
                    if (type == 1)
                    {
                        return Language.Trans("##1641", BaseConfig<Building, BuildingFactory>.GetConfig((ushort)t_limit[i + 1]).Name, t_limit[i + 2]);
                    }
                }
            }
            return "";
        }
    }

    protected readonly int[] t_limit;
}
