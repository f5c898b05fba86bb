/*
 * Lists miracle rank rows in a scroll view and grows the list when the player drags past its
 * bottom edge. SetInitParams fills the first rows from a passed list and stores the fortress id.
 * The scroll listener only arms a flag, and the timer started in Start turns an armed flag into
 * one rank request for one more row than is shown. Each Map_MiracleRankRes reply wipes the content
 * and rebuilds every row from MapMiracleManager's rank data.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;
/// <summary>
/// 神迹排行
/// </summary>
public class MapMiracleRankWindow : UIWindow
{
    [SerializeField]
    private ScrollRect ScrollView = null;

    /// <summary>
    /// 下拉刷新是否被触发
    /// </summary>
    private bool canRefresh = false;
    /// <summary>
    /// 是否正在刷新
    /// </summary>
    public bool Refreshing { get; set; }
    /// <summary>
    /// 堡垒id
    /// </summary>
    int sid;
    //每次获取数量
    byte count;

    /// <summary>
    /// 需要显示的数据
    /// </summary>
    List<MapMiracleOtherRankData> otherRanks;
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd(CMDDef.Map_MiracleRankRes);
        backButton.onClick.AddListener(Close);
        ScrollView.onValueChanged.RemoveAllListeners();
        ScrollView.onValueChanged.AddListener(CheckRefresh);
    }
    protected override void Start()
    {
        base.Start();
        UpdateTime(1.5f, Check);
    }
    /// <summary>
    /// 滚动View开始值改变队列
    /// </summary>
    /// <param name="v"></param>
    private void CheckRefresh(Vector2 v)
    {
        // A vertical normalized position below zero means the content has been dragged beyond its
        // bottom end. Because of the small negative margin, merely reaching the bottom does not
        // arm a request.
        if (v.y < -0.005f)
        {
            if (!canRefresh)
                canRefresh = true;
        }
    }
    /// <summary>
    /// 检查刷新
    /// </summary>
    /// <param name="f"></param>
    private void Check(float f)
    {
        // Runs every 1.5 s from Start. Once armed, canRefresh is cleared after one request, so a
        // single pull asks once.
        if (canRefresh)
        {
            if (!Refreshing)
            {
                // Asks for one more row than is currently shown. For example, 10 rows shown gives
                // a request for 11, and the reply replaces all rows, so each pull grows the list
                // by one.
                count = (byte)(ScrollView.content.childCount + 1);
                new NetMapMiracleGetRank((byte)sid, count).Exec();
                canRefresh = false;
            }
        }
    }
    /// <summary>
    /// 显示初始排行数据
    /// </summary>
    void InitRank()
    {
        if (otherRanks != null)
        {
            foreach (MapMiracleOtherRankData data in otherRanks)
            {
                MapMiracleRankItem item = MapMiracleRankItem.Create(data);
                item.transform.SetParent(ScrollView.content.transform, false);
            }
        }
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        switch (cmd)
        {
            case CMDDef.Map_MiracleRankRes:
                // All current rows are destroyed before the rebuild, so entries already shown are
                // not duplicated.
                for (int i = ScrollView.content.childCount - 1; i >= 0; i--)
                {
                    Destroy(ScrollView.content.transform.GetChild(i).gameObject);
                }
                // This local hides the otherRanks field, so the field still holds the list given
                // to SetInitParams.
                List<MapMiracleOtherRankData> otherRanks = MapMiracleManager.Instance.GetRankInfo();
                foreach (MapMiracleOtherRankData data in otherRanks)
                {
                    MapMiracleRankItem item = MapMiracleRankItem.Create(data);
                    item.transform.SetParent(ScrollView.content.transform, false);
                }
                break;
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // args[0] should be the row list; any other type yields null, and InitRank then adds
        // nothing. args[1] must be a boxed int, or the cast throws.
        otherRanks = args[0] as List<MapMiracleOtherRankData>;
        sid = (int)args[1];
        InitRank();
    }
}
