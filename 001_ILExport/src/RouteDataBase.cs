/*
 * Holds one march route on the world map as sent by the server, and derives the unit's current
 * position, remaining time and progress from it. ReadByte must run on every update, because it
 * also converts the speed, recomputes the start and end times and caches the straight-line
 * distance that GetCurrentLocation relies on. GetRole classifies a route relative to the local
 * player. MarchProgressModel carries the time text and fraction that GetProgressValue hands back.
 */
using Core;
using UnityEngine;

public class RouteDataBase
{
    #region 或许需要修改的属性  
    private int id;             // 路线ID  
    private int endTime;        // 结束时间
    private int sourceId;       // 发起方玩家ID (发起方可能也是目标方)
    protected int targetId;      // 目的方ID (目标方可能有一方不是玩家)

    private TargetTypeEnum targetType;  // 目标方的类型
    protected string targetName;        // 目标方的名字
    protected int legionId;             // 目标方的军团ID


    private int x;              // 原X坐标  
    private int y;              // 原Y坐标  
    private int targetX;        // 目标X坐标  
    private int targetY;        // 目标Y坐标  
    protected float speed;        // 速度 
    protected int initNeedTime;   // 初始所需时间

    protected StatusEnum status;          // 军队状态 1前进 2驻扎 3返回 4完成状态
    protected RouteTypeEnum routeType;     // 路线类型  0远征 1运送 2侦查
    #endregion

    private float distance;      // 到达目标的距离
    protected int begionTime;     // 开始计时的站坐标时间

    // 屯田状态固定耗时
    public const byte FaultTime = 3;

    /// <summary>
    /// A new route counts as finished until ReadByte sets its status.
    /// </summary>
    public RouteDataBase()
    {
        status = StatusEnum.Over;
    }

    /// <summary>  
    /// 服务器数据写入数据对象    更新路线数据时 必须调用该方法以更新其他数据
    /// </summary>  
    /// <param name="data"> 写入的数据对象 </param>  
    public virtual void ReadByte(ByteArray data)
    {
        // Fields are read in a fixed stream order. The end time is held in a local until
        // initNeedTime has been read, because UpdateEndTime needs both.
        id = data.ReadInt32();

        int time = data.ReadInt32();      // 结束时间 

        sourceId = data.ReadInt32();      // 发起方ID

        targetId = data.ReadInt32();      // 目标方ID

        // 获取目标信息
        targetType = (TargetTypeEnum)data.ReadUInt8();
        targetName = data.ReadUTF8();
        legionId = data.ReadInt32();

        x = data.ReadInt16();             // 原X坐标   
        y = data.ReadInt16();             // 原Y坐标  
        targetX = data.ReadInt16();       // 目标X坐标 
        targetY = data.ReadInt16();       // 目标Y坐标  
        ushort speedValue = data.ReadUInt16();
        SetSpeed(speedValue);             // 单位移动速度

        initNeedTime = data.ReadInt32();
        status = (StatusEnum)data.ReadInt8();
        UpdateEndTime(time);

        // Cached so that position lookups don't recompute it; it is zero when the start and target
        // coincide.
        distance = Vector2.Distance(new Vector2(x, y), new Vector2(targetX, targetY));
    }

    protected void SetSpeed(ushort value)
    {
        // The server sends speed in thousandths; example: 1500 becomes 1.5.
        speed = value * 1.0f / 1000;
    }

    protected void UpdateEndTime(int value)
    {
        // The start is the end minus the initial travel time, and the stored end is one later to
        // absorb clock differences. Example: an end of 1000 and an initNeedTime of 300 give
        // begionTime 700 and endTime 1001.
        begionTime = value - initNeedTime;
        endTime = value + 1;  // 防止时间差带来的误差
    }

    // 获取当前地物所在的位置
    public GamePosition GetCurrentLocation()
    {
        if (status == StatusEnum.Stationed)
        {
            // 驻扎状态，当前位置即为目标位置
            return new GamePosition(targetX, targetY);
        }

        // Remaining time times speed gives the distance still to cover, taking the speed as
        // constant along the straight line.
        int curTime = EndTime - ServerDateSync.Instance.ServerUTC;
        float curDistance = speed * curTime;       // 通过时间计算当前距离目标的路径  
        Vector2Int startPos;
        Vector2Int targetPos;

        // 通过到达和开始的时间判定调换出发点和目标点
        if (status == StatusEnum.Returns)
        {
            // 返回
            startPos = new Vector2Int(targetX, targetY);
            // Returning units travel from the target back to the origin, so the endpoints swap.
            targetPos = new Vector2Int(x, y);
        }
        else
        {
            startPos = new Vector2Int(x, y);
            targetPos = new Vector2Int(targetX, targetY);
        }
        // t is covered distance over total distance. Example: distance 100, speed 2 and 10 units
        // of time left give 20 still to go and t = 0.8. Vector2.Lerp clamps t to the range 0 to 1.
        Vector2 curVector = Vector2.Lerp(startPos, targetPos, (distance - curDistance) / distance);  //  根据比例求出当前坐标  
        GamePosition gamePos = new GamePosition();
        // Flooring snaps the point to integer map coordinates.
        gamePos.X = Mathf.FloorToInt(curVector.x);
        gamePos.Y = Mathf.FloorToInt(curVector.y);
        return gamePos;
    }

