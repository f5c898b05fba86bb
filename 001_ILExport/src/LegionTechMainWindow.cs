/*
 * Shows the player's legion tech donation panel: the tech point total, the last donation made,
 * cooldown timers, a slider that picks how many donation props to give, and a once-per-day gold
 * donation. Start registers for server time, legion level, tech point and leave-legion commands,
 * draws the panel from local player data, then requests fresh tech info. The reply and each later
 * event call UpdateState or UpdateState_CD again. UpdateState_CD passes the prop donation
 * allowance to UpdateState_Slider, which bounds the slider and then runs the same handler as a
 * user drag, so the donate button is enabled only for a non-zero count.
 */
using UnityEngine;
using System;
using Core;
using UnityEngine.UI;

public class LegionTechMainWindow : UIWindow
{
    [SerializeField]
    protected Image _uiTechIcon;
    [SerializeField]
    protected Text _uiDonatedCountText;
    [SerializeField]
    protected Text _uiDonatedRank;

    [SerializeField]
    protected UISlider _uiDonationCountSlider;
    [SerializeField]
    protected UIImage _uiRedDonationButton;
    [SerializeField]
    protected Text _uiPropDonationCDToNextReply;
    [SerializeField]
    protected Text _uiPropDonationCDToAllReplies;
    [SerializeField]
    protected UIImage _uiAddDonationButton;
    [SerializeField]
    protected Text _uiDonationPropCountText;
    [SerializeField]
    protected UIButton _uiDonationPropButton;
    [SerializeField]
    protected UIButton _uiDonationGoldButton;
    [SerializeField]
    protected Text _uiGoldDonationCDToReply;
    [SerializeField]
    protected RichText _uiDonationGoldButtionText;
    [SerializeField]
    protected RichText _uiLastDonationInfoText;

    //是否设置过捐赠数量，用于控制捐赠数量滑块在界面初始化的时候，显示为红绿宝石实际的数量（而不是外部设置的数量）
    protected bool isSetedDonationCountSlider = false;

    protected override void Awake()
    {
        base.Awake();

        //注册按钮等的事件响应函数
        backButton.onClick.AddListener(Close);
        // The same handler is also called directly from UpdateState_Slider, so the count label and
        // donate button stay in step whether the value changes by drag, by the minus and plus
        // buttons, or by a refresh.
        _uiDonationCountSlider.onValueChanged.AddListener(OnDonationCountSliderChanged);
    }

    protected override void Start()
    {
        //注册命令处理对象
        this.RegistCmd("ServerTime");
        // Each registered name is dispatched through HandlerCmd below: ServerTime refreshes only
        // the timers and slider, while the level and tech point events redraw the whole panel.
        this.RegistCmd("Legion_Level_Changed");
        this.RegistCmd("LegionTech_TechPoint_Changed");
        this.RegistCmd("Legion_OutLegion");
        // The gold button caption is filled once, here, with the configured cost; later updates do
        // not touch it.
        _uiDonationGoldButtionText.text = Language.Trans("##LegionTech_GoldDonationButtionCaption", LegionCfg.LegionGoldDonationCost);
        TextLineUtils.CreateLine(_uiDonatedRank);

        //根据服务器发来的数据更新界面
        UpdateState();

        //发送协议，获取科技信息
        new RqtGetLegionTechInfo().Exec();
    }

    /// <summary>
    /// 根据服务器发来的数据更新界面
    /// </summary>
    protected void UpdateState()
    {
        //------------------------------左侧界面状态刷新---------------------------------//
        LegionSelfMemberInfo selfInfo = Player.Instance.LegionMgr.Self.SelfMemberInfo;
        LegionTechManager techMgr = Player.Instance.LegionMgr.Self.TechMgr;

        _uiDonatedCountText.text = Language.Trans("##LegionTech_DonatedPropCount", techMgr.TechPoint);

        UpdateState_CD();

        // A null LastDonationMessage hides the info line. A message of either donation type is
        // cast to its concrete class to read the fields its translation needs; any other type
        // shows the line but leaves its text as it was.
        if (selfInfo.LastDonationMessage != null)
        {
            _uiLastDonationInfoText.gameObject.SetActive(true);
            if (selfInfo.LastDonationMessage.Type == LegionMessage.MessageType.TechGoldDonationHistoryMessage)
            {
                var goldDonationMessage = selfInfo.LastDonationMessage as LegionTechDonationMessage_Gold;
                // The gold text takes four values, one more than the prop text, because a gold
                // donation also reports the gold the legion gained.
                _uiLastDonationInfoText.text = Language.Trans("##LegionTech_LastDonationMessage_Gold", 
                    goldDonationMessage.DonatedGold, 
                    goldDonationMessage.GetedDonationPoint,
                    goldDonationMessage.LegionGetedTechPoint,
                    goldDonationMessage.LegionGetedGold);
            }
            else if (selfInfo.LastDonationMessage.Type == LegionMessage.MessageType.TechPropDonationHistoryMessage)
            {
                var propDonationMessage = selfInfo.LastDonationMessage as LegionTechDonationMessage_Prop;
                _uiLastDonationInfoText.text = Language.Trans("##LegionTech_LastDonationMessage_Prop",
                    propDonationMessage.DonatedPropCount,
                    propDonationMessage.GetedDonationPoint,
                    propDonationMessage.LegionGetedTechPoint);
            }
        }
        else
        {
            _uiLastDonationInfoText.gameObject.SetActive(false);
        }
        //------------------------------左侧界面状态刷新---------------------------------//
    }

