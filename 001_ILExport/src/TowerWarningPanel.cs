/*
 * Lists the tower attack messages as `TowerItem` rows under `itemParentTf`. `ShowGameObject`
 * instantiates the panel prefab under a given parent. `Awake` registers three tower commands and
 * the click on the hollowed area. `Start` sends `RqtTowerDetail`. Its response and each of the
 * three commands all call `UpdateInfo`, which destroys every existing row and rebuilds one row per
 * uncompleted message, marking each shown message as seen. Clicking the hollowed area closes
 * whichever window is currently on top.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;

/// <summary>
/// UI--哨塔--面板
/// </summary>
public class TowerWarningPanel : NetWorkCmdComponent
{
    #region [Prefab绑定参数]
    [SerializeField]
    GameObject towerTip = null;
    [SerializeField]
    Text bottomTip = null;
    [SerializeField]
    Transform itemParentTf = null;
    #endregion

    #region 变量

    /// <summary>
    /// 玩家挖矿的BuildingData数据
    /// </summary>
    private Building buildingData;
    #endregion

    #region [Prefab绑定参数]
    [SerializeField]
    protected Clickable uiHollowedArea;
    #endregion

    #region 接口功能

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Tower_ReceiveMessages");
        this.RegistCmd("Tower_RemoveComplete");
        this.RegistCmd("Tower_ChangeComplete");
        uiHollowedArea.OnClick.AddListener(Onclick_HollowedArea);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        (new RqtTowerDetail()).Exec();
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    public void UpdateInfo()
    {
        // Old rows are removed first, so repeated refreshes do not stack duplicate items.
        ClearViews();

        List<TowerAttackMessage> messages = Player.Instance.TowerMgr.AtkMessageList;
        // `hasMsg` counts completed messages too. A list holding only completed messages therefore
        // shows no rows and still hides `towerTip`.
        bool hasMsg = messages.Count > 0;

        if (hasMsg)
        {
            // The bottom tip text is only assigned when there is at least one message.
            bottomTip.text = Language.Trans("##14020");//已经到底啦
            for (int i = 0; i < messages.Count; i++)
            {
                TowerAttackMessage m = messages[i] as TowerAttackMessage;

                if (m.IsCompleted)
                    continue;

                TowerItem.Create(m, itemParentTf);
                // Each message that gets a row is reported as seen by its id; skipped completed
                // ones are not.
                Player.Instance.TowerMgr.HadSawById(m.Id);
            }
        }

        // `towerTip` is visible only when the message list is empty.
        towerTip.SetActive(!hasMsg);
    }

    /// <summary>
    /// 清空列表
    /// </summary>
    private void ClearViews()
    {
        int childCount = itemParentTf.childCount;

        // Children are walked from the last index down. `Destroy` is deferred to the end of the
        // frame, so the new rows created in the same refresh sit alongside them until then.
        for (int i = childCount - 1; i >= 0; i--)
            GameObject.Destroy(itemParentTf.GetChild(i).gameObject);
    }

    /// <summary>
    /// 设置玩家挖矿的BuildingData数据
    /// </summary>
    /// <param name="data"></param>
    public void SetBuildingData(Building data)
    {
        MonoBehaviour.print(data.GetType());

        buildingData = data;
    }

    /// <summary>
    /// 创建哨塔面板并放到父节点的最前面
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static GameObject ShowGameObject(Transform parent)
    {
        // The prefab is created synchronously with no parent. Reparenting with
        // `worldPositionStays` false keeps its local layout values.
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Tower/TowerWarningPanel.prefab", null);
        obj.transform.SetParent(parent, false);
        // As the first sibling, the panel is drawn behind the parent's other children.
        obj.transform.SetAsFirstSibling();
        return obj;
    }
    #endregion

    #region 命令相关
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Tower_ReceiveMessages")
        {
            UpdateInfo();
        }
        if (cmd == "Tower_RemoveComplete")
        {
            UpdateInfo();
        }
        if (cmd == "Tower_ChangeComplete")
        {
            UpdateInfo();
        }

    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        // Only `RqtTowerDetail` responses refresh the list; all other requests are ignored here.
        if (requester is RqtTowerDetail)
        {
            UpdateInfo();
        }
    }
    #endregion
    #region 按钮响应

    /// <summary>
    /// 点击空白区域
    /// </summary>
    protected void Onclick_HollowedArea()
    {
        UIWindow win = UIManager.Instance.GetTopWindow();
        if (win != null && win.Key != null)
        {
            // The top window's `Key` is cast to `Core.Sample`, and its `Sid` is used as the
            // `WINDOW_DEF` to close. The window closed is whichever is on top, not necessarily the
            // one holding this panel.
            UIManager.Instance.CloseWindow((WINDOW_DEF)((Core.Sample)win.Key).Sid);
        }
    }
    #endregion


}
