/*
 * Gathers the map's shared constants: marker kinds, march kinds, action buttons, cell display
 * states, border kinds, string tags and two layer masks. Each enum fixes its underlying type and
 * numeric values explicitly, so the numbers stay stable when members are added or reordered. The
 * masks are static fields exposed through read-only properties, and each selects exactly one
 * layer.
 */
using UnityEngine;

public class MapEnumManager
{
    /// <summary>
    /// Stored as ushort. The values are not contiguous: there is no member for 7 or 8.
    /// </summary>
    public enum MapSpecialType : ushort
    {
        Self = 1,               // 自己
        Location = 2,           // 坐标
        LegionCity = 3,         // 联盟城池
        LegionCommander = 4,    // 联盟军团长
        SmallMiracle = 5,       // 小地图奇迹
        BigMiracle = 6,         // 大地图奇迹
        Hole = 9,               // 虫洞
    }

    public enum MarchType : byte
    {
        Troops = 0,             // 征讨
        Scout = 1,              // 侦查
        Transport = 2,          // 运输
        Doctor = 3              // 医院
    }

    /// <summary>
    /// Byte-backed with contiguous values from 0 to 29, so a new action fits without changing the
    /// type until it passes 255.
    /// </summary>
    public enum MapFunctionEnum : byte
    {
        MoveBase = 0,           // 行军到基地
        EnterBase = 1,          // 进入基地
        PlayerInfo = 2,         // 玩家详情
        AidResources = 3,       // 协助资源
        AidTroops = 4,          // 协助守城
        Aggregate = 5,          // 集结
        Scout = 6,              // 侦查
        Attack = 7,             // 攻城
        Mining = 8,             // 挖宝
        Explain = 9,            // 奇遇说明
        Recall = 10,            // 召回行军
        TroopInfo = 11,         // 行军详情
        Collect = 12,           // 采集资源
        Share = 13,             // 向全服宣告我的职位
        AggTroops = 14,         // 驻守
        Hole = 15,              // 虫洞
        TargetReward = 16,      // 目标奖励
        WarSituation = 17,      // 战局
        OccupyRecall = 18,      // 占领召回行军
        WinnerAward = 19,       // 集结胜利奖励领取
        Title = 20,             // 头衔
        FreeHelp = 21,          // 玩家平民免走
        LegionTechnology = 22,  // 联盟科技
        SpeedUp = 23,           // 行军加速
        TroopDetailed = 24,     // 行军详情
        Retreat = 25,           // 撤退
        LegionMove = 26,        // 联盟迁移
        LegionExpel = 27,       // 联盟放逐
        Sign = 28,              // 标记
        MiracleAttack = 29,     // 奇迹攻城
    }


    /// <summary>
    /// Values run contiguously from 0 to 27 and are byte-backed; each value marks one way of
    /// showing a cell.
    /// </summary>
    public enum MapCellStateEnum : byte
    {
        Normal = 0,
        Self = 1,
        Friend = 2,
        Enemy = 3,
        AggEnemy = 4,
        NorResourse = 5,
        SelfResourse = 6,
        FriendResourse = 7,
        EnemyResourse = 8,
        Npc = 9,
        LegionCity = 10,
        SMiracle = 11,
        BMiracle = 12,
        Obstacle = 13,
        Hole = 14,
        WorldBoss = 15,
        CloseBMiracle = 16,
        CloseSMiracle = 17,
        ForwardMarch = 18,
        RetreatdMarch = 19,
        LegionNormal = 20,
        LegionEnemyPlayer = 21,
        SignSMiracle = 22,
        SignBMiracle = 23,
        DetailsSMiracle = 24,
        DetailsBMiracle = 25,
        ForwardRoute = 26,
        RetreatdRoute = 27

    }

    /// <summary>
    /// Compared by exact string, so renaming a value breaks every match that uses it.
    /// </summary>
    public const string MapLineTag = "MapLine";
    public const string MapFloorTag = "MapFloor";
    public const string MapSpecial = "MapSpecial";
    public const string MapTipsBtn = "MapTipsBtn";

    /// <summary>
    /// 1 &lt;&lt; 9 = 512, so only bit 9 is set and the mask hits layer 9 alone.
    /// </summary>
    static private LayerMask floorMask = 1 << 9;
    static public LayerMask FloorMask
    {
        get { return floorMask; }

    }
    /// <summary>
    /// 1 &lt;&lt; 10 = 1024, which selects layer 10 only.
    /// </summary>
    static private LayerMask uiMask = 1 << 10;
    static public LayerMask UiMask
    {
        get { return uiMask; }
    }

    public enum MapBorderType : byte
    {
        Legion = 0,     // 联盟迁移
        BigMiracle = 1, // 大地图奇迹
    }
}
