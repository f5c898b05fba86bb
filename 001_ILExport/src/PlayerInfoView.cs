/*
 * Player summary panel showing head photo, flag, name, prosperity, action points, win rate, legion
 * and VIP status. UpdateState fills these from Player.Instance, and broadcast commands registered
 * in Awake trigger refreshes. HandlerCmd sends each command to either a full or a partial refresh.
 * The head photo commands finish the album flow started in PhotoSourceSelectPrompt by hiding its
 * mask and sending a new head photo string. The buttons open related windows and prompts, and an
 * area-code change response redraws the panel.
 */
using UnityEngine;

using UnityEngine.UI;
using Core;

public class PlayerInfoView: NetWorkCmdComponent
{
    [SerializeField]
    protected PlayerHeadPhoto uiHead;
    [SerializeField]
    protected Core.UIImage vipIcon=null;
    [SerializeField]
    protected BMPFont_S _uiVip;
    [SerializeField]
    protected Image _uiArea;
    [SerializeField]
    protected Text _uiName;
    [SerializeField]
    protected BMPFont_S _uiDevelopment;
    [SerializeField]
    protected Text _uiDestructionCount;
    [SerializeField]
    protected Text _legionName;
    [SerializeField]
    protected Button _addPhysical;
    [SerializeField]
    protected Button _rankBtn;
    [SerializeField]
    protected Button _moreBtn;
    [SerializeField]
    protected Text _vipSurplusTime;
    [SerializeField]
    protected Text _physicalText;
    [SerializeField]
    protected ProgressBar _physicalBar;
    /// <summary>
    /// Cached Player.Instance, assigned at the top of UpdateState. HandlerVipDisplay, the legion
    /// text and the ServerTime branch read it, so it stays null until Start has run UpdateState.
    /// </summary>
    Player player;
    protected override void Awake() {
        base.Awake();
        this.RegistCmd("HeadPhoto_MyCustomSucc",false);
        this.RegistCmd("HeadPhoto_MyCustomFail",false);
        this.RegistCmd("HeadPhoto_RequestTokenFail",false);
        this.RegistCmd("HeadPhoto_CustomCancel",false);
        this.RegistCmd("Player_NameChanged",false);
        this.RegistCmd("Add_ActionPoint",false);
        this.RegistCmd("VIP_LEVELUP",false);
        this.RegistCmd("VIP_ACTIVING",false);
        this.RegistCmd("VIP_DISABLE", false);
        this.RegistCmd("PlayerStatistica",false);
        _moreBtn.onClick.AddListener(OnClickMore);
        _rankBtn.onClick.AddListener(OnClickRank);
        _addPhysical.onClick.AddListener(OnClickAddPhysical);
    }

    protected void Start()
    {
        UpdateState();
        UpdateVipIcon();
    }

    protected void UpdateState() {
        player = Player.Instance;
        HandlerVipDisplay();
        HandLegionDisplay();
        uiHead.SetData(player.HeadPhoto,player.UserID);
        var MAX_ACTIONPOINTS = CommonConfig.GetConfig(CommonCfgType.MAX_ACTION_POINTS);
        // The first entry of the MAX_ACTION_POINTS common config is used as the cap for both the
        // action-point text and the bar.
        int maxActionPoint = (int)MAX_ACTIONPOINTS.Datas[0];

        // Area code 0 falls back to country 1. When no config is found, the flag keeps its
        // previous sprite.
        Country cfg = Core.BaseConfig<Country, CountryFactory>.GetConfig(player.AreaCode == 0 ? (ushort)1 : player.AreaCode);
        if (cfg != null)
        {
            _uiArea.sprite = ResourceManager.Instance.GetAsset<Sprite>(cfg.Icon);
        }
        _uiName.text = player.Name;
        // "N0" groups thousands and drops decimals using the current culture, so 1234567 shows as
        // "1,234,567".
        _uiDevelopment.Text = player.Prosperity.ToString("N0");
        // Points of 999 or more display as 999 with a full bar. Below that, the bar is points
        // divided by the cap, so 30 of 120 gives 0.25.
        if (player.ActionPoints < 999)
        {
            _physicalText.text = Core.Language.Trans("##10055", Player.Instance.ActionPoints, maxActionPoint);
            _physicalBar.Percent = (float)Player.Instance.ActionPoints / (float)maxActionPoint;
        }
        else {
            _physicalText.text = Core.Language.Trans("##10055", 999, maxActionPoint);
            _physicalBar.Percent = 1;
        }
        int probability = player.StatisticaMgr.GetWinningProbability();
        _uiDestructionCount.text = Core.Language.Trans("##10107", probability);
       
    }
    /// <summary>
    /// 军团展示
    /// </summary>
    public void HandLegionDisplay()
    {
        if (Player.Instance.LegionMgr.Self != null)
        {
            _legionName.text = Core.Language.Trans("##10592", player.LegionMgr.Self.ShortName, player.LegionMgr.Self.Name);
        }
        else {
            _legionName.text = Core.Language.Trans("##10109");
        }
    }
    /// <summary>
    /// VIP展示
    /// </summary>
    public void HandlerVipDisplay()
    {
        _uiVip.Text = player.VIPLevel.ToString();
        //vip 展示VIP剩余时长
        var vipMgr = player.VIPMgr;
        // While VIP is active, the remaining time is shown and ServerTime ticks are subscribed so
        // HandlerCmd can count it down. When VIP is inactive, a greyed label is shown instead.
        if (vipMgr.IsActiving())
        {
            _vipSurplusTime.text =Number2StringUtils.Number2Time_Ex(player.VIPMgr.GetRemainTime());
            // Per-tick ServerTime updates are subscribed once VIP is active; ticks after it ends
            // are ignored.
            this.RegistCmd("ServerTime", false);
        }
        else
        {
            _vipSurplusTime.text = Core.Language.Trans("##10100");
            _vipSurplusTime.color = ColorCC.GRAY;
        }
    }


