/*
 * A side panel that lists the player's active marches, scouts and transports, along with the
 * number of idle march queues. UpdateInfo rebuilds the whole list from the three route managers at
 * Start and whenever a march, scout or transport update command arrives. Clicking a row makes it
 * the single active row and remembers it in marchItem. Click_MapBtn and CloseMarchItem later
 * deactivate that row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;

public class MapRightPanel : NetWorkCmdComponent
{
    [SerializeField]
    private Text IdleInfo = null;
    [SerializeField]
    // 行军容器
    private Transform t;
    // 行军单元
    private MapMarchItem marchItem;
    // 行军列表
    List<MapMarchItem> marchItemList = new List<MapMarchItem>();

    protected override void Awake()
    {
        Core.ExtensionICmdReceiver.RegistCmd(this, "Map_Push_March");
        Core.ExtensionICmdReceiver.RegistCmd(this, "Map_Net_UpdateMarch");
        Core.ExtensionICmdReceiver.RegistCmd(this, "Click_MapBtn");
        Core.ExtensionICmdReceiver.RegistCmd(this, "Staff_Update_Transport");
        Core.ExtensionICmdReceiver.RegistCmd(this, "ScoutMcrch_Update");
    }

    void Start()
    {
        UpdateInfo();
    }
    // 更新显示
    private void UpdateInfo()
    {
        //做各个行军路线的刷新
        var manager = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH);
        var managerScout = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.SCOUT);
        var managerTransport = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.TRANSPORT);
        IdleInfo.text = manager.GetIdleCount().ToString();
        //获取行军信息
        var marchList = manager.GetAllMarch();
        // The loop stops at childCount - 2 so the container's last child survives. With four
        // children, indices 2, 1 and 0 are destroyed.
        for (int i = t.transform.childCount - 2; i >= 0; i--)
        {
            GameObject.Destroy(t.transform.GetChild(i).gameObject);
        }
        marchItemList.Clear();

        foreach (var item in marchList)
        {
            //是行军的就显示。
            var ins = MapMarchItem.Create(item as PlayerRouteMarchData, HandlerMarchInfo);
            marchItemList.Add(ins);
            // Rows are still created and tracked when the container is missing; they just are not
            // parented.
            if (t != null)
            {
                ins.transform.SetParent(t.transform, false);
                // Each new row moves to the front. The final order is transports, then scouts,
                // then marches, with each group in reverse creation order, followed by the kept
                // last child.
                ins.transform.SetSiblingIndex(0);
            }
        }
        var scoutIns = managerScout.GetAllMarch();
        foreach (var item in scoutIns)
        {
            var ins = MapMarchItem.Create(item, HandlerMarchInfo);
            marchItemList.Add(ins);
            if (t != null)
            {
                ins.transform.SetParent(t.transform, false);
                ins.transform.SetSiblingIndex(0);
            }
        }
        var transportIns = managerTransport.GetAllMarch();
        foreach (var item in transportIns)
        {
            var ins = MapMarchItem.Create(item, HandlerMarchInfo);
            marchItemList.Add(ins);
            if (t != null)
            {
                ins.transform.SetParent(t.transform, false);
                ins.transform.SetSiblingIndex(0);
            }
        }
    }

    public void CloseMarchItem()
    {
        if (marchItem != null)
        {
            marchItem.IsActive = false;
        }
    }

    // 空闲队列按钮点击
    public void TouchIdleMarchInfo()
    {
        // Sends Click_MapBtn, which this panel is registered for, before showing the tip with the
        // idle count.
        CMDCenter.DispatchCmd("Click_MapBtn");
        TipsCoontrol.Show(Language.Trans("##10603",
Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).GetIdleCount()), ColorCC.RED);
    }

    // 点击行军单元
    void HandlerMarchInfo(MapMarchItem marchItem)
    {
        this.marchItem = marchItem;
        foreach (var item in marchItemList)
        {
            item.IsActive = false;
        }
        marchItem.IsActive = true;

    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        // All four route-related commands trigger the same full rebuild.
        if (cmd == "Map_Push_March" || cmd == "Map_Net_UpdateMarch" || cmd == "Staff_Update_Transport" || cmd == "ScoutMcrch_Update")
        {
            Debug.Log("更新图标");
            UpdateInfo();
        }
        // Only the remembered row is deactivated; the marchItem reference itself is kept.
        if (cmd == "Click_MapBtn")
        {
            if (this.marchItem != null)
            {
                this.marchItem.IsActive = false;
            }
        }
    }

    // 空闲队列
    public void HandlerIdleInfo()
    {
        TipsCoontrol.Show(Language.Trans("##10603", Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).GetIdleCount()), ColorCC.RED);
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
    }
}
