/*
 * Builds the staff department's daily page. Start registers five commands, creates one BoxItem per
 * configured box from the template and then fills in the score and the countdown. ServerTime ticks
 * refresh only the countdown. The other registered commands recompute the score and each box's
 * state. ShowGameObject loads the prefab synchronously, parents it and moves it first among its
 * siblings.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

/// <summary>
/// 参谋部-日常页：活跃积分、每日刷新倒计时与积分宝箱（积分够了的宝箱可开启，由 BoxItem 领取）
/// </summary>
public class StaffDailyPanel : CmdComponent
{
    [SerializeField]
    protected UIText integralTxt = null;

    [SerializeField]
    protected UIText refreshTimeTxt = null;

    [Header("Prefab模板-宝箱")]
    [SerializeField]
    protected BoxItem boxTemplate = null;

    [SerializeField]
    protected Transform boxContent = null;

    /// <summary>
    /// The list is filled once in Start, in the same order as the manager's box arrays.
    /// </summary>
    private readonly List<BoxItem> boxes = new List<BoxItem>();

    void Start()
    {
        this.RegistCmd(CMDDef.ServerTime);
        this.RegistCmd(CMDDef.Staff_IntegralChange);
        this.RegistCmd(CMDDef.Staff_ActiveChange);
        this.RegistCmd(CMDDef.Staff_ActiveRefresh);
        this.RegistCmd(CMDDef.Staff_BoxOpened);

        // The box sids and the points each box needs are parallel arrays of the same length.
        DailyActiveManager mgr = Player.Instance.DailyManager;
        for (int i = 0; i < mgr.BoxAwardSidArr.Length; i++)
        {
            // Passing false keeps the prefab's local layout under boxContent instead of its world
            // position.
            boxes.Add(Instantiate(boxTemplate, boxContent, false).InitBoxItemData((ushort)mgr.BoxAwardSidArr[i], mgr.BoxIntegralArr[i]));
        }
        UpdateInfo();
        UpdateRefreshTime();
    }

    public void SetBuildingData(Building data)
    {
        // The daily page shows nothing of the building.
    }

    protected void UpdateInfo()
    {
        DailyActiveManager mgr = Player.Instance.DailyManager;
        integralTxt.text = mgr.TotalIntegral.ToString();
        foreach (BoxItem box in boxes)
        {
            // The opened check comes first. With a total of 60, an unopened box that needs 50 is
            // CanOpen, one that needs 80 is Gray, and an opened box stays Opened whatever the
            // score.
            if (mgr.CheckOpened(box.BoxAwardSid))
            {
                box.BoxState = (int)BoxItem.BoxItemState.Opened;
            }
            else if (mgr.TotalIntegral >= box.BoxItemIntegral)
            {
                box.BoxState = (int)BoxItem.BoxItemState.CanOpen;
            }
            else
            {
                box.BoxState = (int)BoxItem.BoxItemState.Gray;
            }
        }
    }

    protected void UpdateRefreshTime()
    {
        // This runs on every ServerTime tick, so the countdown advances each second the server
        // time updates.
        refreshTimeTxt.text = Number2StringUtils.Number2Time(Player.Instance.DailyManager.GetRemainingtime());
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.ServerTime)
        {
            UpdateRefreshTime();
        }
        else
        {
            // This branch covers the four staff commands registered in Start.
            UpdateInfo();
        }
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/StaffDepartment/StaffDailyPanel.prefab");
        go.transform.SetParent(parent, false);
        // As the first sibling it is drawn beneath later siblings in the UI.
        go.transform.SetAsFirstSibling();
        return go;
    }
}
