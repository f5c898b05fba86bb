/*
 * Holds one unlock requirement (a type, a threshold and an optional entity id) and tests it
 * against the current player state in Check. Resource types compare a player amount with Value.
 * Building, technology, prop and legion types first look the entity up by Sid. The soldier type
 * checks only whether Sid is unlocked. Values are set once by the constructor and are read-only
 * afterwards.
 */
using System;
using System.Diagnostics;

/// <summary>
/// 解锁条件的一个项
/// </summary>
public class ConditionCell
{
    /// <summary>
    /// 条件类型
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ConditionType _type;
    public ConditionType Type
    {
        get
        {
            return _type;
        }
        private set
        {
            _type = value;
        }
    }

    /// <summary>
    /// 条件数值
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _value;
    public int Value
    {
        get
        {
            return _value;
        }
        private set
        {
            _value = value;
        }
    }

    /// <summary>
    /// 实体Id
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ushort _sid;
    public ushort Sid
    {
        get
        {
            return _sid;
        }
        private set
        {
            _sid = value;
        }
    }

    /// <summary>
    /// sid defaults to 0 for types that compare a plain player amount and never read Sid.
    /// </summary>
    public ConditionCell(ConditionType type, int value, ushort sid = 0)
    {
        Type = type; Value = value; Sid = sid;
    }
    /// <summary>
    /// 检查条件是否满足
    /// </summary>
    public bool Check()
    {
        switch (Type)
        {
            case ConditionType.Wood: return Player.Instance.Wood >= Value;
            case ConditionType.Iron: return Player.Instance.Iron >= Value;
            case ConditionType.Silver: return Player.Instance.Silver >= Value;
            case ConditionType.Coin: return Player.Instance.Gold >= Value;

            // A functional building is looked up by Sid first; when none is found, Sid is treated
            // as a source building and its highest level is compared instead.
            case ConditionType.Building:
                {
                    Building b = Player.Instance.City.GetFuncBuilding(Sid);
                    if (b == null) {
                        return Player.Instance.City.GetMaxSourceBuildingLevel(Sid) >= Value;
                    }
                    return b.Level >= Value;
                }
            // Value is ignored here; the condition holds as soon as Sid is unlocked.
            case ConditionType.Soldier: return Player.Instance.BattalionMgr.IsUnlock(Sid);
            case ConditionType.Technology: return Player.Instance.TecMgr.GetTechnology(Sid).Level >= Value;
            case ConditionType.Prop: return Player.Instance.PropMgr.GetProp(Sid).Count >= Value;
            case ConditionType.LegionLevel: return Player.Instance.LegionMgr.Self.Level >= Value;
            case ConditionType.LegionTech: return Player.Instance.LegionMgr.Self.TechMgr.GetTech(Sid).Level >= Value;
            case ConditionType.LegionTechPoint: return Player.Instance.LegionMgr.Self.TechMgr.TechPoint >= Value;

            // Any type not listed never passes.
            default: return false;
        }
    }
}
