/*
 * Lists ranking category cards: setting Type rebuilds the content with one RankTypeItem per pair
 * that RankMgr returns, and a "Rank_Refresh" command triggers the same rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;
public class RankTypePanel : CmdComponent
{
    /// <summary>
    /// 盒子
    /// </summary>
    [SerializeField]
    private Transform content = null;
    /// <summary>
    /// 对齐
    /// </summary>
    [SerializeField]
    private VerticalLayoutGroup group = null;
    /// <summary>
    /// 类型
    /// </summary>
    public int _type = -1;

    public int Type
    {
        private set
        {
            _type = value;
            Refresh();
        }
        get
        {
            return _type;
        }
    }
    
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("ServerTime", false, CmdPriority.MIDDLE);
        this.RegistCmd("Rank_Refresh", false, CmdPriority.MIDDLE);
    }
    // Use this for initialization
    void Start()
    {
        group.SetLayoutVertical();
    }

    /// <summary>
    /// 刷新类型
    /// </summary>
    public void Refresh()
    {
        UIUtils.ClearAll(content, 0);
        // Type 0 passes true to GetPairs and any other value passes false; each pair holds a
        // category type and its first entry, which may be null.
        List<Pair<ushort, IRankData>> pairs = Player.Instance.RankMgr.GetPairs((Type == 0));
        foreach (var data in pairs)
        {
            RankTypeItem.Create(content, data.Key, data.Value);
        }
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if ("ServerTime" == cmd)
        {
            // ServerTime is registered in Awake, but its command does nothing here.
            return;
        }else if ("Rank_Refresh" == cmd)
        {
            Refresh();
        }
        
    }

    public static GameObject Create(Transform parent ,int type)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Rank/RankTypePanel.prefab", null, false);
        go.transform.SetParent(parent, false);
        // Setting Type through its setter runs Refresh, so the cards are built right after the
        // panel is parented.
        go.GetComponent<RankTypePanel>().Type = type;
        return go;
    }
}