    /// <summary>
    /// 更新界面上的CD时间
    /// </summary>
    protected void UpdateState_CD()
    {
        LegionSelfMemberInfo selfInfo = Player.Instance.LegionMgr.Self.SelfMemberInfo;
        // Reply times are compared with this value directly, so both use the same clock. The
        // differences go to Number2Time, which elsewhere in this method is given seconds.
        int serverTime = ServerDateSync.Instance.ServerUTC;

        int donationPropCount;
        int nextReplyTime;
        int allRepliesTime;

        #region 红宝绿宝显示CD
        // Returns the prop donation count now available, and fills the time of the next single
        // reply and the time of the full refill.
        donationPropCount = selfInfo.GetPropDonationInfo(out nextReplyTime, out allRepliesTime);

        // Below the cap, both countdowns are shown and the slider is limited to the available
        // count. At or above the cap, the timers are hidden and the cap itself is used, so a count
        // over the cap never widens the slider. For example, with a cap of 10 and 4 available, the
        // limit is at most 4.
        if (donationPropCount < LegionCfg.LegionDonationPropMaxCount)
        {
            _uiPropDonationCDToNextReply.gameObject.SetActive(true);
            _uiPropDonationCDToNextReply.text = Language.Trans("##LegionTech_CDToNextReply", Number2StringUtils.Number2Time(nextReplyTime - serverTime));
            _uiPropDonationCDToAllReplies.gameObject.SetActive(true);
            _uiPropDonationCDToAllReplies.text = Language.Trans("##LegionTech_CDToAllReplies", Number2StringUtils.Number2Time(allRepliesTime - serverTime));

            UpdateState_Slider(donationPropCount);
        }
        else //已经回复满了
        {
            _uiPropDonationCDToNextReply.gameObject.SetActive(false);
            _uiPropDonationCDToAllReplies.gameObject.SetActive(false);

            UpdateState_Slider(LegionCfg.LegionDonationPropMaxCount);
        }
        #endregion 红宝绿宝显示CD

        //如果今天已捐献过金币，就不能再捐赠金币了，否则可以捐赠金币
        if (selfInfo.DonationGoldCountOfToday > 0)
        {
            var now = ServerDateSync.Instance.ServerDateTime;
            // Seconds until the next midnight of the server date: at 21:30:00 this is 9000
            // seconds, shown as the gold cooldown.
            int deltaTime = (int)(new DateTime(now.Year, now.Month, now.Day).AddDays(1) - now).TotalSeconds;

            _uiGoldDonationCDToReply.gameObject.SetActive(true);
            _uiDonationGoldButton.SetGray(true, true);
            // The gray look and the enabled flag are set together so the button looks disabled and
            // also acts disabled. Because this runs on each ServerTime event, the button is
            // re-enabled once DonationGoldCountOfToday reads zero again.
            _uiDonationGoldButton.enabled = false;
            _uiGoldDonationCDToReply.text = Language.Trans("##LegionTech_CDToAllReplies", Number2StringUtils.Number2Time(deltaTime));
        }
        else
        {
            _uiGoldDonationCDToReply.gameObject.SetActive(false);
            _uiDonationGoldButton.SetGray(false, true);
            _uiDonationGoldButton.enabled = true;
        }
    }