    public void OnClickMore() {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow);
    }

    private void OnClickCue()
    {
    }
    public void OnClickPhoto() {
        PhotoSourceSelectPrompt.Show();
    }
    public void OnClickCountry() {
        ModifyCountryPrompt.Show();
    }
    public void OnClickCopyName() {
        // On the Windows editor and player, the displayed label is copied through a TextEditor.
        // Other platforms copy Player.Instance.Name through PasteboardUtils. The tip is shown in
        // both cases.
        if (Application.platform == RuntimePlatform.WindowsEditor|| Application.platform == RuntimePlatform.WindowsPlayer)
        {
            TextEditor editor = new TextEditor() { text = _uiName.text };
            editor.OnFocus();
            editor.Copy();
        }
        else
            PasteboardUtils.Copy(Player.Instance.Name);
        TipsCoontrol.Show(Core.Language.Trans("##PlayerInfo_CopiedNameTip"), 24);
    }
    public void OnClickRank() {
        UIManager.Instance.ShowWindow(WINDOW_DEF.RankWindow);
    }
    /// <summary>
    /// 查看更多军团
    /// </summary>
    public void OnClickMoreLegion()
    {
        TipsCoontrol.Show("点击更多,此功能尚未实现！");
    }
    public void OnClickRenameButton() {
        ModifyNamePrompt.Show();
    }
    public void OnClickLegionButton() {
        TipsCoontrol.Show("点击军团,此功能尚未实现！");
    }
    public void OnClickAddPhysical()
    {
        // The market request is sent at the same time as the market window opens.
        new RqtMarket().Exec();
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow);
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "HeadPhoto_MyCustomSucc")
        {
            UIManager.Instance.HideMask();
            ushort oldCustomID;
            ushort oldHeadFrameID;
            // Decoding splits the current head string into its first returned value plus custom
            // and frame ids. The new string is encoded from 0 and the two decoded ids, is sent to
            // the server, and then the custom photo is downloaded.
            ushort oldHeadBGID = HeadPhotoUtils.DecodeHeadPhotoString(Player.Instance.HeadPhoto, out oldCustomID, out oldHeadFrameID);
            string localHeadName = HeadPhotoUtils.EncodeHeadPhotoString(0, oldCustomID, oldHeadFrameID);
            Debug.LogFormat("oldHeadPhotoString:{0}, newHeadPhotoString:{1}", Player.Instance.HeadPhoto, localHeadName);
            new RqtChangePlayerHeadPhoto(localHeadName).Exec();
            HeadPhotoUtils.DownloadMyCustomHeadPhoto();
        }
        else if (cmd == "HeadPhoto_MyCustomFail" || cmd == "HeadPhoto_RequestTokenFail")
        {
            UIManager.Instance.HideMask();
            TipsCoontrol.Show(Core.Language.Trans("##HeadPhoto_CustomError"), 24);
        }
        else if (cmd == "HeadPhoto_CustomCancel")
        {
            // Cancelling also clears the mask and redraws the whole panel.
            UIManager.Instance.HideMask();
            UpdateState();
        }
        else if (cmd == "Player_NameChanged")
        {
            _uiName.text = Player.Instance.Name;
        }
        else if (cmd == "Player_UpdateStatusProperty")
        {
            UpdateState();
        }
        else if (cmd == "Add_ActionPoint") {
            UpdateState();
        }
        else if (cmd == "ServerTime" && player.VIPMgr.IsActiving()) {
            _vipSurplusTime.text =Number2StringUtils.Number2Time_Ex(player.VIPMgr.GetRemainTime());
        }
        else if (cmd == "VIP_LEVELUP") {
            UpdateState();
        }
        else if (cmd == "PlayerStatistica") {
            UpdateState();
        }
        else if (cmd == "VIP_DISABLE" || cmd == "VIP_ACTIVING")
        {
            HandlerVipDisplay();
            UpdateVipIcon();
        }
    }

    private void UpdateVipIcon()
    {
        // The icon is greyed whenever VIP is not active, independent of the VIP level shown.
        vipIcon.SetGray(!Player.Instance.VIPMgr.IsActiving());
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
        // Head photo replies need no action here. An area-code reply triggers a full redraw so the
        // new country flag appears.
        if (requester is RqtChangePlayerHeadPhoto)
        {
        }
        else if (requester is RqtChangeAreaCode) {
            UpdateState();
        }
    }
}
