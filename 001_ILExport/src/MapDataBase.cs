/*
 * Holds the state shared by every map entry: grid position, entry kind, display name and level.
 * Subclasses override ReadByte and call this base version first, because the two coordinates sit
 * at the start of each entry's bytes.
 */
using Core;
using UnityEngine;

/// <summary>
/// 地图数据基类
/// </summary>
public class MapDataBase
{
    /// <summary>
    /// 地图数据类型
    /// </summary>
    public enum MapDataType : byte
    {
        Resources = 0,
        NPC = 1,
        Player = 2,
        League = 3,
        Special = 4,
    }

    /// <summary>
    /// Read as signed 16-bit values, so each coordinate ranges from -32768 to 32767 even though it
    /// is stored as int.
    /// </summary>
    protected int x;
    protected int y;
    private MapDataType dataType;
    protected string name;
    protected int level;

    public MapDataBase(MapDataType dataType)
    {
        this.dataType = dataType;
    }

    /// <summary>
    /// 设置名称
    /// </summary>
    public void SetName(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Reads x and then y, using 4 bytes in total; swapping the two reads would swap the axes.
    /// </summary>
    public virtual void ReadByte(ByteArray data)
    {
        x = data.ReadInt16();
        y = data.ReadInt16();
    }

    public int X
    {
        get { return x; }
    }

    public int Y
    {
        get { return y; }
    }

    public MapDataType DataType
    {
        get { return dataType; }
    }

    /// <summary>
    /// Returns 0 unless a subclass supplies an identifier; the NPC entry returns its instance id
    /// here.
    /// </summary>
    public virtual int TargetId
    {
        get { return 0; }
    }

    public virtual string Name
    {
        get { return name; }
    }

    public int Level
    {
        get { return level; }
    }
}
