/*
 * Read-only config record for a map cave: time, description key, reward id, banner and march icon
 * names, with the description and reward resolved when read.
 */
using Core;

public class MapCave : BaseConfig<MapCave, MapCaveFactory>
{
    readonly int t_time;//时间
    readonly string t_describe;//描述
    readonly ushort t_reward;//奖励
    readonly string t_banner;//贴图名
    readonly string t_marchIcon;//行军图标

    public string MarchIcon { get { return t_marchIcon; } }

    public string Banner { get { return t_banner; } }

    public int Time { get { return t_time; } }

    /// <summary>
    /// Prefixes the stored key with ## before passing it to Language.Trans.
    /// </summary>
    public string Describe { get { return Language.Trans("##" + t_describe); } }

    /// <summary>
    /// Builds the AwardData from the reward id on each access rather than keeping it.
    /// </summary>
    public AwardData Reward { get { return AwardData.CreateEntity(t_reward); } }
}
