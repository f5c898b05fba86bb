/*
 * Shows the legion treasury: the gold total, a pay-wages button, detail and income/expense
 * buttons, and a loop list of property messages. Start asks the server for detail info, and the
 * list is rebuilt only when that response arrives with ErrCode 0. Commands registered in Awake
 * refresh the gold and button state when the post or gold changes. Leaving the legion sends the
 * player back to the legion list. Paying needs a member count at or above the configured
 * LEGION_PAY_LINE and Jurisdiction bit 1048576; both UpdateState and Onclick_PayBtn evaluate that
 * same rule.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;
public class LegionPropertyDetailsWindow : UIWindow
{
    [SerializeField]
    private Text countTxt = null;

    [SerializeField]
    private UIButton payBtn = null;

    [SerializeField]
    private UIButton detailBtn = null;

    [SerializeField]
    private Button incomeBtn = null;

    [SerializeField]
    private Button expendBtn = null;

    [SerializeField]
    private GameObject tipObj = null;

    [SerializeField]
    private LoopListController _uiLoopItemContent = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        // These command names must match the branches in HandlerCmd, which receives them.
        ExtensionICmdReceiver.RegistCmd(this, "Legion_OutLegion");
        ExtensionICmdReceiver.RegistCmd(this, "LegionPost_Post_Changed");
        ExtensionICmdReceiver.RegistCmd(this, "Legion_Goldhanged");
    }

    protected override void Start()
    {
        // The list stays empty until HandlerNetWorkCmd sees this request succeed.
        new RqtLegionPropertyDetailInfo().Exec();
        tipObj.SetActive(false);
        payBtn.onClick.AddListener(Onclick_PayBtn);
        detailBtn.onClick.AddListener(Onclick_DetailBtn);
        incomeBtn.onClick.AddListener(Onclick_IncomBtn);
        expendBtn.onClick.AddListener(Onclick_ExpendBtn);
        UpdateState();
    }

    #region Buttons click events
    private void Onclick_PayBtn()
    {
        LegionSelf _legion = Player.Instance.LegionMgr.Self;
        // Datas[0] is the minimum member count. The count check runs before the jurisdiction
        // check, so a player failing both sees only tip ##14241, for example filled with 10 when
        // the line is 10 and MemberCount is 8.
        int _needLegionCount = CommonConfig.GetConfig(CommonCfgType.LEGION_PAY_LINE).Datas[0];
        bool _enougthCount = _legion.MemberCount >= _needLegionCount;
        bool _enougthJurisdiction = (_legion.SelfMemberInfo.Post.Jurisdiction & 1048576) > 0;
        if (!_enougthCount)
        {
            TipsCoontrol.Show(Language.Trans("##14241", _needLegionCount));
        }
        else if (!_enougthJurisdiction)
        {
            TipsCoontrol.Show(Language.Trans("##14325"));
        }
        else
            LegionWagesPayOffPrompt.Show();
    }

    private void Onclick_DetailBtn()
    {
        LegionGoldPurposePrompt.Show();
    }

    private void Onclick_IncomBtn()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionShowPropertyWindow, LegionShowPropertyWindow.PropertyType.Donate);
    }

    private void Onclick_ExpendBtn()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionShowPropertyWindow, LegionShowPropertyWindow.PropertyType.CostGold);
    }
    #endregion



    private void UpdateState()
    {
        LegionSelf legion = Player.Instance.LegionMgr.Self;
        // N0 adds group separators with no decimals, so 1234567 shows as 1,234,567 in an English
        // culture.
        countTxt.text = string.Format("{0:N0}", legion.Gold);
        int _needLegionCount = CommonConfig.GetConfig(CommonCfgType.LEGION_PAY_LINE).Datas[0];
        bool _enougthCount = legion.MemberCount >= _needLegionCount;
        bool _enougthJurisdiction = (legion.SelfMemberInfo.Post.Jurisdiction & 1048576) > 0;
        bool _availableIn = _enougthJurisdiction && _enougthCount;
        // Graying only changes the look here. The click handler repeats the checks and shows a tip
        // instead of the pay prompt.
        payBtn.SetGray(!_availableIn, false);
    }
    private void UpdateItem()
    {
        // Clearing the list first means an empty result leaves no stale rows behind.
        _uiLoopItemContent.SetDatas(null);
        LegionSelf legion = Player.Instance.LegionMgr.Self;
        List<LegionMessage> _messages = legion.GetAllPropertyMsg();
        var _datas = new List<LegionPropertyItemMessage>(_messages.Count);
        if (_messages.Count > 0)
        {
            for (int i = 0; i < _messages.Count; i++)
            {
                // Ranks start at 1 and drive the odd/even background in LegionPropertyDetailsItem.
                int _rank = i + 1;
                _datas.Add(new LegionPropertyItemMessage(_rank, _messages[i]));
            }
            _uiLoopItemContent.SetDatas(_datas);
        }
        // The empty-state tip shows exactly when there are no messages.
        tipObj.SetActive(!(_datas.Count > 0));
    }

    #region Window Logic and Events
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Legion_OutLegion")
        {
            // Once the player is out of the legion, every window closes and the legion list page
            // opens.
            UIManager.Instance.CloseAllWindows();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
        else if (cmd == "LegionPost_Post_Changed")
        {
            UpdateState();
        }
        else if (cmd == "Legion_Goldhanged")
        {
            UpdateState();
            // A gold change refreshes the total now and re-requests details; the response to that
            // request then rebuilds the list.
            new RqtLegionPropertyDetailInfo().Exec();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is RqtLegionPropertyDetailInfo)
        {
            // The response is cast to MyErrResponse, and only ErrCode 0 rebuilds the list.
            if ((response as MyErrResponse).ErrCode == 0)
            {
                UpdateItem();
            }
        }
        else if (requester is RqtLegionPayWages)
        {
            // After wages are paid, details are fetched again and the total is rewritten from the
            // stored legion gold.
            new RqtLegionPropertyDetailInfo().Exec();
            LegionSelf legion = Player.Instance.LegionMgr.Self;
            countTxt.text = legion.Gold.ToString();
        }
    }
    #endregion
}
