/*
 * Maintains a pool of route line objects under this transform, each bound to one route model
 * parsed from server bytes. UpdateArray parses a full batch and reconciles it: active lines whose
 * id and status match an incoming entry are kept, the rest are stopped, and entries left unmatched
 * are put on inactive pooled lines or new ones. AddSingle replaces the model of a line with the
 * same id or adds a line, and UpdateSingle rebuilds the id from its fields and updates the
 * matching line in place. Awake creates the list, so it must run before any of these.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class MapRouteManager : SingletonBehaviour<MapRouteManager>
{
    //路线预制体列表
    private List<MapRoutePrefabScript> lineItemList;

    //=======操作路线和管理路线的，划分3块，更新一批数据，添加一个，修改一个===================================================
    #region UpdateMapLineAll 更新整个列表数据
    public void UpdateMapLineAll(List<MapRouteDataBase> dataList)
    {
        //更新整个列表数据
        bool hasItem = false;
        // Matched entries are removed from dataList, so one entry cannot match two lines and
        // whatever remains is new; the caller's list is modified.
        for (int i = 0; i < lineItemList.Count; i++)
        {
            hasItem = false;
            // Lines without a model or already inactive are skipped and not stopped.
            if (lineItemList[i].Model == null || !(lineItemList[i] as MapRoutePrefabScript).IsActive)
            {
                continue;
            }
            for (int j = 0; j < dataList.Count; j++)
            {
                //匹配到相同的数据
                if (lineItemList[i].Model.OnlyId == dataList[j].OnlyId && lineItemList[i].Model.Status == dataList[j].Status)
                {
                    hasItem = true;
                    dataList.RemoveAt(j);
                    break;
                }
            }

            //没有更新数据中匹配到的
            if (!hasItem)
            {
                lineItemList[i].Stop();
            }
        }

        //有可能都是新增的
        for (int i = 0; i < dataList.Count; i++)
        {
            AddMapLine(dataList[i]);
        }
    }
    #endregion

    #region UpdateArray
    public void UpdateArray(ByteArray data)
    {
        List<MapRouteDataBase> list = new List<MapRouteDataBase>();
        ushort length = data.ReadUInt16();
        for (ushort i = 0; i < length; i++)
        {
            MapRouteDataBase dataLine = CreateRouteReadByte(data);
            if (dataLine != null)
            {
                list.Add(dataLine);
            }
        }
        //更新路线相关逻辑
        UpdateMapLineAll(list);
    }
    #endregion

    #region UpdateSingle
    public void UpdateSingle(ByteArray data)
    {
        int uuid = data.ReadInt32();
        int uIndex = data.ReadInt32();
        int route = data.ReadInt32();
        int time = data.ReadInt32();
        ushort remainTime = data.ReadUInt16();
        byte route_status = data.ReadUInt8();
        byte type = data.ReadUInt8();
        //服务器数据结构，然后解析
        long onlyId = uuid * 10000000000 + type * 1000000000 + uIndex;
        RouteDataBase.RouteTypeEnum routeType = (RouteDataBase.RouteTypeEnum)(sbyte)type;
        //目前只要更新，不管什么状态，更新状态 =。=
        //查找或者添加一条线路
        for (int i = 0; i < lineItemList.Count; i++)
        {
            if (lineItemList[i].Model == null)
            {
                continue;
            }
            if (lineItemList[i].Model.OnlyId == onlyId)
            {
                // A line is found only when its id matches; an update for an unknown id changes
                // nothing and adds no line.
                lineItemList[i].Model.Update(route, remainTime, time, (RouteDataBase.StatusEnum)(sbyte)route_status);
                //更新数据
                lineItemList[i].UpdateData();
                return;
            }
        }
    }
    #endregion

    private MapRouteDataBase CreateRouteReadByte(ByteArray data)
    {
        // The type byte comes first and is cast through sbyte, so values above 127 become
        // negative; unknown types are logged and return null.
        byte type = data.ReadUInt8();
        RouteDataBase.RouteTypeEnum routeType = (RouteDataBase.RouteTypeEnum)(sbyte)type;
        MapRouteDataBase dataLine = null;
        switch (routeType)
        {
            case RouteDataBase.RouteTypeEnum.MARCH:
                dataLine = new MapRouteMarchData();
                break;
            case RouteDataBase.RouteTypeEnum.TRANSPORT:
                dataLine = new MapRouteTransportData();
                break;

            case RouteDataBase.RouteTypeEnum.SCOUT:
                dataLine = new MapRouteScoutData();
                break;
            default:
                Debug.LogFormat("MapRouteManager：UpdateListReadByte：routeType is error，{0}", routeType);
                break;
        }

        //读取数据
        if (dataLine != null)
        {
            dataLine.ReadByte(data);
        }

        return dataLine;
    }

    #region AddSingle
    public void AddSingle(ByteArray data)
    {
        MapRouteDataBase dataLine = CreateRouteReadByte(data);
        if (dataLine == null)
            return;
        //查找或者添加一条线路
        int length = lineItemList.Count;
        bool hasAdd = false;
        for (int i = 0; i < length; i++)
        {
            if (lineItemList[i].Model == null)
            {
                continue;
            }
            if (dataLine.OnlyId == lineItemList[i].Model.OnlyId)
            {
                // Any line with a model is matched here, active or not, and its model is swapped
                // for the new one.
                lineItemList[i].Model = dataLine;
                hasAdd = true;
                break;
            }
        }

        //没有修改的，直接添加
        if (!hasAdd)
            AddMapLine(dataLine);
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
        sInstance = this;

        lineItemList = new List<MapRoutePrefabScript>();
    }


    #region AddMapLine 添加线路
    private void AddMapLine(MapRouteDataBase lineData)
    {
        bool hasAdd = false;
        int itemLength = lineItemList.Count;
        for (int i = 0; i < itemLength; i++)
        {
            // The first inactive line is reused; the pool grows only when every line is active.
            if (!lineItemList[i].IsActive)
            {
                lineItemList[i].Model = lineData;
                hasAdd = true;
                break;
            }
        }
        if (!hasAdd)
        {
            //创建新的
            CreateLine();
            // CreateLine appends, so the new line sits at the old count.
            lineItemList[itemLength].Model = lineData;
        }
    }

    #endregion

    private void CreateLine()
    {
        //创建新的
        MapRoutePrefabScript prefabScript = MapRoutePrefabScript.Create();
        // Parented with worldPositionStays false, so it keeps its local transform from the prefab.
        prefabScript.transform.SetParent(this.transform, false);
        lineItemList.Add(prefabScript);
    }




    void Start()
    {

    }

    void Update()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
