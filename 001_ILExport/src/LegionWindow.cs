/*
 * Shows the player's own legion in a window and keeps it current from the cached legion object on
 * Player.Instance.LegionMgr.Self. Start hides the content, sends the legion and recent-war
 * requests, and subscribes to legion commands. When the RqtGetLegion response arrives,
 * HandlerNetWorkCmd fills the labels and the military-level bar through UpdateState and reveals
 * the content. Later commands either send the legion request again, so UpdateState runs again, or
 * only refresh one of the four red-point notice icons. The click handlers open related windows or
 * prompts, and two of them first check bits of the player's post Jurisdiction mask.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LegionWindow : UIWindow
{
    [SerializeField]
    protected CanvasGroup _group;
    [SerializeField]
    protected LegionFlagView _uiFlag;
    [SerializeField]
    protected Text _uiLegionName;
    [SerializeField]
    protected Text _uiCommanderName;
    [SerializeField]
    protected Text _uiDevelopment;
    [SerializeField]
    protected Text _uiMemberCount;
    [SerializeField]
    protected Text _uiLanguage;
    [SerializeField]
    protected Text _uiLegionLevel;
    [SerializeField]
    ProgressBar _militaryBar = null;
    [SerializeField]
    UnityEngine.UI.Text _militaryBarCount = null;
    [SerializeField]
    private GameObject zhanKuang = null;
    [SerializeField]
    private UIText zhanKuangTxt = null;
    [SerializeField]
    private GameObject jiaJiang = null;
    [SerializeField]
    private GameObject zhaoMuBtn = null;
    [SerializeField]
    private GameObject guanLiBtn = null;



    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();

        if (_group != null)
        {
            // Content starts invisible and is revealed by HandlerNetWorkCmd once the legion data
            // has arrived; if _group is not assigned, the window shows at once with unfilled
            // labels.
            _group.alpha = 0.0f;            
        }

        // The response to this request is what drives UpdateState in HandlerNetWorkCmd.
        new RqtGetLegion(Player.Instance.LegionMgr.Self.Id).Exec();
        new RqtGetLastLegionRecentWar().Exec();

        // Each registered command name is later delivered to HandlerCmd.
        this.RegistCmd("Legion_AssignMarshal");
        this.RegistCmd("Legion_Add_Member");
        this.RegistCmd("Legion_OutLegion");
        this.RegistCmd("Legion_RemoveMember");
        this.RegistCmd("Legion_LanguageChanged");
        this.RegistCmd("Legion_RecentWarNeedUpdate");
        this.RegistCmd("Legion_MilitaryRewardApply");
        this.RegistCmd("Legion_MilitaryRemoveReward");
        this.RegistCmd("Legion_ApplyJoin");// 成功申请军团。
        this.RegistCmd("Legion_RemoveApply");// 军团中有人资质不合格，移除申请。
        this.RegistCmd("Legion_ModifyIntroductionNotice");// 修改军团公告时触发。

        // The icons are set from whatever is already cached on Self, before either request has
        // answered.
        SetRecentWar_NoticeIcon();
        SetMilitaryAward_NoticeIcon();
        SetZhaoMu_NoticeIcon();
        SetGuanaaLi_NoticeIcon();
    }

    /// <summary>
    /// Fills every label from the cached legion and is only called from HandlerNetWorkCmd, after
    /// RqtGetLegion returns.
    /// </summary>
    protected void UpdateState()
    {
        var self = Player.Instance.LegionMgr.Self;
        _uiFlag.Data = self.Flag;
        _uiLegionName.text = Language.Trans("##14309", self.ShortName, self.Name);
        _uiCommanderName.text = self.CommanderName;
        // N0 gives group separators and no decimals, so 1234567 becomes "1,234,567" in an English
        // culture.
        _uiDevelopment.text = string.Format("{0:N0}", self.Development);
        _uiMemberCount.text = Language.Trans("##Legion_MemberCount", self.MemberCount, self.MemberMaxCount);
        // A LangId of 0 is looked up as language config 1; the same mapping is repeated in
        // HandlerCmd.
        _uiLanguage.text = BaseConfig<LanguageInfo, LanguageInfoFactory>.GetConfig(self.LangId == 0 ? (ushort)1 : self.LangId).Name;
        _uiLegionLevel.text = Language.Trans("##LegionList_Level", self.Level);

        // The bar is measured against the entry for the next level, Level + 1, so a legion at
        // level 3 reads Datas[4].
        var exp = CommonConfig.GetConfig(CommonCfgType.LEGION_LEVEL_EXP).Datas[self.Level + 1];
        // Both sides are cast to float to avoid integer division; for example, MilitaryExp 500
        // against an exp of 2000 gives 0.25.
        _militaryBar.Percent = (float)self.MilitaryExp / (float)exp;
        _militaryBarCount.text = Language.Trans("##14190", string.Format("{0:N0}", self.MilitaryExp), string.Format("{0:N0}", exp));
    }

    public void OnClickFlag()
    {
        LegionInfoPrompt.Show(Player.Instance.LegionMgr.Self);
    }

    public void OnClickRecentWarSituation()
    {
        Player.Instance.LegionMgr.Self.CheckedLegionRecentWar();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionRecentWarWindow);
    }

    public void OnClickLegionLevel()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionMilitaryAwardWindow);
    }
    // 会议厅
    public void OnClickHuiYiTingButton()
    {
        var self = Player.Instance.LegionMgr.Self;
        MapManager.Instance.EnterMap(self.HallX, self.HallY);
        this.Close();
    }
    // 财务
    public void OnClickCaiWuButton()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionPropertyDetailsWindow);
    }
    // 时间线帮助
    public void OnClickTimeHelpButton()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTimeHelpWindow);
    }
    // 商店
    public void OnClickStoreButton()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionStoreWindow);
    }
    // 统计
    public void OnClickTongJiButton()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionStatisticsWindow, Player.Instance.LegionMgr.Self.Id);
        Debug.LogFormat("legion id is: {0}", Player.Instance.LegionMgr.Self.Id);
    }
    // 战力
    public void OnClickZhanLiButton()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionMemberFightRankWindow);
    }
    // 群发邮件
    public void OnClickQunFaYouJian()
    {
        var self = Player.Instance.LegionMgr.Self;
        // The group mail prompt opens only when bit 26 of the post's Jurisdiction mask is set;
        // otherwise a translated tip is shown instead.
        if ((self.SelfMemberInfo.Post.Jurisdiction & (1L << 26)) > 0L)
        {
            LegionMailPrompt.Show();
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##Legion_GroupMail_none"), 24);
        }
    }
    // 成员管理
    public void OnClickChengYuanGuanLi()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionMemberWindow, Player.Instance.LegionMgr.Self);
    }
    // 成员招募
    public void OnClickChengYuanZhaoMu()
    {
        var self = Player.Instance.LegionMgr.Self;
        // This is the same bit-1 check that SetZhaoMu_NoticeIcon uses to decide whether the
        // recruitment icon is managed.
        if ((self.SelfMemberInfo.Post.Jurisdiction & (1L << 1)) > 0L)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionRecruitManagementWindow);
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##Legion_MemberRecruit_none"), 24);            
        }

    }
    // 军团管理
    public void OnClickJunTuanGuanLi()
    {
        LegionManagementPrompt.Show();
    }

    /// <summary>
    /// Commands for a marshal change, an added member or a removed member all fetch the whole
    /// legion again, so UpdateState rebuilds the labels. A language change rewrites only the
    /// language label. The remaining commands refresh a single notice icon, except ApplyJoin, which
    /// first fetches the apply list.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Legion_OutLegion")
        {
            // Leaving the legion closes every open window, this one included, and opens the legion
            // list on its LegionList page.
            UIManager.Instance.CloseAllWindows();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
        else if (cmd == "Legion_AssignMarshal")
        {
            new RqtGetLegion(Player.Instance.LegionMgr.Self.Id).Exec();
        }
        else if (cmd == "Legion_Add_Member")//万一没有御使的位置无法获取信息，则重新获取整个军团信息，
        {
            new RqtGetLegion(Player.Instance.LegionMgr.Self.Id).Exec();
        }
        else if (cmd == "Legion_RemoveMember")
        {
            new RqtGetLegion(Player.Instance.LegionMgr.Self.Id).Exec();
        }
        else if (cmd == "Legion_LanguageChanged")
        {
            var self = Player.Instance.LegionMgr.Self;
            _uiLanguage.text = BaseConfig<LanguageInfo, LanguageInfoFactory>.GetConfig(self.LangId == 0 ? (ushort)1 : self.LangId).Name;
        }
        else if (cmd == "Legion_RecentWarNeedUpdate") // 成功召唤出战。
        {
            SetRecentWar_NoticeIcon();
        }
        else if (cmd == "Legion_MilitaryRewardApply") // 成功申请请求援助。
        {
            SetMilitaryAward_NoticeIcon();
        }
        else if (cmd == "Legion_MilitaryRemoveReward") // 有成员撤回加成。
        {
            SetMilitaryAward_NoticeIcon();
        }
        else if (cmd == "Legion_ApplyJoin") // 成功申请军团。
        {
            new RqtGetLegionApplyList().Exec();
        } 
        else if (cmd == "Legion_RemoveApply") // 军团中有人资质不合格，移除申请。
        {
            SetZhaoMu_NoticeIcon();
        }
        else if (cmd == "Legion_ModifyIntroductionNotice") // 修改军团公告时触发。
        {
            SetGuanaaLi_NoticeIcon();
        }
    }

    /// <summary>
    /// The legion response fills the labels and makes the content visible. The apply-list response
    /// is the second step of the ApplyJoin command and updates the recruitment icon from the new
    /// list.
    /// </summary>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtGetLegion)
        {
            UpdateState();
            if (_group != null)
            {
                _group.alpha = 1.0f;
            }
        }
        else if (requester is RqtGetLegionApplyList)
        {
            // 在兴军时申请入军团，会全军通告，
            // 这时，军团管理员*和*设置谁能看申请条件的成员。会触发列表刷新。===>这是这个command的意义所在。
            SetZhaoMu_NoticeIcon();
        }
    }



    private void SetRecentWar_NoticeIcon()
    {
        var self = Player.Instance.LegionMgr.Self;

        // 之前是根据command处理，导致每次打开界面只要请求过，就会出现“new”标志。
        // 时间线 消息时间戳
        // 战况 消息时间戳
        // 点击战况，领取状态。
        bool pointEnable = self.CheckLegionWarMsgReaded();
        // The icon turns on when an update is pending or when CheckLegionWarMsgReaded returns
        // false.
        bool enable = self.LegionWarMsgNeedUpdate || !pointEnable;
        RedPointEx.Get(zhanKuang, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, -5)).EnablePoint = enable;

        UpdateDisplay_zhanKuangTxt(self);
    }

    /// <summary>
    /// Treats index 0 of LegionWarMsg as the newest message. An empty list shows the fallback text
    /// "##14178"; otherwise the entry is cast to LegionWarMessage and its DescMsg is shown.
    /// </summary>
    private void UpdateDisplay_zhanKuangTxt(LegionSelf legionSelf)
    {
        LegionMessage latestMsg = null;
        int count = legionSelf.LegionWarMsg.Count;
        if (count > 0)
        {
            latestMsg = legionSelf.LegionWarMsg[0];
        }

        if (latestMsg == null)
        {
            zhanKuangTxt.text = Language.Trans("##14178");
        }
        else
        {
            var msg = latestMsg as LegionWarMessage;
            zhanKuangTxt.text = msg.DescMsg();
        }
    }

    private void SetMilitaryAward_NoticeIcon()
    {
        bool enable = Player.Instance.LegionMgr.Self.LegionMilitaryAwardNeedReceive;
        RedPointEx.Get(jiaJiang, new Vector3(1, 0.5f, -10), new Vector3(1, 0.5f, -10)).EnablePoint = enable;
    }

    /// <summary>
    /// The icon is updated only for members whose post has bit 1 of Jurisdiction set. For anyone
    /// else it is left in whatever state it already had, and it turns on only while ApplyList is
    /// not empty.
    /// </summary>
    private void SetZhaoMu_NoticeIcon()
    {
        var self = Player.Instance.LegionMgr.Self;

        if ((self.SelfMemberInfo.Post.Jurisdiction & (1L << 1)) > 0L)
        {
            bool enable = self.ApplyList.Count > 0;
            RedPointEx.Get(zhaoMuBtn, new Vector3(1, 0.5f, -10), new Vector3(1, 0.5f, -10)).EnablePoint = enable;
        }
    }

    /// <summary>
    /// The icon is on while the count is 1 or more and off at 0.
    /// </summary>
    private void SetGuanaaLi_NoticeIcon()
    {
        // 未保存的修改次数。
        int count = Player.Instance.LegionMgr.Self.LegionIntroductionmoidfyCount;
        bool enable = count > 0;
        RedPointEx.Get(guanLiBtn, new Vector3(1, 0.5f, -10), new Vector3(1, 0.5f, -10)).EnablePoint = enable;
    }

}
