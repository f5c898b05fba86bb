/*
 * Reads a count byte, then that many pairs of ushort sid and int value, into a dictionary looked
 * up by sid; each ReadByte call replaces the previous contents.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
public class ForceValue
{
    public ForceValue(ByteArray data)
    {
        ReadByte(data);
    }

    private Dictionary<ushort, int> forceList;

    public void ReadByte(ByteArray data)
    {
        forceList = new Dictionary<ushort, int>();
        byte num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            ushort sid = data.ReadUInt16();
            int force = data.ReadInt32();
            forceList.Add(sid, force);
        }
    }

    public int GetCountBySid(ushort sid)
    {
        return forceList[sid];
    }
}
