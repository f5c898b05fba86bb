/*
 * Grid helpers and config data for chapter maps. Pathfinding nodes sit on a grid of 64-unit cells,
 * with conversions between a cell index and its pixel centre. Each map tile config has a terrain,
 * a type and a run-time index and id.
 */
using System;
using UnityEngine;
using Core;
public class ChapterAStarNode : AStarNode
{
    public const int Width = 64;
    public const int Height = 64;
    public ChapterAStarNode(int x, int y) : base(x, y)
    {
        this.g = 1;
    }

    public static Vector2 GetPostion(AStarNode node)
    {
        // Returns the cell centre, so node (2,1) gives (160, 96).
        return new Vector2(32 + node.X * 64, 32 + node.Y * 64);
    }
    public static Vector2 GetPostion(Vector2Int index)
	{
        return new Vector2(32 + index.x * 64, 32 + index.y * 64);
    }
    public static Vector2Int CalculatIndex(Vector2 pos)
	{
        // The int cast cuts off toward zero before dividing, so (130,70) gives (2,1), and a
        // coordinate between -64 and 0 also gives 0.
        int x = (int)pos.x / 64;
        int y = (int)pos.y / 64;

        return new Vector2Int(x, y);
    }

   
}

public class ChapterItemDataFactory : ConfigFactory<ChapterItemDataFactory>
{
}

public class ChapterItemData : BaseConfig<ChapterItemData, ChapterItemDataFactory>
{
    public const byte TYPE_NORMAL = 0;
    public const byte TYPE_LAKE = 1;
    public const byte TYPE_HILL = 2;
    public const byte TYPE_NPC = 3;
    public const byte TYPE_SUBNPC = 4;

    public readonly string terrain;
    public readonly byte martixValue;
    public readonly byte martixID;
    public readonly byte type;

    public readonly ushort walkArea;
    public readonly ushort attach;

    private Vector2Int index;
    private int id;

    public Vector2Int Index { set => index = value; get => index; }
    public int ID { set => id = value; get => id; }

    //是否为空
    public bool IsEmpty()
	{
        return string.IsNullOrEmpty(terrain);
	}
    //是否为NPC
    public bool IsNpc()
	{
        // Any positive ID counts as an NPC, whatever the type is.
        return type == TYPE_NPC || ID > 0;
	}
    public static ChapterItemData CreateEntity(int baseid,int value)
    {
        // The key is the sum cast to ushort, so base 1000 and value 5 load entry 1005.
        return CreateEntity((ushort)(baseid + value));
    }
}

public class ChapterMapFactory : ConfigFactory<ChapterMapFactory>
{
}
