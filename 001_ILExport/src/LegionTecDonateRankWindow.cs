/*
 * Shows legion members ranked by tech donations for this week or last week. Start requests the
 * member list and registers for server time commands. A successful member list response selects
 * the this-week tab. Each tab fetches the sorted members, numbers them from 1 and hands
 * LegionRankItemMessage rows to the loop list. Each server time command refreshes the countdown
 * text and re-requests members once the countdown has run out.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 军团科技贡献排名界面
/// </summary>
public class LegionTecDonateRankWindow : UIWindow, IPointerClickHandler
{
    [SerializeField]
    private Buttongroup buttongroup = null;
    [SerializeField]
    private LoopListController _uiLoopItenContent = null;
    [SerializeField]
    private UnityEngine.UI.Text refreshTime = null;

    protected override void Awake()
    {
        base.Awake();

        //addListener
        backButton.onClick.AddListener(Close);
        // The button group reports the chosen tab here, and SelectBtn maps index 0 to last week
        // and index 1 to this week.
        buttongroup.listener += SelectBtn;
    }

    protected override void Start()
    {
        new RqtGetLegionMemberList(Player.Instance.LegionMgr.Self).Exec();
        // Registered at GUI priority so that HandlerCmd receives each server time command and
        // calls UpdateTime.
        ExtensionICmdReceiver.RegistCmd(this, CMDDef.ServerTime, false, CmdPriority.Gui);
        this.UpdateTime();
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    protected void UpdateTime()
    {
        LegionSelf self = Player.Instance.LegionMgr.Self;
        // When this value is zero or negative, the label is hidden and the member list is
        // requested again. That repeats on every server time command until the value turns
        // positive.
        int time = ServerDateSync.Instance.GetTime2SundayZero();
        bool enableUpdate = time > 0;
        if (time <= 0)
        {
            new RqtGetLegionMemberList(self).Exec();
        }
        this.refreshTime.enabled = enableUpdate;
        this.refreshTime.text = Language.Trans("##14256", Number2StringUtils.Number2Time_Ex(time));
    }

    private void SelectBtn(RadioButton button)
    {
        if (button.Index == 0)
        {
            Onclick_LastWeekBtn();
        }
        else if (button.Index == 1)
        {
            Onclick_WeekBtn();
        }
    }

    /// <summary>
    /// 上周贡献排名
    /// </summary>
    private void Onclick_LastWeekBtn()
    {
        //重置UI数据
        this._uiLoopItenContent.SetDatas(null, -1);
        //根据上周功勋排序
        List<LegionMember> list = Player.Instance.LegionMgr.Self.GetDonateMember(LegionRankType.LastWeekTecDonate);
        UnityEngine.Debug.LogFormat("上周军团贡献成员数量：{0}", list.Count);
        // An empty list leaves the loop list in the cleared state set just above.
        if (list.Count > 0)
        {
            List<LegionRankItemMessage> datas = new List<LegionRankItemMessage>(list.Count);
            for(int i = 0; i < list.Count; i++)
            {
                // Ranks start at 1, so ranks 1 to 3 fall below 4 and show icons in LegionRankItem,
                // while rank 4 onward shows a number.
                int rank = i + 1;
                datas.Add(new LegionRankItemMessage(rank, list[i], LegionRankType.LastWeekTecDonate));
            }
            this._uiLoopItenContent.SetDatas(datas, -1);
        }
    }

    /// <summary>
    /// 本周贡献排名
    /// </summary>
    private void Onclick_WeekBtn()
    {
        //重置UI数据
        this._uiLoopItenContent.SetDatas(null, -1);
        //根据本周功勋排序
        List<LegionMember> list = Player.Instance.LegionMgr.Self.GetDonateMember(LegionRankType.TecDonate);
        UnityEngine.Debug.LogFormat("本周军团贡献成员数量：{0}", list.Count);
        if (list.Count > 0)
        {
            List<LegionRankItemMessage> datas = new List<LegionRankItemMessage>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                int rank = i + 1;
                datas.Add(new LegionRankItemMessage(rank, list[i], LegionRankType.TecDonate));
            }
            this._uiLoopItenContent.SetDatas(datas, -1);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.ServerTime)
        {
            this.UpdateTime();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if(requester is RqtGetLegionMemberList)
        {
            // The response is cast to MyErrResponse, and only ErrCode 0 selects the this-week tab,
            // which is index 1.
            if(((MyErrResponse)response).ErrCode == 0)
            {
                buttongroup.SetSelectBtn(1);//选择本周贡献排名
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Closes only when the click hits the window object itself, not one of its children.
        if (eventData.pointerEnter == this.gameObject)
        {
            this.Close();
        }
    }
}
