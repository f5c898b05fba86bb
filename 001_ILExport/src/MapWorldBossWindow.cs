/*
 * Shows a world boss's portrait, attack rewards, health, map position, countdown and rankings. The
 * static ShowWorldBoosWindow fetches the boss behind a mask and opens the window with the result.
 * SetInitParams receives that result, registers commands, draws defaults and then draws the
 * current state. ServerTime commands then tick the countdown; when it reaches zero, the window
 * asks once for fresh time-limit data, and the response triggers a new boss request whose
 * TimeLimit_WorldBoss_Get command redraws everything. Rank data is requested only from the world
 * rank tab and arrives through TimeLimit_WorldBoss_GetRank.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapWorldBossWindow : UIWindow
{
    #region 界面控件

    [SerializeField]
    private UIImage head_Img = null;

    [SerializeField]
    private UIImage hp_bar = null;

    [SerializeField]
    private UIText hp_Text = null;

    [SerializeField]
    private UIText current_Text = null;

    [SerializeField]
    private UIText position_Text = null;

    [SerializeField]
    private UIText clock_Label = null;

    [SerializeField]
    private UIText time_Text = null;

    [SerializeField]
    private RectTransform award_Content = null;
    [SerializeField]
    private RectTransform infoText_Bg = null;
    [SerializeField]
    private UIText name_Text = null;
    [SerializeField]
    private UIText info_Text = null;

    [SerializeField]
    private RectTransform selfRank_Panel = null;
    [SerializeField]
    private RectTransform worldRank_Panel = null;
    [SerializeField]
    private RectTransform worldRank_Content = null;
    [SerializeField]
    private WorldBossRankItem selfRankItem = null;



    #endregion

    /// <summary>
    /// Latest boss state. It is replaced whole on each TimeLimit_WorldBoss_Get, while its RankList
    /// is filled in separately.
    /// </summary>
    private WorldBossModel bossData;
    /// <summary>
    /// Blocks a second boss request until UpdateData runs for the answer.
    /// </summary>
    private bool isRequest;
    private int refreshTime = 0;
    /// <summary>
    /// Time value from the activity's limit data, compared with the server's UTC value to give the
    /// countdown.
    /// </summary>
    private int time = 0;
    /// <summary>
    /// Set while a time-limit request is outstanding, so the countdown reaching zero sends the
    /// request only once; it is cleared when the response arrives.
    /// </summary>
    public bool requestTime = false;
    /// <summary>
    /// Reused rank rows, grown as needed and hidden rather than destroyed when the list shrinks.
    /// </summary>
    private System.Collections.Generic.List<WorldBossRankItem> rankItemList;
    private ushort activitySid = 0;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        rankItemList = new System.Collections.Generic.List<WorldBossRankItem>();
    }

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {

    }

    public void QuestionOnClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.WorldBossRankAwardWindow, bossData.Sid);
    }

    public void BottomRankOnClick()
    {
        this.infoText_Bg.gameObject.SetActive(false);
        selfRank_Panel.gameObject.SetActive(false);
        worldRank_Panel.gameObject.SetActive(true);

        // Ranks are fetched only while bossData has no RankList; once the rank command stores one,
        // reopening the tab reuses it.
        if (bossData.RankList == null)
        {
            new NetGetWorldBossRankData(bossData.ActivitySid).Exec();
        }
    }

    public void TopRankOnClick()
    {
        this.infoText_Bg.gameObject.SetActive(true);
        selfRank_Panel.gameObject.SetActive(true);
        worldRank_Panel.gameObject.SetActive(false);
    }

    public void PositionOnClick()
    {
        // Open windows are closed only when already on the battle map scene. The map then jumps to
        // the boss's coordinates, truncated to int.
        if (UIManager.Instance.IsScene(SCENE_DEF.BattleMapScene))
        {
            UIManager.Instance.CloseAllWindows();
        }
        MapManager.Instance.EnterMap((int)bossData.X, (int)bossData.Y, false);
    }

    void InitNormalData()
    {
        head_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(bossData.Icon);
        head_Img.SetNativeSize();

        // Builds the attack reward from config and adds one icon per award, with its number
        // hidden.
        AwardData data = BaseConfig<AwardData, AwardFactory>.CreateEntity(bossData.AttackAward);
        List<IDataDisplayIcon> icons = data.GetAllAward();
        for (int i = 0; i < icons.Count; i++)
        {
            ActivityAwardIcon icon = ActivityAwardIcon.Create(award_Content, icons[i], 0.6f, false, true, true, IconAnchor.MiddleCenter);
            icon.HideAwardNumer();
        }
        titleText.text = bossData.Name;
        name_Text.text = bossData.Name;
        info_Text.text = bossData.Text;
        clock_Label.text = Language.Trans("##3117");
        // Defaults show full health: the same total appears as current and maximum, at 100
        // percent, until UpdateData draws the live state.
        current_Text.text = Language.Trans("##3096", Number2StringUtils.NumberFormatByChar(bossData.Total_Hp, ','), Number2StringUtils.NumberFormatByChar(bossData.Total_Hp, ','));
        hp_Text.text = Language.Trans("##3097", 100);
        position_Text.gameObject.SetActive(false);
        hp_bar.fillAmount = 1f;
        this.infoText_Bg.gameObject.SetActive(false);
        selfRank_Panel.gameObject.SetActive(false);
        worldRank_Panel.gameObject.SetActive(false);
    }

    void UpdateData()
    {
        isRequest = false;
        if (bossData.IsActive)
        {
            position_Text.gameObject.SetActive(true);
            // Multiplying by 1.0f forces float division; with 2,500 of 10,000 HP, the bar fills to
            // 0.25 and the label reads 25.
            float fillAmount = bossData.CurrentHp * 1.0f / bossData.Total_Hp;
            hp_bar.fillAmount = fillAmount;
            current_Text.text = Language.Trans("##3096", Number2StringUtils.NumberFormatByChar(bossData.CurrentHp, ','), Number2StringUtils.NumberFormatByChar(bossData.Total_Hp, ','));
            // Rounding up means a fill of 0.123 shows 13, and any boss with HP left shows at least
            // 1.
            hp_Text.text = Language.Trans("##3097", Mathf.CeilToInt(fillAmount * 100));
            position_Text.text = Language.Trans("##3052", bossData.X, bossData.Y);
            TextLineUtils.CreateLine(position_Text, () => MapManager.Instance.EnterMap((int)bossData.X, (int)bossData.Y, false));
            clock_Label.text = Language.Trans("##3116");

            this.infoText_Bg.gameObject.SetActive(true);
            selfRank_Panel.gameObject.SetActive(true);
            worldRank_Panel.gameObject.SetActive(false);
            // The own-rank row appears only when a rank above zero is reported.
            if (bossData.SelfRank != null && bossData.SelfRank.RankIndex > 0)
            {
                selfRankItem.gameObject.SetActive(true);
                selfRankItem.Data = bossData.SelfRank;
            }
            else
            {
                selfRankItem.gameObject.SetActive(false);
            }
        }
        else
        {
            clock_Label.text = Language.Trans("##3117");
            current_Text.text = Language.Trans("##3096", Number2StringUtils.NumberFormatByChar(bossData.Total_Hp, ','), Number2StringUtils.NumberFormatByChar(bossData.Total_Hp, ','));
            hp_Text.text = Language.Trans("##3097", 100);
            position_Text.gameObject.SetActive(false);
            hp_bar.fillAmount = 1f;
            this.infoText_Bg.gameObject.SetActive(true);
            selfRank_Panel.gameObject.SetActive(false);
            worldRank_Panel.gameObject.SetActive(false);
        }
        refreshTime = Player.Instance.FixedActivityMgr.GetLimitData(bossData.ActivitySid).Time;
        UpdateTimeEvent();
    }

    void UpdateRank()
    {
        if (bossData.RankList == null)
            return;
        // Rows are created only for the shortfall: 8 ranks with 5 rows adds 3, while 3 ranks with
        // 5 rows hides rows 3 and 4.
        if (bossData.RankList.Count > rankItemList.Count)
        {
            int challengeNo = bossData.RankList.Count - rankItemList.Count;
            for (int i = 0; i < challengeNo; i++)
            {
                WorldBossRankItem item = WorldBossRankItem.Create();
                item.transform.SetParent(worldRank_Content, false);
                rankItemList.Add(item);
            }
        }
        else if (bossData.RankList.Count < rankItemList.Count)
        {
            int index = bossData.RankList.Count;
            for (int i = index; i < rankItemList.Count; i++)
            {
                rankItemList[i].gameObject.SetActive(false);
            }
        }
        // Every row up to the rank count is shown again and given its entry, which covers rows
        // hidden by an earlier, shorter list.
        for (int i = 0; i < bossData.RankList.Count; i++)
        {
            rankItemList[i].gameObject.SetActive(true);
            rankItemList[i].Data = bossData.RankList[i];
        }
    }

    private void RequestData()
    {
        if (isRequest)
            return;
        // No callback is passed here. UpdateData, which clears isRequest, runs from the
        // TimeLimit_WorldBoss_Get command.
        new NetGetWorldBossData(bossData.ActivitySid, bossData.Sid, null).Exec();
        isRequest = true;
    }

    void UpdateTimeEvent()
    {
        // Remaining time is time minus the server's UTC value; once that reaches zero or below, a
        // single time-limit refresh is sent.
        time_Text.text = StringFormat.TimeFormat(time - ServerDateSync.Instance.ServerUTC);
        if (time - ServerDateSync.Instance.ServerUTC <= 0)
        {
            if (!requestTime)
            {
                new NetGetTimeLimitData(0).Exec();
                requestTime = true;
            }
        }
    }

    public override void SetInitParams(params object[] args)
    {
        // args[0] must be a WorldBossModel; any other type leaves bossData null and the next line
        // throws.
        bossData = args[0] as WorldBossModel;
        activitySid = bossData.ActivitySid;
        time = Player.Instance.FixedActivityMgr.GetLimitData(activitySid).Time;
        this.RegistCmd("ServerTime");
        this.RegistCmd("TimeLimit_WorldBoss_Get");
        this.RegistCmd("TimeLimit_WorldBoss_GetRank");
        // Defaults are drawn before UpdateData so that the portrait and rewards, which UpdateData
        // leaves untouched, still show.
        InitNormalData();
        UpdateData();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "ServerTime":
                UpdateTimeEvent();
                break;
            case "TimeLimit_WorldBoss_Get":
                bossData = args[0] as WorldBossModel;
                UpdateData();
                break;
            case "TimeLimit_WorldBoss_GetRank":
                // Only the rank list is replaced; the rest of bossData stays as it was.
                bossData.RankList = args[0] as List<WorldBossRank>;
                UpdateRank();
                break;
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is NetGetTimeLimitData)
        {
            requestTime = false;
            // The new limit time restarts the countdown, and the boss is requested again so its
            // state matches the new period.
            this.time = Player.Instance.FixedActivityMgr.GetLimitData(activitySid).Time;
            RequestData();
        }
    }

    /// <summary>
    /// 额外参数 --- 活动Sid
    /// </summary>
    public static void ShowWorldBoosWindow(ushort activitySid, ushort bossSid)
    {
        // The mask stays up until the callback runs; a null result only hides the mask and opens
        // no window.
        UIManager.Instance.ShowMask("", 60);
        new NetGetWorldBossData(activitySid, bossSid, (WorldBossModel boosData) =>
        {
            UIManager.Instance.HideMask();
            if (boosData != null)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.WorldBossWindow, boosData);
            }
        }).Exec();
    }
}
