using System.Collections.Generic;
using Core;

/// <summary>
/// The landmark's title holder (marshal of the occupying legion) with its legion bonus slots and
/// prison slots.
/// </summary>
public class MapMiracleCheckBuffData
{
    private int marshalId;
    public int MarshalID { get { return marshalId; } }

    /// <summary>
    /// Null while no one holds the title.
    /// </summary>
    private string marshalHead;
    public string MarshalHead { get { return marshalHead; } }

    private string marshalName;
    public string MarshalName { get { return marshalName; } }

    private string legionNickName;
    public string LegionNickName { get { return legionNickName; } }

    public List<LegionBuffData> legionBuf = new List<LegionBuffData>();

    public List<DeBuffData> DeBuff = new List<DeBuffData>();

    /// <summary>
    /// Reads the marshal id (head, name, legion short name follow when it is not 0), then a byte
    /// count of legion bonus slots and a byte count of prison slots, each followed by its slots.
    /// </summary>
    public MapMiracleCheckBuffData BytesRead(ByteArray data)
    {
        marshalId = data.ReadInt32();
        if (marshalId != 0)
        {
            marshalHead = data.ReadUTF8();
            marshalName = data.ReadUTF8();
            legionNickName = data.ReadUTF8();
        }
        byte num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            legionBuf.Add(new LegionBuffData().BytesRead(data));
        }
        num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            DeBuff.Add(new DeBuffData().BytesRead(data));
        }
        return this;
    }
}
