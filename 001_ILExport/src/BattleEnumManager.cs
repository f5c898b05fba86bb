/// <summary>
/// Groups the battle's shared enums and event-name constants, and maps a camp to the opposing camp.
/// </summary>
public class BattleEnumManager
{
    /// <summary>
    /// 战场中的事件枚举
    /// </summary>
    public enum BattleEventEnum
    { 
        FIGHT_SHELL_BLAST = 0,              // 发生了炮弹爆炸
        FIGHT_FIND_TARGET = 1,              // 开始寻找攻击目标
        FIGHT_UNDER_ATTACK = 2,             // 受到攻击
        FIGHT_SHELL_SHOOT = 3               // 火炮开始发射
    }

    public const string EVENT_SHOW_MORALE = "EVENT_SHOW_MORALE";                // 触发刷新士气的事件
    public const string EVENT_FIGHT_OVER = "EVENT_FIGHT_OVER";  

    /// <summary>
    /// 兵种的阵营
    /// </summary>
    public enum CampEnum : byte
    {
        Attacker = 0,
        Defender = 1,
    }

    /// <summary>
    /// 兵种的状态
    /// </summary>
    public enum ActionEnum : byte
    { 
        Normal = 0,
        Attack = 1,
        Die = 2,
        Move = 3,
    }

    /// <summary>
    /// 兵种类型
    /// </summary>
    public enum TroopEnum : byte
    {
        /// <summary>
        /// BattleTroopData fixes each type's range: Cavalry is CloseRange, FireLock is RemoteRange
        /// and Cannon is AllRange. BattleTroopPosition casts config integers 0 to 2 into these
        /// values.
        /// </summary>
        Cavalry = 0,
        FireLock = 1,
        Cannon = 2,
    }

    /// <summary>
    /// 攻击范围
    /// </summary>
    public enum RangeEnum : byte
    {
        CloseRange = 0,
        RemoteRange = 1,
        AllRange = 2,
    }

    /// <summary>
    /// 士气的状态:正常，上升，下降
    /// </summary>
    public enum MoraleEnum : byte
    {
        Normal = 0,
        Up = 1,
        Down = 2,
    }

    public static CampEnum getEnemyCamp(CampEnum camp)
    {
        // Any value other than Attacker, including an undefined byte, maps to Attacker.
        if (camp == CampEnum.Attacker)
            return CampEnum.Defender;
        else
            return CampEnum.Attacker;
    }
}
