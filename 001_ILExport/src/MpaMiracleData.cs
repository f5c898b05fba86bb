/*
 * Holds one opened miracle entry of the map data, typed as a special map record. ReadByte reads
 * fields from the ByteArray in a fixed order: a 16-bit id, an 8-bit state, then 32-bit start time,
 * end time and legion ID, so the order must match the byte layout being read. It also logs the id.
 * The properties expose these values, and LegionID is the only one that can be set.
 */
using Core;
using UnityEngine;


public class MpaMiracleData : MapDataBase
{
    private short id;
    private byte state;
    private int startTime;
    private MapMiracle model;
    private int endTime;
    private int legionID;
    public MpaMiracleData() : base(MapDataBase.MapDataType.Special)
    {
    }

    public MpaMiracleData(ByteArray data) : base(MapDataBase.MapDataType.Special)
    {
        this.ReadByte(data);
    }

    public override void ReadByte(ByteArray data)
    {
        this.id = data.ReadInt16();
        this.state = data.ReadUInt8();
        this.startTime = data.ReadInt32();
        this.endTime = data.ReadInt32();
        this.LegionID = data.ReadInt32();
        Debug.LogFormat("开放的大小奇迹SID：{0}", this.id);
    }

    public int LegionID
    {
        get
        {
            return this.legionID;
        }

        set
        {
            this.legionID = value;
        }
    }

    public short SID
    {
        get
        {
            return this.id;
        }
    }

    public byte State
    {
        get
        {
            return this.state;
        }
    }

    public int StartTime
    {
        get
        {
            return this.startTime;
        }
    }

    public int EndTime
    {
        get
        {
            return this.endTime;
        }
    }

    public MapMiracle Model
    {
        get
        {
            return this.model;
        }
    }
}
