/*
 * Battle display config for one troop type: prefab, prefab key and interval, plus a Count that
 * BattleManager sets at runtime.
 */
using Core;

/// <summary>
/// 战斗展示士兵配置
/// </summary>
public class BattleDisplaySoldier : BaseConfig<BattleDisplaySoldier, BattleDisplaySoldierFactory>
{
    private int interval;
    private string prefab;
    private int count;
    private string prefabKey;

    public int Interval
    {
        get { return interval; }
    }

    public string Prefab
    {
        get { return prefab; }
    }

    /// <summary>
    /// The only writable property; it stores the scaled, capped number of display models.
    /// </summary>
    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    public string PrefabKey
    {
        get {
            return prefabKey;
        }
    }

    public BattleDisplaySoldier()
    {
        interval = 0;
        prefab = string.Empty;
        prefabKey = string.Empty;
    }
}
