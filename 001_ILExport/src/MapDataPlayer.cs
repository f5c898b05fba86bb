using Core;
using UnityEngine;
public class MapDataPlayer : MapDataBase
{

    /// <summary>
    /// 玩家SID
    /// </summary>
    private int sid;

    /// <summary>
    /// 保护时间
    /// </summary>
    private int protectiveTime;

    /// <summary>
    /// 起火时间
    /// </summary>
    private int fireTime;

    /// <summary>
    /// 联盟ID
    /// </summary>
    private int m_LegionId;

    /// <summary>
    /// 联盟名字
    /// </summary>
    private string m_ShortName;

    /// <summary>
    /// 国家标识
    /// </summary>
    private ushort m_CountryId;

    public MapDataPlayer() : base(MapDataType.Player)
    { }

    public MapDataPlayer(ByteArray data) : base(MapDataType.Player)
    {
        ReadByte(data);
    }
    /// <summary>
    /// Field order must match the server stream: header, int32 sid, signed byte level, two int32
    /// times, UTF-8 name, int32 legion id, UTF-8 short name, uint16 country id.
    /// </summary>
    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);

        sid = data.ReadInt32();
        // Level is read as one signed byte, so values run from -128 to 127.
        level = data.ReadInt8();

        protectiveTime = data.ReadInt32();
        fireTime = data.ReadInt32();

        name = data.ReadUTF8();

        m_LegionId = data.ReadInt32();
        m_ShortName = data.ReadUTF8();

        m_CountryId = data.ReadUInt16();

        //没国旗，暂时默认为蜀国
        if (m_CountryId == 0)
        {
            m_CountryId = 1;
        }
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    /// <param name="protectiveTime"></param>
    /// <param name="fireTime"></param>
    public void UpdateTime(int protectiveTime, int fireTime)
    {
        this.protectiveTime = protectiveTime;
        this.fireTime = fireTime;
    }

    /// <summary>
    /// 更新联盟ID
    /// </summary>
    /// <param name="legionId"></param>
    public void UpdateLegionId(int legionId)
    {
        m_LegionId = legionId;
    }

    /// <summary>
    /// 更新联盟名字
    /// </summary>
    /// <param name="legionName"></param>
    public void UpdateLegionName(string legionName)
    {
        m_ShortName = legionName;
    }

    public override int TargetId
    {
        get
        {
            return sid;
        }
    }

    /// <summary>
    /// 玩家Sid
    /// </summary>
    public int Sid
    {
        get { return sid; }
        // Changing Sid also changes TargetId, which returns the same field.
        set { sid = value; }
    }

    public int ProtectiveTime
    {
        get { return protectiveTime; }
    }

    /// <summary>
    /// 联盟ID，未加入为0
    /// </summary>
    public int LegionId
    {
        get { return m_LegionId; }
    }

    /// <summary>
    /// 联盟名字，可能为空
    /// </summary>
    public string LeginShortName
    {
        get { return m_ShortName; }
    }

    /// <summary>
    /// 国家标识
    /// </summary>
    public ushort CountryId
    {
        get { return m_CountryId; }
    }


    /// <summary>
    /// 起火时间
    /// </summary>
    public int FireTime
    {
        get { return fireTime; }
    }

}
