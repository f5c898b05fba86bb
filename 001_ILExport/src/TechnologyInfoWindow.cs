/*
 * Shows the details of one technology and lets the player upgrade it, speed it up, ask for help or
 * cancel. SetInitParams stores the Technology passed in, and Start sets the title and calls
 * UpdateDisplay. UpdateDisplay looks up the in-progress upgrade info by Sid, fills in the current
 * and next values, the condition rows and the stat awards, then calls UpdateButton to pick button
 * labels and enabled states. Registered commands drive refreshes: ServerTime only advances the
 * progress bar, while begin, complete, resource and login events fetch the Technology again by Sid
 * and redraw everything. Button clicks send request objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class TechnologyInfoWindow : UIWindow {
    /// <summary>
    /// Set by SetInitParams and replaced in HandlerCmd with the manager's current instance for the
    /// same Sid. Start reads its Name, so it must be set before Start runs.
    /// </summary>
    private Technology m_technology;
    /// <summary>
    /// Non-null only while this technology has an entry in the upgrade manager. That switches
    /// UpdateButton, CoinButtonClick and NormalButtonClick between upgrading mode and idle mode.
    /// </summary>
    private TechnologyUpgradingInfo m_tecInfo;

    [SerializeField]
    protected TechnologyItem                m_tecIcon;
    [SerializeField]
    protected Text                          m_currentValueTxt;
    [SerializeField]
    protected Text                          m_nextValueTxt;
    [SerializeField]
    protected ScrollRect                    m_coditionScrollView;
    [SerializeField]
    protected ConditionOnLevelingItem[]     m_levelupItems;
    [SerializeField]
    protected RectTransform                 m_propertyAwardView;
    [SerializeField]
    protected ProgressBar m_progress;
    [SerializeField]
    protected Text              m_progressTxt;

    [SerializeField]
    protected Core.UIButton     m_coinBtn;
    [SerializeField]
    protected Core.UIText       m_cointText;
    [SerializeField]
    protected Core.UIButton     m_normalBtn;
    [SerializeField]
    protected Core.UIText m_timeCostText;
    [SerializeField]
    protected GameObject m_maxTip;
    [SerializeField]
    protected Core.UIText m_maxDesc;

    /// <summary>
    /// Each command registered here reaches HandlerCmd, which decides between a progress-only
    /// refresh and a full redraw.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        this.RegistCmd("ServerTime");
        this.RegistCmd("Tecnology_Began");
        this.RegistCmd("Tecnology_Complete");
        this.RegistCmd("Player_SourceChanged");
        this.RegistCmd("PlayerLogin");

        backButton.onClick.AddListener(Close);
    }

    /// <summary>
    /// Relies on SetInitParams having stored a Technology already. A null m_technology would throw
    /// on the Name read.
    /// </summary>
    protected override void Start() {
        titleText.text = m_technology.Name;
        UpdateDisplay();
    }

    private void UpdateDisplay() {
        m_tecInfo = null;
        // Fetched again on every redraw, so the window follows upgrades that start or finish while
        // it is open.
        m_tecInfo = Player.Instance.TecMgr.UpgradingMgr.GetInfo(m_technology.Sid);

        m_tecIcon.Technology = m_technology;

        Core.Pair<string, string> objStr;

        objStr = m_technology.GetStatusProperty().GetUniqueDescription();
        m_currentValueTxt.text = objStr.Value;

        // Fetched before the max check but used only on the non-max path below.
        objStr = m_technology.GetNextStatusProperty().GetUniqueDescription();
        // At max level there is nothing left to upgrade. The branch clears conditions and awards,
        // hides the progress bar, shows the max tip and disables both buttons. It returns before
        // UpdateButton, so the labels set here stay in place.
        if (m_technology.IsMax()) {
            UIUtils.ClearAll(m_propertyAwardView, 0);
            UIUtils.ClearAll(m_coditionScrollView.content);
            m_progress.transform.parent.gameObject.SetActive(false);

            m_maxTip.gameObject.SetActive(true);
            m_maxDesc.text = m_technology.Desc;
            m_cointText.text = "0";
            m_coinBtn.Text = Language.Trans("##1526");
            m_nextValueTxt.text = Language.Trans("##1250");

            UnabledButton(m_coinBtn, true);
            UnabledButton(m_normalBtn, true);

            return;
        }

        m_nextValueTxt.text = objStr.Value;

        //条件
        UIUtils.ClearAll(m_coditionScrollView.content, 2);
        // Rows at even indices get a different background sprite, which stripes the list: rows 0,
        // 2 and 4 are shaded and rows 1 and 3 keep the prefab default.
        List<ConditionCell> condList = m_technology.GetCondittion().ParseCondition();
        for (int i = 0; i < condList.Count; i++) {
            ConditionItem item = ConditionItem.CreateInstant(1);
            if (i % 2 == 0) {
                item.background.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_panel_009");
                item.background.type = Image.Type.Simple;
            }

            // The false argument keeps the item's local layout rather than its world position when
            // it is reparented into the scroll content.
            item.transform.SetParent(m_coditionScrollView.content, false);
            item.SetData(condList[i]);
        }

        //属性奖励
        UIUtils.ClearAll(m_propertyAwardView);
        // Each pair becomes one StatusPropertyItem row. An empty list leaves the award view blank
        // after the clear.
        List<Core.Pair<string, string>> list = m_technology.GetIncreaseStatusDesc();
        for (int i = 0; i < list.Count; i++) {
            StatusPropertyItem item = StatusPropertyItem.CreateInstant(1);
            item.SetData(list[i]);
            item.transform.SetParent(m_propertyAwardView, false);
        }

        //按钮状态
        UpdateButton();
    }

    /// <summary>
    /// Passing true greys the button and turns off its component. Passing false restores both.
    /// </summary>
    private void UnabledButton(Core.UIButton btn, bool b) {
        btn.SetGray(b);
        btn.enabled = !b;
    }

    /// <summary>
    /// Chooses button labels and enabled states from m_tecInfo, the unlock conditions and the queue
    /// state.
    /// </summary>
    private void UpdateButton() {
        m_cointText.text = m_technology.GetCoinCost().ToString("N0");

        // Resets every queue slot first, so a slot filled on an earlier call does not keep showing
        // an old queue.
        foreach (var item in m_levelupItems) {
            item.Queue = null;
        }

        // Upgrading mode enables both buttons. The normal button uses the same condition as
        // NormalButtonClick, so its label matches what a click will do.
        if (m_tecInfo != null) {
            m_progress.transform.parent.gameObject.SetActive(true);
            m_timeCostText.gameObject.SetActive(false);
            m_coinBtn.Text = Language.Trans("##1525");
            
            UnabledButton(m_coinBtn, false);
            UnabledButton(m_normalBtn, false);

            if (Player.Instance.LegionMgr.Self != null && (m_tecInfo.IsAlreadyRequestTimeHeop == false)) {
                m_normalBtn.Text = Language.Trans("##1184");
            } else {
                m_normalBtn.Text = Language.Trans("##1134");
            }
            
            UpdateRemainingTime();
        } else {
            m_progress.transform.parent.gameObject.SetActive(false);
            m_timeCostText.gameObject.SetActive(true);
            m_coinBtn.Text = Language.Trans("##1526");

            m_timeCostText.text = Number2StringUtils.Number2TimeString(m_technology.GetLevelUpTime());
            bool isOpen = m_technology.GetCondittion().IsOpen();
            // GetFreeQueue returns -1 when no queue is free. Example: conditions open but no free
            // queue leaves the coin button enabled and the normal button disabled. Closed
            // conditions disable both.
            if (isOpen == false || Player.Instance.TecMgr.UpgradingMgr.GetFreeQueue() == -1) {
                UnabledButton(m_coinBtn, !isOpen);
                UnabledButton(m_normalBtn, true);
            } else {
                UnabledButton(m_coinBtn, false);
                UnabledButton(m_normalBtn, false);
            }

            // Slot i shows queue i, and extra slots stay empty. Example: 3 slots and 2 queues fill
            // slots 0 and 1 and set slot 2 to null.
            if (Player.Instance.TecMgr.UpgradingMgr.IsFull()) {
                var queue = Player.Instance.TecMgr.UpgradingMgr.GetQueue();
                for (int i = 0; i < m_levelupItems.Length; i++) {
                    if (i < queue.Count) {
                        m_levelupItems[i].Queue = queue[i];
                    } else {
                        m_levelupItems[i].Queue = null;
                    }
                }
            }
            m_normalBtn.Text = Language.Trans("##10721");
        }
    }

    /// <summary>
    /// Does nothing unless PrompTools.CheckCoin accepts the cost. While upgrading, the coins speed
    /// up the running upgrade. Otherwise they complete the upgrade at once.
    /// </summary>
    public void CoinButtonClick() {
        int cost = m_technology.GetCoinCost();
        if (PrompTools.CheckCoin(cost)) {
            if (m_tecInfo != null) {
                new RqtAccelerateTechnologyByCoin(m_tecInfo).Exec();
            } else {
                new RqtUpgradeTechnologyImmediate(m_technology).Exec();
            }
        }
    }

    /// <summary>
    /// While upgrading, asks for time help if the player has a LegionMgr.Self and has not asked
    /// yet, and otherwise opens the speed-up item window. When idle, it starts a normal upgrade on
    /// the free queue.
    /// </summary>
    public void NormalButtonClick() {
        if (m_tecInfo != null) {
            if (Player.Instance.LegionMgr.Self != null && (m_tecInfo.IsAlreadyRequestTimeHeop == false)) {
                new RqtRequestTimeHelp_Tech(m_tecInfo.Id).Exec();
            } else {
                UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, m_tecInfo);
            }
        } else {
            // Returns without sending anything when CheckQueuedEnabled rejects this technology.
            if (Player.Instance.TecMgr.UpgradingMgr.CheckQueuedEnabled(m_technology) == false) { return;}

            TechnologyCondition condition = m_technology.GetCondittion();
            // If the conditions are not satisfied, a tip is shown and no request is sent.
            if (condition.IsSatisfy()) {
                new RqtUpgradeTechnology(m_technology, false, Player.Instance.TecMgr.UpgradingMgr.GetFreeQueue()).Exec();
            } else {
                TipsCoontrol.Show(Language.Trans("##1135"));
            }
        }
    }

    /// <summary>
    /// Asks the player to confirm first. Only an OK result sends the cancel request, using
    /// m_tecInfo as it is when the callback runs.
    /// </summary>
    public void CancelButtonClick() {
        var prompInfo = new PromtInfo();
        prompInfo.text = Language.Trans("##1246");
        prompInfo.callback = (PromptResult reslut) =>
        {
            if (reslut == PromptResult.OK) {
                new RqtCancelTechnology(m_tecInfo).Exec();
            }
        };
        PromptPop.Show(prompInfo);
    }

    /// <summary>
    /// The progress fraction is elapsed time over total time. Example: TotalTime 600 with 150
    /// seconds left gives 1 - 150/600 = 0.75. The coin text is rewritten on each tick as well.
    /// </summary>
    private void UpdateRemainingTime() {
        if (m_tecInfo != null) {
            int time = m_tecInfo.GetRemainingtime();
            m_progress.Percent = 1 - (float)time / m_tecInfo.TotalTime;
            m_progressTxt.text = Number2StringUtils.Number2TimeString(time);
            m_cointText.text = m_technology.GetCoinCost().ToString("N0");
        }
    }

    public void TecIconClickHandler() {
        TipsDescCoontrol.Show(m_technology.Desc, m_technology.Name, UIManager.Instance.UICamera.WorldToScreenPoint(m_tecIcon.transform.position), 0);
    }

    /// <summary>
    /// Empty args leave m_technology unchanged. A first argument that is not a Technology becomes
    /// null through the as cast.
    /// </summary>
    public override void SetInitParams(params object[] args) {
        base.SetInitParams(args);
        if (args.Length == 0) { return; }

        m_technology = args[0] as Technology;
    }

    public override void HandlerCmd(string cmd, params object[] args) {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime") {
            UpdateRemainingTime();
        } else if(cmd == "Tecnology_Complete" || cmd == "Tecnology_Began" || cmd == "Building_BuildComplete" || cmd == "PlayerLogin" || cmd == "Player_SourceChanged") {
            // Swaps in the manager's current Technology for the same Sid, then redraws the whole
            // window.
            m_technology = Player.Instance.TecMgr.GetTechnology(m_technology.Sid);
            UpdateDisplay();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response) {
        base.HandlerNetWorkCmd(requester, response);
        // Only the time-help response redraws the buttons, so the normal button's label and action
        // are checked again.
        if (requester is RqtRequestTimeHelp_Tech) {
            UpdateButton();
        }
    }
}
