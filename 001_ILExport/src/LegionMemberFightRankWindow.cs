/*
 * Shows the local player's legion members ranked by Development. Start requests the member list,
 * and a successful reply rebuilds the loop list with one entry per member. Clicking the window's
 * own backdrop or the back button closes it.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 联盟军事战力排行窗体
/// </summary>
public class LegionMemberFightRankWindow : UIWindow, IPointerClickHandler
{
    [SerializeField]
    private LoopListController _uiloopItemContent = null;
    #region 重写父类方法
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        new RqtGetLegionMemberList(Player.Instance.LegionMgr.Self).Exec();
    }

    /// <summary>
    /// 刷新项
    /// </summary>
    private void UpdateItem()
    {
        // Cleared first so an empty member list leaves no stale rows.
        _uiloopItemContent.SetDatas(null);
        List<LegionMember> list = Player.Instance.LegionMgr.Self.MemberList;
        //排序
        list.Sort((LegionMember x, LegionMember y) => { return y.Development - x.Development; });
        Debug.LogFormat("联盟成员数量：{0}", list.Count);
        if (list.Count > 0)
        {
            List<LegionRankItemMessage> datas = new List<LegionRankItemMessage>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                // Ranks are 1-based, so the top member is shown as 1.
                int index = i + 1;
                datas.Add(new LegionRankItemMessage(index, list[i], LegionRankType.Fight));
            }
            _uiloopItemContent.SetDatas(datas);
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtGetLegionMemberList)
        {
            if ((response as MyErrResponse).ErrCode == 0)
            {
                UpdateItem();
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only clicks landing on the window object itself close it, not clicks on its children.
        if (eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }
    #endregion
}
