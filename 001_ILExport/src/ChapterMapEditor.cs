/*
 * Holds an editable grid of ChapterItemData cells, indexed datas[row][column], that map editing
 * fills, clears and saves. Changing Width or Height resizes the grid through UpdateSize.
 * AddTerrainUnit and RemoveTerrain read and write the same grid. Cells with a positive martixValue
 * hold a sum of flags from overlapping 2x2 blocks, so placing merges values and removing subtracts
 * them. RandomTree scatters one configured unit through AddTerrainUnit, and SaveMap flattens the
 * grid into a text file.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

public class ChapterMapEditor : ChapterMap
{
    
    /// <summary>
    /// Starts a blank 100 by 100 grid with the entry point at 50,50, with every cell null, meaning
    /// no terrain.
    /// </summary>
    public ChapterMapEditor()
    {
        width = height = 100;
        enterX = enterY = 50;
        datas = new List<List<ChapterItemData>>(Height);

        // Each row copies this null-filled array into its own list, so rows never share storage.
        ChapterItemData[] resetArray = new ChapterItemData[Width];
        for (int i = 0; i < Width; i++)
        {
            datas.Add(new List<ChapterItemData>(resetArray));
        }
    }

    public ChapterMapEditor(ushort sid)
    {
        // Loads the map config with this sid and takes over its size, entry point and cell rows.
        var map = CreateEntity(sid);
        this.sid = map.Sid;
        width = map.Width;
        height = map.Height;
        enterX = map.EnterX;
        enterY = map.EnterY;
       
        datas = map.Datas;
    }

    #region 编辑器属性


    /// <summary>
    /// 宽度
    /// </summary>
    public override int Width
    {
        get { return width; }
        set
        {
            // The guard skips UpdateSize when nothing changed, and each setter changes one
            // dimension, so UpdateSize only finds rows or columns out of step, never both.
            if (width != value)
            {
                width = value;
                UpdateSize();
            }
        }
    }

    /// <summary>
    /// 高度
    /// </summary>
    public override int Height
    {
        get { return height; }
        set
        {
            if (height != value)
            {
                height = value;
                UpdateSize();
            }
        }
    }

    public override int EnterX
    {
        get { return enterX; }
        set
        {
            enterX = value;
        }
    }

    public override int EnterY
    {
        get { return enterY; }
        set
        {
            enterY = value;
        }
    }

    #endregion

    /// <summary>
    /// 以行为单位随机放置
    /// </summary>
    /// <param name="percent">比例(0,100]</param>
    public void RandomTree(int percent)
    {
        // Visits rows 1 to Height-1 and columns 0 to Width-2, and at each cell tries the unit from
        // config entry 2 with chance percent/100. With percent 30, about 30 of every 100 visited
        // cells pass.
        Vector2Int index = default(Vector2Int);
        ChapterUnitEditor data = Core.BaseConfig<ChapterUnitEditor, ChapterUnitEditorEditorFactory>.CreateEntity(2);
        for (int i = 1, max = Height; i < max; i++)
        {
            for (int j = 0, max1 = width - 1; j < max1; j++)
            {
                if (percent - UnityEngine.Random.Range(0f, 100f) * 1 > 0.0001)
                {
                    // Only empty cells, or dynamic cells with an even value that do not anchor a
                    // block themselves, are placed on. AddTerrainUnit may still refuse the
                    // position.
                    if (datas[i][j] == null || (datas[i][j].martixValue > 0 && datas[i][j].martixValue % 2 == 0))
                    {
                        index.x = j;
                        index.y = i;
                        AddTerrainUnit(index, data);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Trims or pads every row with nulls to Width, then appends null rows or drops rows from the
    /// end to reach Height. Row 0 gives the current width, so datas needs at least one row.
    /// Widening 100 to 120 appends 20 nulls per row.
    /// </summary>
    public void UpdateSize()
    {
        // last row
        if (datas[0].Count != Width)
        {
            int curRowLength = datas[0].Count;
            for (int i = 0, max = Height; i < max; i++)
            {
                var last = datas[i];
                if (curRowLength > Width)
                {
                    last.RemoveRange(Width, curRowLength - Width);
                }
                else
                {
                    last.AddRange(new ChapterItemData[width - curRowLength]);
                }
            }
        }

        // last col
        if (datas.Count != Height)
        {
            int curColLenght = datas.Count;
            if (curColLenght < Height)
            {
                ChapterItemData[] resetArray = new ChapterItemData[Width];
                for (int i = curColLenght; i < Height; i++)
                {
                    datas.Add(new List<ChapterItemData>(resetArray));
                }
            }
            else
            {
                datas.RemoveRange(Height, curColLenght - Height);
            }
        }
    }

    /// <summary>
    /// 放置地形(会覆盖)
    /// </summary>
    /// <param name="index">左下的位置</param>
    /// <param name="data">地形砖数据 黑色动态地段不会算进去，在内部进行的操作</param>
    public List<ChapterItemData> AddTerrainUnit(Vector2Int index, ChapterUnitEditor data)
    {
        // A unit covers columns index.x to index.x+Size_x-1 and rows index.y down to
        // index.y-Size_y+1. With Width 100 and Size_x 2, x 97 passes and x 98 is rejected. A
        // Size_y of 3 needs index.y of at least 2.
        if (index.x + data.Size_x >= Width)
        {
            TipsCoontrol.Show(String.Format("横向超过边界，不能添加，当前X坐标 {0}", index.x), 24);
            return null;
        }
        if (index.y - data.Size_y + 1 < 0)
        {
            TipsCoontrol.Show(String.Format("纵向超过边界，不能添加，当前Y坐标 {0}", index.y), 24);
            return null;
        }
        
        // 不可填充背景
        ChapterItemData lastData = datas[index.y][index.x];
        // Returns null silently when the target cell already anchors a block (odd value) of the
        // same type as a dynamic first piece.
        List<ChapterItemData> terrains = data.GetTerrains();
        if (lastData != null && terrains[0].type == lastData.type 
            && terrains[0].martixValue > 0 && lastData.martixValue % 2 == 1)
        {
            return null;
        }
        
        int calculate = 0;
        // terrains is consumed in order by calculate, row by row from index.y downward and left to
        // right, so its layout must match Size_x by Size_y.
        for (int i = index.y, max = index.y - data.Size_y + 1; i >= max; i--)
        {
            for (int j = index.x, max1 = index.x + data.Size_x; j < max1; j++)
            {
                ChapterItemData lastNode = datas[i][j];
                ChapterItemData curNode = terrains[calculate];

                if (lastNode == null) // 无地形砖
                {
                    curNode.Index = new Vector2Int(j, i);
                    datas[i][j] = curNode;
                }
                else
                {
                    if (lastNode.martixValue > 0)
                    {
                        if (curNode.martixValue > 0)
                        {
                            if (lastNode.type == curNode.type)
                            {
                                // Same-type dynamic pieces merge into a new entity with the summed
                                // value, for example an existing 1 plus a new 2 gives 3. The
                                // merged entity replaces the entry in terrains, so the returned
                                // list shows what was stored.
                                curNode = ChapterItemData.CreateEntity(curNode.martixID, lastNode.martixValue + curNode.martixValue);
                                terrains[calculate] = curNode;
                                curNode.Index = new Vector2Int(j, i);
                                datas[i][j] = curNode;
                            }
                            else
                            {
                                curNode.Index = new Vector2Int(j, i);
                                // A dynamic cell replaced by another type or by a plain piece is
                                // removed from the scene's map container before the slot is
                                // overwritten.
                                ChapterScene.mapContainer.EditorRemoveTerrain(curNode.Index);
                                datas[i][j] = curNode;
                            }
                        }
                        else
                        {
                            curNode.Index = new Vector2Int(j, i);
                            ChapterScene.mapContainer.EditorRemoveTerrain(curNode.Index);
                            datas[i][j] = curNode;
                        }
                    }
                    else // 原来位置已存在砖
                    {
                        // 覆盖原有地形
                        curNode.Index = new Vector2Int(j, i);
                        datas[i][j] = curNode;
                    }
                }

                calculate++;
            }
        }

        return terrains;
    }

    /// <summary>
    /// 移除一个地形（覆盖的也算）
    /// </summary>
    /// <param name="index"></param>
    public Dictionary<Vector2Int, ChapterItemData> RemoveTerrain(Vector2Int index)
    {
        // Returns null off the grid or on an empty cell. Otherwise it maps each touched position
        // to its new data, where null means cleared.
        if (index.x < 0 || index.x >= width || index.y < 0 || index.y >= height)
        {
            return null;
        }

        ChapterItemData data = datas[index.y][index.x];
        if (data == null)
        {
            return  null;
        }

        Dictionary<Vector2Int, ChapterItemData> record = new Dictionary<Vector2Int, ChapterItemData>();
        // 动态地形
        if (data.martixValue > 0)
        {
            // An odd value means this cell anchors a block, 8 a block anchored at (x-1,y+1), 4 one
            // at (x,y+1), and a remaining 2 one at (x-1,y). For example, 13 removes the blocks at
            // the cell, at (x-1,y+1) and at (x,y+1).
            int value = data.martixValue;
            if (value % 2 == 1)
            {
                value -= 1;
                RemoveDynamicTerrain(index, record);
            }

            if (value - 8 >= 0)
            {
                value -= 8;
                RemoveDynamicTerrain(new Vector2Int(index.x - 1, index.y + 1), record);
            }

            if (value - 4 >= 0)
            {
                value -= 4;
                RemoveDynamicTerrain(new Vector2Int(index.x, index.y + 1), record);
            }

            if (value > 0)
            {
                RemoveDynamicTerrain(new Vector2Int(index.x - 1, index.y), record);
            }
        }
        else
        {
            // A plain tile records only its own position as cleared.
            record.Add(data.Index, null);
        }
        datas[index.y][index.x] = null;

        return record;
    }


    /// <summary>
    /// 删除动态地形
    /// </summary>
    /// <param name="index">左下坐标</param>
    /// <param name="record">记录修改的地形数据</param>
    private void RemoveDynamicTerrain(Vector2Int index, Dictionary<Vector2Int, ChapterItemData> record)
    {
        // Walks the block anchored at index: (x,y) loses 1, (x+1,y) loses 2, (x,y-1) loses 4 and
        // (x+1,y-1) loses 8. All four cells are dereferenced, so they must be non-null.
        int[] values = new int[4] { 1, 2, 4, 8 };
        int calculate = 0;
        for (int i = index.y; i > index.y - 2; i--)
        {
            for (int j = index.x; j < index.x + 2; j++)
            {
                var data = datas[i][j];
                var value = data.martixValue - values[calculate++];
                // A cell dropping below 1 is cleared, and any other cell gets a new entity with
                // the reduced value. Later record writes overwrite earlier ones, so the last
                // change to a cell is kept.
                if (value < 1)
                {
                    datas[i][j] = null;
                    Vector2Int index_2 = new Vector2Int(j, i);
                    if (record.ContainsKey(index_2))
                    {
                        record[index_2] = null;
                    }
                    else
                    {
                        record.Add(index_2, null);
                    }
                }
                else
                {
                    data = ChapterItemData.CreateEntity(data.martixID, value);
                    datas[i][j] = data;
                    data.Index = new Vector2Int(j, i);
                    if (record.ContainsKey(data.Index))
                    {
                        record[data.Index] = data;
                    }
                    else
                    {
                        record.Add(data.Index, data);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes every cell's Sid in row order, with 0 for empty, then a newline and x,y,ID triplets
    /// for type 3 cells with a positive ID. A 2x2 grid with Sid 5 at row 0, column 1 gives
    /// "0,5,0,0" and an empty second line.
    /// </summary>
    public void SaveMap()
    {
        string mapData = "";
        string remarkData = "";
        bool firstData = true;
        ChapterItemData singleData = null;
        for (int i = 0; i < Height; i++)
        {
            for (int j = 0; j < Width; j++)
            {
                singleData = datas[i][j];
                if (singleData == null)
                {
                    if (firstData)
                    {
                        mapData = "0";
                    }
                    else
                    {
                        mapData += ",0";
                    }
                }
                else
                {
                    if (firstData)
                    {
                        mapData = singleData.Sid.ToString();
                    }
                    else
                    {
                        mapData += string.Format(",{0}", singleData.Sid);
                    }

                    if (singleData.type == 3 && singleData.ID > 0)
                    {
                        if (remarkData == "")
                        {
                            remarkData = string.Format("{0},{1},{2}", j, i, singleData.ID);
                        }
                        else
                        {
                            remarkData += string.Format(",{0},{1},{2}", j, i, singleData.ID);
                        }
                    }
                }

                firstData = false;
            }
        }

        mapData = mapData + '\n' + remarkData;
        ResourceManager.Instance.FileWrite("editor_map.txt", mapData);
    }
}
