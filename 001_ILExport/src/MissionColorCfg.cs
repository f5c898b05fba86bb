/*
 * Returns colors by index from a table parsed out of the comma-separated hex list in the
 * TIME_MISSION_QUALITY_COLOR common config. The first GetColor call fills the table, and later
 * calls reuse it.
 */
using System;
using UnityEngine;
public class MissionColorCfg
{
    static Color32[] colors = null;
    public static Color32 GetColor(int index)
    {
        if (colors == null)
        {
            InitColor();
        }
        if (index >= colors.Length || index < 0)
        {
            // An out-of-range index, including a negative one, gets a default Color32 with every
            // channel zero.
            return new Color32();
        }
        return colors[index];
    }
    static void InitColor()
    {
        CommonConfig cfg = CommonConfig.CreateEntity(CommonCfgType.TIME_MISSION_QUALITY_COLOR);
        string[] strs = cfg.subDatas.Split(',');
        int len = strs.Length;
        colors = new Color32[len];
        for (int i = 0; i < colors.Length; i++)
        {
            // Each entry is read as hex AARRGGBB: "80FF0000" gives a 0x80, r 0xFF, g 0, b 0.
            int status = Convert.ToInt32(strs[i], 16);
            byte b = (byte)(status & 255);
            byte g = (byte)(status >> 8 & 255);
            byte r = (byte)(status >> 16 & 255);
            byte a = (byte)(status >> 24 & 255);
            // Color32's constructor takes r,g,b,a, so the bytes are passed in that order here.
            colors[i] = new Color32(r, g, b, a);
        }
    }
}