    /// <summary>
    /// 更新数量滑块
    /// </summary>
    protected void UpdateState_Slider(int havePropCount)
    {
        Prop haveProp = Player.Instance.PropMgr.GetProp(LegionCfg.LegionDonationPropSid);
        int selfPropCount = haveProp.Count;

        // The slider limit is the smaller of the donation allowance and the props actually owned:
        // an allowance of 5 with 3 owned gives a range of 0 to 3.
        int maxCount = Math.Min(havePropCount, selfPropCount);

        _uiDonationCountSlider.minValue = 0;
        _uiDonationCountSlider.maxValue = maxCount;

        // A zero limit disables both step buttons; a non-zero limit enables both, whatever the
        // slider's current value.
        if (maxCount == 0)
        {
            _uiRedDonationButton.SetGray(true, true);
            _uiRedDonationButton.enabled = false;
            _uiAddDonationButton.SetGray(true, true);
            _uiAddDonationButton.enabled = false;
        }
        else
        {
            _uiRedDonationButton.SetGray(false, true);
            _uiRedDonationButton.enabled = true;
            _uiAddDonationButton.SetGray(false, true);
            _uiAddDonationButton.enabled = true;
        }

        //第一次初始化时，将滑块值设为回复满的值
        if (isSetedDonationCountSlider == false)
        {
            // Only the first pass after the window opens starts the slider at the full limit;
            // later passes keep the user's chosen value.
            _uiDonationCountSlider.value = maxCount;
            isSetedDonationCountSlider = true;
        }

        // Called directly so the label and donate button are refreshed on every pass, not only
        // when the slider reports a change.
        OnDonationCountSliderChanged(_uiDonationCountSlider.value);
    }

    protected void OnDonationCountSliderChanged(float value)
    {
        Prop haveProp = Player.Instance.PropMgr.GetProp(LegionCfg.LegionDonationPropSid);
        int haveDonationPropCount = haveProp.Count;
        // The float slider value is truncated to a whole count, and zero grays out and disables
        // the donate button.
        int needDonationPropCount = (int)value;

        _uiDonationPropCountText.text = Language.Trans("##LegionTech_DonationPropText", (int)value, haveDonationPropCount);
        if (needDonationPropCount == 0)
        {
            _uiDonationPropButton.SetGray(true, true);
            _uiDonationPropButton.enabled = false;
        }
        else
        {
            _uiDonationPropButton.SetGray(false, true);
            _uiDonationPropButton.enabled = true;
        }
    }

    public void OnClickDonationRankingEntrance()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTecDonateRankWindow);
    }

    /// <summary>
    /// 点击科技图标，打开科技树界面
    /// </summary>
    public void OnClickTechIcon()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTechTreeWindow);
    }

    public void OnClickRedDonationButton()
    {
        // Each click steps the slider by one; these buttons are disabled whenever the slider limit
        // is zero.
        _uiDonationCountSlider.value--;
    }

    public void OnClickAddDonationButton()
    {
        _uiDonationCountSlider.value++;
    }

    public void OnClickDonationPropButton()
    {
        // The first argument, false, marks a prop donation, and the slider count is sent as a
        // ushort. The gold handler sends true and the configured cost through the same request
        // type.
        new RqtLegionTechDonateProp(false, (ushort)_uiDonationCountSlider.value).Exec();
    }

    public void OnClickDonationGoldButton()
    {
        // CheckCoin gates the request on the configured cost; if it returns false, nothing is
        // sent.
        if (PrompTools.CheckCoin(LegionCfg.LegionGoldDonationCost))
        {
            new RqtLegionTechDonateProp(true, (ushort)LegionCfg.LegionGoldDonationCost).Exec();
        }
    }

    #region 命令处理 & 网络请求响应处理

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd == "ServerTime")
        {
            UpdateState_CD();
        }
        else if (cmd == "Legion_Level_Changed")
        {
            UpdateState();
        }
        else if (cmd == "LegionTech_TechPoint_Changed")
        {
            UpdateState();
        }
        else if (cmd == "Legion_OutLegion")
        {
            // Leaving the legion closes every window, this one included, and opens the legion list
            // page in its place.
            UIManager.Instance.CloseAllWindows();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
    }


    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        // For both the tech info request and a donation, a null response counts as success and the
        // panel is redrawn from the updated player data; a non-null response changes nothing here.
        if (requester is RqtGetLegionTechInfo)
        {
            if (response == null)
            {
                //更新状态
                UpdateState();
            }
            else
            { 
                
            }
        }
        else if (requester is RqtLegionTechDonateProp)
        {
            if (response == null)
            {
                //更新状态
                UpdateState();
            }
            else
            { 
                
            }
        }
    }

    #endregion 命令处理 & 网络请求响应处理

}
