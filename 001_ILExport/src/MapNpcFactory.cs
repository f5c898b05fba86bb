/*
 * Looks up an NPC configuration by its type and level.
 */
using System;
using Core;
using System.Collections.Generic;

public class MapNpcFactory : ConfigFactory<MapNpcFactory>
{
    /// <summary>
    /// Scans all configs in turn and returns the first match in dictionary order, or null if
    /// nothing matches.
    /// </summary>
    public static MapNpcModel GetIdByLevelAndType(int type, int level)
    {
        Dictionary<ushort, MapNpcModel> configs = MapNpcModel.GetConfigs();
        foreach (MapNpcModel model in configs.Values)
        {
            if (model.Type == type && model.Level == level)
            {
                return model;
            }
        }

        return null;
    }
}
