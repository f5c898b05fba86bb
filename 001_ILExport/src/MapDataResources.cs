using Core;
using UnityEngine;

/// <summary>
/// 地图资源数据类
/// </summary>
public class MapDataResources : MapDataBase
{
    /// <summary>
    /// 资源模型
    /// </summary>
    private MapResourcesModel model;

    /// <summary>
    /// 联盟Id
    /// </summary>
    private int legionId;

    /// <summary>
    /// 开始采集时间
    /// </summary>
    private int beginTime;

    /// <summary>
    /// 采集结束时间
    /// </summary>
    private int overTime;

    /// <summary>
    /// 玩家SID，0表示无
    /// </summary>
    private int playerSid;

    public MapDataResources() : base(MapDataType.Resources)
    { }

    public MapDataResources(ByteArray data) : base(MapDataType.Resources)
    {
        ReadByte(data);
    }
    /// <summary>
    /// Field order must match the server stream: header, one byte config sid, int32 player sid,
    /// then legion id, begin and over times only when the player sid is above 0.
    /// </summary>
    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);

        // The sid is read as a single byte and widened, so only config sids 0 to 255 can be
        // reached.
        ushort sid = data.ReadUInt8();
        model = MapResourcesModel.GetConfig(sid);
        name = model.Name;
        level = model.Level;

        playerSid = data.ReadInt32();
        // When unoccupied, legionId, beginTime and overTime are not read and keep whatever values
        // they held before.
        if (playerSid > 0)
        {
            legionId = data.ReadInt32();
            beginTime = data.ReadInt32();
            overTime = data.ReadInt32();
        }

    }
    /// <summary>
    /// 是否已被占领
    /// </summary>
    public bool IsPlayer()
    {
        // Any sid above 0 counts as occupied; 0 and negative values both count as free.
        return playerSid > 0;
    }

    public MapResourcesModel Model
    {
        get { return model; }
    }

    /// <summary>
    /// 联盟Id
    /// </summary>
    public int LegionId
    {
        get { return legionId; }
    }

    /// <summary>
    /// 开始采集时间
    /// </summary>
    public int BeginTime
    {
        get { return beginTime; }
    }

    /// <summary>
    /// 采集结束时间
    /// </summary>
    public int OverTime
    {
        get { return overTime; }
    }

    /// <summary>
    /// 玩家SID，0表示无
    /// </summary>
    public int PlayerSid
    {
        get { return playerSid; }
    }

    /// <summary>
    /// 更新当前联盟
    /// </summary>
    /// <param name="legionId">联盟ID</param>
    public void UpdateLegionId(int legionId)
    {
        this.legionId = legionId;
    }

    /// <summary>
    /// 更新玩家数据
    /// </summary>
    /// <param name="playerId">玩家ID</param>
    /// <param name="legionId">联盟ID</param>
    /// <param name="beginTime">占领开始</param>
    /// <param name="overTime">占领结束</param>
    public void UpdatePlayerData(int playerId, int legionId, int beginTime, int overTime)
    {
        playerSid = playerId;
        this.legionId = legionId;
        this.beginTime = beginTime;
        this.overTime = overTime;
    }


}
