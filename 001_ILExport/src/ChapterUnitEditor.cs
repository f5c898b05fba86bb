/*
 * Describes a terrain unit template read from config and turns it into ChapterItemData pieces for
 * the map editor. Size_x comes from config and Size_y is derived from the terrain count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地形砖单元编辑器工厂  不能放在Core/Config目录下，否则客户端也会生成工厂
/// </summary>
public class ChapterUnitEditorEditorFactory : Core.ConfigFactory<ChapterUnitEditorEditorFactory>
{ }

/// <summary>
/// 地形砖单元编辑器
/// </summary>
public class ChapterUnitEditor : Core.BaseConfig<ChapterUnitEditor, ChapterUnitEditorEditorFactory>
{
    public readonly byte Size_x;
    public readonly string name;
    public readonly byte type;
    
    protected readonly int[] randomMartix;
    protected readonly ushort[] terrains;
    
    /// <summary>
    /// Y轴的尺寸 
    /// </summary>
    public int Size_y
    {
        get
        {
            // Type 1 units are one row. Otherwise rows equal terrains.Length / Size_x, so 6
            // terrains with Size_x 3 give 2 rows.
            if (type == 1)
            {
                return 1;
            }
            return terrains.Length / Size_x;
        }
    }

    /// <summary>
    /// 获取随机矩阵值
    /// </summary>
    /// <returns></returns>
    private int GetRandomMartix()
    {
        // The integer Range excludes 10000, and the modulo maps the draw onto randomMartix.
        int index = UnityEngine.Random.Range(0, 10000);
        return randomMartix[index % randomMartix.Length];
    }

    /// <summary>
    /// 获取地形砖集合 
    /// </summary>
    /// <returns></returns>
    public List<ChapterItemData> GetTerrains()
    {
        List<ChapterItemData> datas = new List<ChapterItemData>(terrains.Length);
        if (type == 1) // 地段 只要添加一个就行
        {
            // Type 1 yields a single piece picked from the first seven terrain entries, so
            // terrains needs at least seven.
            datas.Add(Core.BaseConfig<ChapterItemData, ChapterItemDataFactory>.CreateEntity(terrains[UnityEngine.Random.Range(0, 7)]));
        }
        else
        {
            for (int i = 0; i < terrains.Length; i++)
            {
                // Each terrain entry becomes one piece, taking a random value from randomMartix
                // when that array exists.
                if (randomMartix != null)
                {
                    datas.Add(ChapterItemData.CreateEntity(GetRandomMartix(), terrains[i]));
                }
                else
                {
                    datas.Add(Core.BaseConfig<ChapterItemData, ChapterItemDataFactory>.CreateEntity(terrains[i]));
                }
            }
        }

        return datas;
    }
}