    // 屯田状态默认没有进度  
    public virtual MarchProgressModel GetProgressValue()
    {
        // Only moving or returning routes have progress; stationed and finished routes return
        // null.
        if (status == StatusEnum.GO || status == StatusEnum.Returns)
        {
            MarchProgressModel model = new MarchProgressModel();
            int surplusTime = GetSurplusTime();       // 剩余时间  屯田默认结束时间 和 发起时间   
            float curDistance = speed * surplusTime;   // 通过时间计算当前距离目标的路径  

            model.TimeStr = StringFormat.TimeFormat(surplusTime);
            // Fraction of the initial travel time already spent; example: an initNeedTime of 300
            // with 60 left gives 0.8.
            float progressValue = 1 - surplusTime * 1.0f / initNeedTime;
            model.ProgressValue = progressValue;
            return model;
        }
        return null;
    }

    public int GetSurplusTime()       // 剩余时间
    {
        // Clamped at zero so that a late update never yields negative time.
        int value = endTime - ServerDateSync.Instance.ServerUTC;
        return value > 0 ? value : 0;
    }

    /// <summary>  
    /// 获取地物的角色身份  0 自己 1 自己同盟 2 自己敌人 3援助
    /// </summary>  
    /// <param name="routedata"> 路线数据模型  </param>  
    public static int GetRole(RouteDataBase routedata)
    {
        // Checks run in priority order: the player's own route gives 0 and the same legion gives
        // 1. A route aimed at the player or at one of the player's resource points gives 3, and
        // any other route gives 2.
        if (routedata.SourceId == Player.Instance.UserID)      // 为发起方
        {
            return 0;
        }
        else if (Player.Instance.IsSameLeague(routedata.legionId))
        {
            return 1;
        }
        else if (routedata.TargetId == Player.Instance.UserID)
        {
            return 3;
        }
        else
        {
            // 自己资源点遣返军备营
            if (Player.Instance.RouteGroup.IsSelfResources(routedata.TargetX, routedata.TargetY))
            {
                return 3;
            }
            return 2;
        }
    }

    public int X { get { return x; } }
    public int Y { get { return y; } }
    public int TargetX { get { return targetX; } }
    public int TargetY { get { return targetY; } }
    public int EndTime { get { return endTime; } }
    public float Speed { get { return speed; } }
    public StatusEnum Status { get { return status; } }
    public int SourceId { get { return sourceId; } }
    public TargetTypeEnum TargetType { get { return targetType; } }
    public int Id { get { return id; } }
    public RouteTypeEnum RouteType { get { return routeType; } }
    public int TargetId { get { return targetId; } }
    public string TargetName { get { return targetName; } }
    public int LegionId { get { return legionId; } }

    // 路线类型
    public enum RouteTypeEnum : sbyte
    {
        MARCH = 0,      // 远征
        TRANSPORT = 1,  // 运输
        SCOUT = 2,      // 侦查
    }

    // 状态
    public enum StatusEnum : sbyte
    {
        GO = 1,         // 前进
        Stationed = 2,  // 驻扎
        Returns = 3,    // 返回
        Over = 4,       // 完成
    }

    // 目标类型
    public enum TargetTypeEnum : byte
    {
        Resources = 0,    // 资源      首城
        NPC = 1,          // NPC       主城
        Player = 2,       // 玩家        
        League = 3,       // 军团      军备营  特殊
        Special = 4,      // 特殊       风车磨坊  伐木场  资源福利
    }
}

// 进度模型
public class MarchProgressModel
{
    private string timeStr;
    private string progressStr;
    private float progressValue;

    public string TimeStr { get { return timeStr; } set { timeStr = value; } }
    public string ProgressStr { get { return progressStr; } set { progressStr = value; } }
    public float ProgressValue { get { return progressValue; } set { progressValue = value; } }
}
