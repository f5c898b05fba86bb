/*
 * Map entry of type League, read from a binary message: the base fields first, then id, level,
 * name, short name and radius. Name joins the short name, the name and the level into one label.
 */
using Core;
public class MapDataLegion : MapDataBase
{
    private int id = 0;
    private byte radius = 0;
    private string shortName = null;

    public MapDataLegion() : base(MapDataType.League) { }

    public MapDataLegion(ByteArray data) : base(MapDataType.League)
    {
        ReadByte(data);
    }

    /// <summary>
    /// Base fields have to be read first. The level and name fields are inherited but filled here.
    /// </summary>
    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);
        id = data.ReadInt32();
        level = data.ReadInt32();
        name = data.ReadUTF8();
        shortName = data.ReadUTF8();
        radius = data.ReadUInt8();
    }
   
    public int Id { get { return id; } }
    public byte Radius { get { return radius; } }
    public string ShortName { get { return shortName; } }
    public string LegionName { get { return name; } }



    public override string Name
    {
        // For shortName ABC, name Wolves and level 3 this gives (ABC)Wolves lv.3.
        get { return string.Format("({0}){1} lv.{2}",shortName,name, level); }
    }
}
