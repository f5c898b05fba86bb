//大神迹封印窗口
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;
using System;

public class MapMiracleSetDeBuffWindow : UIPrompt
{
    [SerializeField]
    protected ScrollRect scroll = null;
    [SerializeField]
    protected MapMiracleSetDeffItem item_t;

    [SerializeField]
    protected Button closeBtn = null;
    /// <summary>
    /// Miracle id, set by Show right after the prefab is created; ChooseItem sends it with each
    /// request.
    /// </summary>
    short sid;
    public short Sid
    {
        set { sid = value; }
        get { return sid; }
    }
    protected override void Awake()
    {
        base.Awake();
        closeBtn.onClick.AddListener(Close);
        this.RegistCmd(CMDDef.Map_GetAttackList);
    }
    /// <summary>
    /// Called through a row's _OnSelected callback with that row's data, and sends the chosen
    /// RankPlayerId together with the stored sid.
    /// </summary>
    void ChooseItem(MapSetDeBuffListData data)
    {
        //设置神迹障碍请求
        new NetMapMiracleSetBuf(11, sid, data.RankPlayerId).Exec();
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="sid"></param>
    public static void Show(short sid)
    {
        // Opens the prompt from its prefab and sets the id on the component. The list itself
        // arrives later through the Map_GetAttackList command registered in Awake.
        GameObject go = UIPrompt.Show("UPrefabs/Window/Map/MapMiracleSetDeBuffWindow.prefab").gameObject;
        MapMiracleSetDeBuffWindow set = go.GetComponent<MapMiracleSetDeBuffWindow>();
        set.Sid = sid;
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case CMDDef.Map_GetAttackList:
                List<MapSetDeBuffListData> list = MapMiracleManager.Instance.GetAttackListInfo();

                // Each attack-list message replaces the rows: the old ones are removed first.
                foreach (MapMiracleSetDeffItem old in scroll.content.GetComponentsInChildren<MapMiracleSetDeffItem>())
                {
                    // GetComponentsInChildren skips inactive objects by default, so an inactive
                    // template is never returned. This check also keeps an active template in
                    // place.
                    if (old != item_t) Destroy(old.gameObject);
                }
                foreach (MapSetDeBuffListData data in list)
                {
                    // Creates one clone per list entry, parented to the content without keeping
                    // its world position, and wires the selection callback on each clone.
                    MapMiracleSetDeffItem item =  UnityEngine.Object.Instantiate<MapMiracleSetDeffItem>(item_t, scroll.content.transform, false);
                    item.Data = data;
                    item._OnSelected = ChooseItem;
                }
                break;
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // A null response to the buff-info request closes the prompt. Other requests, and non-null
        // responses, leave it open.
        if (requester is NetMapMiracleGetBufInfo)
        {
            if (response == null)
            {
                Close();
            }        
        }

    }
}
