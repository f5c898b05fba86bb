/*
 * Keeps client copies of map object records (resources, NPCs, players, legion cities and others)
 * parsed from server byte streams, held both in a list and in a 600 by 600 grid indexed [y][x] for
 * lookup by position. UpdateMapData first drops records outside the visible window, then reads a
 * batch; each push method parses one record or position and goes through AddData or RemoveData,
 * which keep list and grid in step and tell MapCellManager to redraw. Legion city records also add
 * or remove borders in MapBorderManager, and legion membership commands rewrite legion ids on
 * cached records. Special records skip the cache and go to MapSpecialManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;




///<summary>
///
///加载地图数据
///包括城市，泉水等配置数据
///同盟旗帜的数据也在这里加载
///</summary>
public class MapDataManager : CmdComponent
{
    /// <summary>
    /// Every cached record; its order has no meaning, and it must hold exactly the records
    /// referenced from the grid.
    /// </summary>
    private List<MapDataBase> dataArray = null;
    /// <summary>
    /// One record per cell at most; x and y must lie in 0..599 or indexing throws.
    /// </summary>
    private MapDataBase[][] dataLocationArray = null;

    private static MapDataManager sInstance;
    public static MapDataManager Instance
    {
        get { return sInstance; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Instance stays null until this Awake has run.
        sInstance = this;

        // These only size the list's initial capacity (1296); the grid size is set separately.
        int width = 36;
        int height = 36;

        dataArray = new List<MapDataBase>(width * height);
        dataLocationArray = new MapDataBase[600][];
        for (int i = 0; i < 600; i++)
        {
            dataLocationArray[i] = new MapDataBase[600];
        }
        this.RegistCmd("Legion_RemoveMember");
        this.RegistCmd("Legion_Add_Member");
        this.RegistCmd("Legion_OutLegion");
    }
    public void UpdateMapData(ByteArray data)
    {
        ClearOutsideData();
        // A batch is a 16-bit count followed by entries, each a type byte and a body read by that
        // record's ReadByte.
        ushort length = data.ReadUInt16();
        for (ushort i = 0; i < length; i++)
        {
            byte mapType = data.ReadUInt8();

            MapDataBase mapData;
            switch (mapType)
            {
                case (byte)MapDataBase.MapDataType.Resources:
                    mapData = new MapDataResources();
                    break;
                case (byte)MapDataBase.MapDataType.NPC:
                    mapData = new MapDataNpc();
                    break;
                case (byte)MapDataBase.MapDataType.Player:
                    mapData = new MapDataPlayer();
                    break;
                case (byte)MapDataBase.MapDataType.League:
                    mapData = new MapDataLegion();
                    break;
                case (byte)MapDataBase.MapDataType.Special:
                    mapData = new MapDataSpecial();
                    break;
                default:
                    // Unrecognised type bytes still yield a plain record tagged with the cast
                    // value, which is read and cached like the others.
                    mapData = new MapDataBase((MapDataBase.MapDataType)mapType);
                    break;
            }
            
            mapData.ReadByte(data);
            // Special records never enter the list or grid, so GetDataByPosition never returns
            // them.
            if (mapType == (byte)MapDataBase.MapDataType.Special)
            {
                //高推状态数据
                MapSpecialManager.Instance.UpdateSpecialData(mapData as MapDataSpecial);
            }
            else
            {
                AddData(mapData);
            }

            // Borders are keyed by legion id; ClearOutsideData removes the border when such a
            // record leaves the window.
            if (mapData.DataType == MapDataBase.MapDataType.League)
            {
                MapDataLegion data1 = mapData as MapDataLegion;
                MapBorderManager.Instance.AddLegionBorder(data1.Id, data1.Radius, new Vector2Int(data1.X, data1.Y));
            }
        }
    }


    /// <summary>
    /// 清除不在范围中的数据
    /// 1.发送瞭望塔报告之前删除
    /// 2.服务器推送消息后删除
    /// 
    /// 3.创建新的数组  比较数组，位置不同的移除 记录下所有移除
    /// </summary>
    private void ClearOutsideData()
    {
        // The window comes from the world scene's current start and end grid positions.
        Vector2Int startGrid = MapWorldScene.Instance.BegionPosition;
        Vector2Int endGrid = MapWorldScene.Instance.EndPosition;

        List<MapDataBase> array = new List<MapDataBase>();
        for (int i = 0; i < dataArray.Count; i ++)
        {
            MapDataBase data = dataArray[i];
            // Bounds are exclusive: with start (10,10) and end (20,20), X from 11 to 19 is kept,
            // while X of 10 or 20 is dropped.
            if (data.X > startGrid.x && data.Y > startGrid.y && data.X < endGrid.x && data.Y < endGrid.y)
            {
                
            }
            else
            {
                // Removals are collected and applied after the loop, because removing from the
                // list while walking it by index would skip entries; the grid cell is cleared at
                // once.
                array.Add(data);

                dataLocationArray[data.Y][data.X] = null;
            }
        }

        for (int i = 0; i < array.Count; i++)
        {
            MapDataBase data = array[i];
            if (data is MapDataLegion)
            {
                MapDataLegion data1 = data as MapDataLegion;
                MapBorderManager.Instance.RemoveLegionBorder(data1.Id);
            }
            // List.Remove searches linearly, so this pass costs roughly removed count times cached
            // count.
            dataArray.Remove(data);
        }
    }

    private void AddData(MapDataBase mapData)
    {
        // A new record at an occupied cell evicts the old one from the list too, so list and grid
        // both keep only the newest.
        if(dataLocationArray[mapData.Y][mapData.X] != null)
        {
            MapDataBase data = dataLocationArray[mapData.Y][mapData.X];
            dataArray.Remove(data);
        }
        dataArray.Add(mapData);
        dataLocationArray[mapData.Y][mapData.X] = mapData;
        MapCellManager.Instance.AddSingleData(mapData);
    }

    private void RemoveData(int x, int y)
    {
        // An empty cell makes this a no-op, with no notification to MapCellManager.
        if (dataLocationArray[y][x] != null)
        {
            MapDataBase data = dataLocationArray[y][x];
            dataArray.Remove(data);
            dataLocationArray[y][x] = null;

            MapCellManager.Instance.RemoveSingleData(x, y);
        }
    }

    //===========================================服务器数据操作=======================================================
    #region AddPlayerData 服务器推送添加玩家资源数据
    public void AddPlayerData(ByteArray data)
    {
        // The constructor reads the record body from the stream.
        MapDataPlayer playerData = new MapDataPlayer(data);
        AddData(playerData);
    }
    #endregion

    #region RemovePlayerData 服务器推送移除玩家资源数据
    public void RemovePlayerData(ByteArray data)
    {
        // Payload is x, y and sid; sid is read to consume its bytes, but removal goes by position
        // alone.
        ushort x = data.ReadUInt16();
        ushort y = data.ReadUInt16();
        int sid = data.ReadInt32();
        RemoveData(x, y);
    }
    #endregion

    #region UpdatePlayerLegion 玩家同盟发生改变
    public void UpdatePlayerLegion(ByteArray data)
    {
        ushort x = data.ReadUInt16();
        ushort y = data.ReadUInt16();
        int id = data.ReadInt32();
        int legionId = data.ReadInt32();
        string legionName = data.ReadUTF8();

        // The change applies only when the cell holds a player record with the same Sid; otherwise
        // the fields are read and discarded.
        MapDataBase mapData = dataLocationArray[y][x];
        if(mapData != null && mapData is MapDataPlayer && (mapData as MapDataPlayer).Sid == id)
        {
            MapDataPlayer playerData = mapData as MapDataPlayer;
            playerData.UpdateLegionId(legionId);
            playerData.UpdateLegionName(legionName);

            MapCellManager.Instance.UpdateSingleData(playerData.X, playerData.Y);
        }
    }
    #endregion

    #region 玩家保护罩发生改变
    public void UpdatePlayerProtection(ByteArray data)
    {
        ushort x = data.ReadUInt16();
        ushort y = data.ReadUInt16();
        int id = data.ReadInt32();
        int timeC = data.ReadInt32();
        int timeDuration = data.ReadInt32();
        MapDataBase mapData = dataLocationArray[y][x];
        if (mapData != null && mapData is MapDataPlayer && (mapData as MapDataPlayer).Sid == id)
        {
            MapDataPlayer playerData = mapData as MapDataPlayer;
            // Both the start time and the duration are handed to the record, and the cell is
            // redrawn after.
            playerData.UpdateTime(timeC, timeDuration);

            MapCellManager.Instance.UpdateSingleData(playerData.X, playerData.Y);
        }
    }
    #endregion


    #region AddNpc 服务器推送添加野怪数据
    public void AddNpc(ByteArray data)
    {
        MapDataNpc npc = new MapDataNpc(data);
        AddData(npc);
    }
    #endregion

    #region RemoveNpc
    public void RemoveNpc(ByteArray data)
    {
/*
out int16   x
out int16   y
out int32   sid  消失的Npcuuid
*/
        //服务器会推送 这里的移除是 攻占NPC行军完成免得报错
        ushort x = data.ReadUInt16();
        ushort y = data.ReadUInt16();
        int sid = data.ReadInt32();

        // The record at that position is removed whatever its type; sid is not compared.
        RemoveData(x, y);

        Debug.LogFormat("移除 x:{0} y:{1} 的NPC-----------------------------RemoveNPC",x, y);
    }
    #endregion

    #region UpdateResourcePlayer 采集点的玩家占领状态改变
    public void UpdateResourcePlayer(ByteArray data)
    {
        /*
        out int16   x
        out int16   y
        out int32  占领的玩家Sid 不等于0时没有保护罩时间的信息
            * out int32 timeC 用户当前占领采集点时的服务器时间
            * out int32 timeDuration 当前服务器的时间
        */
        ushort x = data.ReadUInt16();
        ushort y = data.ReadUInt16();
        int playerId = data.ReadInt32();
        int timeC = 0;
        int timeDuration = 0;
        int serverTime = 0;
        // Time fields follow only when playerId is positive; for zero or negative ids nothing more
        // is read and zeros are passed.
        if (playerId > 0)
        {
            timeC = data.ReadInt32();
            timeDuration = data.ReadInt32();
            serverTime = ServerDateSync.Instance.ServerUTC;
        }
        MapDataBase mapData = dataLocationArray[y][x];
        if (mapData != null && mapData is MapDataResources)
        {
            // Only resource records accept this update; any other record at the position is left
            // as is.
            MapDataResources dta = mapData as MapDataResources;
            //采集点的玩家占领状态改变
            dta.UpdatePlayerData(playerId, timeC, serverTime, timeDuration);
            MapCellManager.Instance.UpdateSingleData(dta.X, dta.Y);
        }
    }
    #endregion

    #region AddLegionCity 服务器推送添加同盟城市数据
    public void AddLegionCity(ByteArray data)
    {
        MapDataLegion legionCity = new MapDataLegion(data);
        AddData(legionCity);
        // The border uses the city's legion id, radius and grid position as its center.
        MapBorderManager.Instance.AddLegionBorder(legionCity.Id, legionCity.Radius, new Vector2Int(legionCity.X, legionCity.Y));

    }
    #endregion

    #region RemoveLegionCity 服务器推送移除同盟城市数据
    public void RemoveLegionCity(ByteArray data)
    {
        ushort x = data.ReadUInt16();
        ushort y = data.ReadUInt16();
        int id = data.ReadInt32();
        RemoveData(x, y);
        // The border is removed by the payload id even when the cell was already empty.
        MapBorderManager.Instance.RemoveLegionBorder(id);
    }
    #endregion

    //==================================================================================================================

    #region GetDataByPosition 获取Grid上的数据
    public MapDataBase GetDataByPosition(int x, int y)
    {
        // No bounds check: x and y must be in 0..599; returns null for an empty cell.
        return dataLocationArray[y][x];
    }
    #endregion

    #region UpdateLegionData 更新同盟数据
    /// <summary>
    /// Scans every cached record. Joining sets matching players and resources to the local player's
    /// own legion id (and players to its short name); leaving sets the id to 0.
    /// </summary>
    private void UpdateLegionData(int playerId, bool isJoin)
    {
        for (int i = 0, length = dataArray.Count; i < length; i++)
        {
            MapDataBase data = dataArray[i];
            if (data is MapDataPlayer)
            {
                if ((data as MapDataPlayer).Sid == playerId)
                {
                    (data as MapDataPlayer).UpdateLegionId(isJoin ? Player.Instance.LegionMgr.Self.Id: 0);
                    if (isJoin)
                    {
                        (data as MapDataPlayer).UpdateLegionName(Player.Instance.LegionMgr.Self.ShortName);
                        MapCellManager.Instance.UpdateSingleData((data as MapDataPlayer).X, (data as MapDataPlayer).Y);
                    }
                }
            }
            else if (data is MapDataResources)
            {
                if ((data as MapDataResources).PlayerSid == playerId)
                {
                    (data as MapDataResources).UpdateLegionId(isJoin ? Player.Instance.LegionMgr.Self.Id : 0);
                    MapCellManager.Instance.UpdateSingleData((data as MapDataResources).X, (data as MapDataResources).Y);
                }
            }
            else if (data is MapDataLegion)
            {
                // Legion city cells are redrawn only when the affected player is the local user.
                if (playerId == Player.Instance.UserID)
                {
                    MapCellManager.Instance.UpdateSingleData((data as MapDataLegion).X, (data as MapDataLegion).Y);
                }
            }
        }
    }
    #endregion
    
    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "Legion_Add_Member":
                // args[0] must be a boxed int player id.
                UpdateLegionData((int)args[0], true);
                break;

            case "Legion_RemoveMember":
                UpdateLegionData((int)args[0], false);
                break;
            case "Legion_OutLegion":
                // The local user leaving is applied to the local user's own id.
                UpdateLegionData(Player.Instance.UserID, false);
                break;
        }
    }
}
