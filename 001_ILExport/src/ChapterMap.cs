/*
 * Holds one chapter map: a width by height grid of tiles built from the ushort terrain ids, plus
 * NPC placements stored as flat (x, y, id) triples. Init must run first to turn terrains into
 * ChapterItemData rows. InitAstar then expands every tile into a 4x4 block of A* nodes, blocking
 * nodes according to each tile's 16-bit walkArea mask. GetPath and GetHeroAroundNPC work in these
 * node coordinates, while GetNpcIndex and the tile grid work in tile coordinates. Nodes are
 * indexed [y][x] with the origin at the top left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图：地形参考的是左上原点
/// </summary>
public class ChapterMap : Core.BaseConfig<ChapterMap, ChapterMapFactory>
{
    /// <summary>
    /// Cost given to blocked nodes on tiles of type 3 or 4, and passed to AStar as SpecG. GetPath
    /// also uses this value to recognise leading nodes that belong to an NPC tile.
    /// </summary>
    private const int NPC_G = 20;
    
    protected int width;
    protected int height;
    protected int enterX;
    protected int enterY;
    protected readonly ushort[] terrains;
    protected readonly int[] npcids;

    protected AStar astar;
    protected List<List<AStarNode>> astarNodes;

    #region 程序属性
    protected readonly string t_name;
    public string Name
    {
        get { return t_name; }
    }
    
    /// <summary>
    /// 地形砖集合
    /// </summary>
    protected List<List<ChapterItemData>> datas;
    
    public List<List<ChapterItemData>> Datas
    {
        get { return datas; }
    }
    #endregion


    #region 编辑器属性


    /// <summary>
    /// 宽度
    /// </summary>
    public virtual int Width
    {
        get { return width; }
        set
        {
            if (width != value)
            {
                width = value;
            }
        }
    }

    /// <summary>
    /// 高度
    /// </summary>
    public virtual int Height
    {
        get { return height; }
        set
        {
            if (height != value)
            {
                height = value;
            }
        }
    }

    public virtual int EnterX
    {
        get { return enterX; }
        set
        {
            if (enterX != value)
            {
                enterX = value;
            }
        }
    }

    public virtual int EnterY
    {
        get { return enterY; }
        set
        {
            if (enterY != value)
            {
                enterY = value;
            }
        }
    }

    #endregion

    /// <summary>
    /// 获取NPC刷新的位置
    /// </summary>
    /// <param name="id">地图NPC刷新ID</param>
    /// <returns>NPC刷新位置</returns>
    public Vector2Int GetNpcIndex(int id)
    {
        // Scans the triples for the matching id and returns its tile x and y. For example, npcids
        // {5,2,101} with id 101 gives (5,2). A non-positive or unknown id returns
        // ChapterMapContainer.Nul.
        if (id <= 0)
        {
            return ChapterMapContainer.Nul;
        }

        Vector2Int npcIndex = ChapterMapContainer.Nul;
        for (int i = 0, max = npcids.Length; i < max; i += 3)
        {
            if (id == npcids[i + 2])
            {
                npcIndex.x = npcids[i];
                npcIndex.y = npcids[i + 1];
                break;
            }
        }

        return npcIndex;
    }
    
    /// <summary>
    /// 获取英雄所在的NPC关卡ID
    /// </summary>
    /// <param name="astarIndex">英雄所在位置</param>
    /// <returns>NPC关卡ID</returns>
    public int GetHeroAroundNPC(Vector2Int astarIndex)
    {
        // Checks the tiles under node offsets -2, 0 and +2 on each axis and returns the first tile
        // ID that is non-zero. For example, node (9,6) checks tile rows 1, 1, 2 and tile columns
        // 1, 2, 2. Integer division truncates toward zero, so an offset of -1 still maps to tile
        // 0.
        int column = 0;
        int row = 0;
        for (int i = 0; i < 3; i++)
        {
            row = (astarIndex.y + 2 * (i - 1)) / 4;
            if (row < 0 || row >= height) continue;

            for (int j = 0; j < 3; j++)
            {
                column = (astarIndex.x + 2 * (j - 1)) / 4;
                if (column < 0 || column >= width)
                {
                    continue;
                }
                if (datas[row][column] != null && datas[row][column].ID != 0)
                {
                    return datas[row][column].ID;
                }
            }
        }
        
        return 0;
    }

    /// <summary>
    /// 初始化A*寻路数据
    /// </summary>
    public void InitAstar()
    {
        // Each tile covers 4x4 nodes, so the node grid is width * 4 wide and height * 4 tall.
        float startRealTime = Time.realtimeSinceStartup;
        int count_x = width * 4;
        int count_y = height * 4;
        astarNodes = new List<List<AStarNode>>(count_y);
        for (int i = 0; i < count_y; i++)
        {
            var col = new List<AStarNode>(count_x);
            astarNodes.Add(col);
            for (int j = 0; j < count_x; j++)
            {
                col.Add(new ChapterAStarNode(j, i));
            }
        }

        astar = new AStar(astarNodes, HeuristicFunc) {Is8direct = true, SpecG = NPC_G};
        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                ChapterItemData data = datas[i][j];
                if (data == null)
                {
                    continue;
                }
                
                int calculat = 15;
                // Bit 15 of walkArea maps to k = 0, the top-left node, and bits descend left to
                // right, then row by row (k / 4 is the row, k % 4 the column). A set bit blocks
                // that node. For example, 0x8000 blocks only the top-left node.
                for (int k = 0; k < 16; k++)
                {
                    if ((data.walkArea & (1 << calculat--)) != 0)
                    {
                        astarNodes[i * 4 + k / 4][j * 4 + k % 4].WalkAble = false;
                        if (data.type == 3 || data.type == 4)
                        {
                            // 权重
                            astarNodes[i * 4 + k / 4][j * 4 + k % 4].G = NPC_G;
                        }
                    }
                }
            }
        }
        
        UnityEngine.Debug.LogFormat("地图数据对象 ChapterMap A*初始化耗时：{0}", Time.realtimeSinceStartup - startRealTime);
    }

    /// <summary>
    /// 获取两点之间的路底
    /// </summary>
    /// <param name="startIndex">起始坐标</param>
    /// <param name="endIndex">终点坐标</param>
    /// <returns>寻路节点</returns>
    public List<AStarNode> GetPath(Vector2Int startIndex, Vector2Int endIndex)
    {
        // Both indices are node coordinates and are indexed [y][x]. A failed search returns null.
        var path = astar.SearchPath(astarNodes[startIndex.y][startIndex.x], astarNodes[endIndex.y][endIndex.x]);
        if (path == null)
        {
            return null;
        }

        // 删除起始处的NPC权重节点
        for (int i = 0; i < path.Count; i++)
        {
            // Drops the leading run of NPC-weighted nodes so the path starts at the first normal
            // node. If every node carries NPC_G, nothing is removed.
            if (path[i].G != NPC_G)
            {
                if (i > 0)
                {
                    path.RemoveRange(0, i);
                }
                break;
            }
        }

        path = astar.OptimizePath(path);
        astar.SmoothPath(path);
        return path;
    }

    private void SmoothPath()
    {
       
    }

    /// <summary>
    /// Builds datas row by row from terrains, which is stored row-major as i * width + j. A terrain
    /// value of 0 leaves a null tile.
    /// </summary>
    public override void Init()
    {
        base.Init();
        
        float startRealTime = Time.realtimeSinceStartup;
        datas = new List<List<ChapterItemData>>(Height);
        int npcCalculat = 0;
        for (int i = 0; i < Height; i++)
        {
            List<ChapterItemData> row = new List<ChapterItemData>(Width);
            datas.Add(row);
            for (int j = 0; j < Width; j++)
            {
                var value = terrains[i * width + j];
                if (value == 0)
                {
                    row.Add(null);
                    continue;
                }

                ChapterItemData data = Core.BaseConfig<ChapterItemData, ChapterItemDataFactory>.CreateEntity(value);
                data.Index = new Vector2Int(j, i);
                row.Add(data);

                // Only the next unused triple is compared, so npcids must be ordered by y, then x,
                // in the same scan order. A triple out of that order stops every later NPC id from
                // being assigned.
                if (npcids != null && npcCalculat < npcids.Length && j == npcids[npcCalculat] && i == npcids[npcCalculat + 1])
                {
                    data.ID = npcids[npcCalculat + 2];
                    npcCalculat += 3;
                }
            }
        }
        
        UnityEngine.Debug.LogFormat("地图数据对象 ChapterMap 初始化耗时：{0}", Time.realtimeSinceStartup - startRealTime);
    }

    // a*算法计算代价时使用的临时向量
    protected Vector2 calculatTool = Vector2.zero;
    /// <summary>
    /// Heuristic is the straight-line distance between node coordinates. For example, (0,0) to
    /// (3,4) gives 5. The shared calculatTool field is reused for each call.
    /// </summary>
    private float HeuristicFunc(AStarNode currentNode, AStarNode targetNode)
    {
        calculatTool.x = currentNode.X - targetNode.X;
        calculatTool.y = currentNode.Y - targetNode.Y;
        return calculatTool.magnitude;
    }
}
