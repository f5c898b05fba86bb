/*
 * Holds one special map tile, a hole or a miracle, decoded from the server byte stream, and
 * derives countdowns for the miracle's swear and defense phases. ReadByte fills the fields, and
 * UpdateDefensePoint later patches the defense value, phase start and occupier, then broadcasts
 * the id. The timing properties combine startTime, SwearTime, UpdateDefenseTime and the synced
 * server clock, so they change as time passes without any new data.
 */
using Core;
using UnityEngine;
/// <summary>
/// 地图特殊数据(预留)
/// </summary>
public class MapDataSpecial : MapDataBase
{
    public enum MapSpecialType : byte
    {
        Hole,       //洞口
        Miracle,    //奇迹
    }

    private MapSpecialType type;
    private ushort id;              // 洞口Sid/奇迹地图配置ID

    private string legionNick;
    private int legionId;
    private int legionIcon;         // 当前军团
    private int nextTime;           // 洞口为0，奇迹则为下一级的到时时间戳，当前达到满级状态为0
    private string marshalName;     // 领主名称
    private short defensivePoint;   // 当前防御值, 0为被攻陷
    private int startTime;          // 宣誓那刻的时间(新的一阶段开始的时间)
    private int occID;              // 领主ID

    public int UpdateDefenseTime = 1800;//提升防御阶段一共时间
    public int SwearTime = 300;//宣誓时间

    public MapDataSpecial() : base(MapDataBase.MapDataType.Special)
    {

    }

    public MapDataSpecial(ByteArray data) : base(MapDataBase.MapDataType.Special)
    {
        ReadByte(data);
    }

    public void UpdateDefensePoint(short defensePoint, int startTime, int occId)
    {
        // Overwrites the values read in ReadByte, then dispatches "Map_UpdateDefensePoint" with
        // the tile id so listeners can refresh.
        defensivePoint = defensePoint;
        this.startTime = startTime;
        occID = occId;
        UnityEngine.Debug.Log("更新防御点建筑ID" + id);
        CMDCenter.DispatchCmd("Map_UpdateDefensePoint", id);
    }

    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);
        // Reads must follow the server's field order exactly. The base record comes first, then
        // type, id and nick, and the remaining fields only for miracles. A hole record leaves the
        // legion and defense fields untouched.
        type = (MapSpecialType)data.ReadUInt8();
        id = data.ReadUInt16();
        legionNick = data.ReadUTF8();

        if (type == MapSpecialType.Miracle)
        {
            legionId = data.ReadInt32();
            legionIcon = data.ReadInt32();
            nextTime = data.ReadInt32();
            marshalName = data.ReadUTF8();
            defensivePoint = data.ReadInt16();
            startTime = data.ReadInt32();
            occID = data.ReadInt32();
            // The config entry looked up here is used only for the log line below.
            MapMiracle egg = BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity(id);
            Debug.LogFormat("大小奇迹名字{0}，防御值{1},宣示时间{2}", egg.name, defensivePoint, startTime);
        }
    }

    /// <summary>
    /// Builds a tile directly from coordinates and type, with no stream. Legion and defense fields
    /// keep their defaults, so IsHold is false and IsAttack is true.
    /// </summary>
    public MapDataSpecial(int x, int y, MapSpecialType type, ushort id) : base(MapDataBase.MapDataType.Special)
    {
        this.x = x;
        this.y = y;
        this.type = type;
        this.id = id;
    }

    public MapSpecialType Type => type;
    public ushort MapMiracleSid => id;
    public int OccId => occID;
    public string LegionNick => legionNick;
    public int LegionId => legionId;
    public int LegionIcon => legionIcon;
    public override int TargetId => id;
    public int NextTime => nextTime;
    public string MarshalName => marshalName;
    public short DefensivePoint => defensivePoint;
    public int StartTime => startTime;
    /// <summary>
    /// Only the legion id decides occupation, so a zero id counts as unheld.
    /// </summary>
    public bool IsHold => legionId != 0;
    public bool IsAttack
    {
        get
        {
            Debug.Log("防御点数" + defensivePoint);
            // A defense value of zero is reported as under attack.
            return (defensivePoint == 0);
        }
    }
    /// <summary>
    /// 变成0的时间
    /// </summary>
    int AllTime
    {
        get
        {
            if (defensivePoint == 100)
            {
                return 0;
            }
            else
            {
                // Integer division drops any remainder, so 300 gives (3 - 1) * 1800 = 3600 and 350
                // gives the same.
                return ((defensivePoint / 100) - 1) * UpdateDefenseTime;
            }
        }
    }
    /// <summary>
    /// 下一次增加防御值的时间
    /// </summary>
    public int NextAddDefenseTime
    {
        get
        {
            // At 100 the countdown starts after the swear phase. With startTime + 600 as now: 1800
            // - (600 - 300) = 1500.
            if (defensivePoint == 100)
                return UpdateDefenseTime - (ServerDateSync.Instance.ServerUTC - (startTime + SwearTime));
            else
                return UpdateDefenseTime + AllTime - (ServerDateSync.Instance.ServerUTC - (startTime)) - SwearTime;
        }
    }
    /// <summary>
    /// 进入防御状态还有多久
    /// </summary>
    public int ArriveOccupyTime => SwearTime - (ServerDateSync.Instance.ServerUTC - startTime);

    /// <summary>
    /// 是否进入了防御状态
    /// </summary>
    public bool IsDefenseState => ServerDateSync.Instance.ServerUTC - startTime >= SwearTime;

    /// <summary>
    /// 奇迹防御状态描述
    /// </summary>
    public string MiracleDefenseState
    {
        get
        {
            return IsDefenseState ? Language.Trans("##10693") : Language.Trans("##10692");
        }
    }

    public void SetNextTime(int time)
    {
        nextTime = time;
    }
}
