/*
 * Packs and unpacks a legion flag as one int holding three byte-sized element IDs. It also builds
 * a random flag from the LegionFlag config table using the same bit layout.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class LegionFlagUtils : MonoBehaviour
{
    /// <summary>Default System Image</summary>
    public const byte DEFAULT_FRAME_ID = 1;
    public const byte DEFAULT_EMBLEM_ID = 2;
    public const byte DEFAULT_COLOR_ID = 3;
    /// <summary>
    /// Encoded form of the three defaults: frame 0x01 in the top byte, emblem 0x02, color 0x03, and
    /// a low byte of 0x00.
    /// </summary>
    public const int DEFAULT = 0x01020300;

    /// <summary>解码军旗</summary>
    public static void Decode(int flagCode, out byte frame, out byte emblem, out byte color)
    {
        // Each shift moves one field to the bottom, and the byte cast drops everything above it;
        // DEFAULT yields frame 1, emblem 2, color 3.
        frame = (byte)(flagCode >> 24);
        emblem = (byte)(flagCode >> 16);
        color = (byte)(flagCode >> 8);
    }

    /// <summary>生成军旗代码</summary>
    public static int Encode(byte frame, byte emblem, byte color)
    {
        return (frame << 24) | (emblem << 16) | (color << 8);
    }

    /// <summary>获取随机军旗</summary>
    public static int GetRandom()
    {
        List<ushort> frames = new List<ushort>();
        List<ushort> emblems = new List<ushort>();
        List<ushort> colors = new List<ushort>();
        // Every config that is neither Frame nor Emblem is treated as a color. Each of the three
        // lists needs at least one entry, or the indexing below throws.
        foreach(var flag in BaseConfig<LegionFlag, LegionFlagFactory>.GetConfigs())
        {
            if(flag.Value.Type == LegionFlag.ElementType.Frame)
            {
                frames.Add(flag.Value.Sid);
            }
            else if(flag.Value.Type == LegionFlag.ElementType.Emblem)
            {
                emblems.Add(flag.Value.Sid);
            }
            else
            {
                colors.Add(flag.Value.Sid);
            }
        }

        int frame = frames[(int)(Random.value * frames.Count)];
        int emblem = emblems[(int)(Random.value * emblems.Count)];
        int color = colors[(int)(Random.value * colors.Count)];
        return (frame << 24) | (emblem << 16) | (color << 8);
    }
}
