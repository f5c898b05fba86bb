/*
 * Shows a combat-power activity as a vertical track of milestone items, with a progress bar, the
 * player's power and rank, a gift hero icon and a countdown. SetActivity assigns PowerUp: the
 * first assignment builds the items, the track size and the first state through InitUI, and later
 * ones only push the new targets into the existing items through InitData. Start registers for the
 * ServerTime command and measures the viewport, then scrolls so the current progress sits near the
 * middle. HandlerCmd refreshes the countdown on each ServerTime, and HandlerNetWorkCmd refreshes
 * the rank when a rank request answers.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using System.Collections.Generic;

public class FightPowerUpActivityPanel : CommonActivityPanel
{
    ///<summary>
    /// 进度背景条
    ///</summary>
    [SerializeField] private RectTransform progressBg = null;

    ///<summary>
    /// 进度条
    ///</summary>
    [SerializeField] private ProgressBar progress = null;

    ///<summary>
    /// 奖励容器
    ///</summary>
    [SerializeField] private RectTransform content = null;

    ///<summary>
    /// 玩家战力
    ///</summary>
    [SerializeField] private Core.UIText power = null;

    ///<summary>
    /// 玩家土地榜排行名次
    ///</summary>
    [SerializeField] private Core.UIText rank = null;

    ///<summary>
    /// 赠送英雄
    ///</summary>
    [SerializeField] private Core.UIImage heroIcon = null;

    ///<summary>
    /// 活动时间
    ///</summary>
    [SerializeField] private Core.UIText activityTime = null;
    ///<summary>
    /// 每个进度点之间距离
    ///</summary>
    [SerializeField, Header("每个进度点之间的距离")] float distance = 0;
    ///<summary>
    /// 距离底部距离
    ///</summary>
    [SerializeField, Header("距离底部的距离")] float bottom = 0;
    ///<summary>
    /// 距离顶部距离
    ///</summary>
    [SerializeField, Header("距离顶部的距离")] private float top = 0;

    /// <summary>
    /// content视图长度
    /// </summary>
    private float viewHeight = 0;

    /// <summary>
    /// 滚动窗口的内容长度
    /// </summary>
    private float contentHeight = 0;
    /// <summary>
    /// Length of the progress track, distance times the number of targets; InitUI sets it, and
    /// SetCurrentY turns the bar percent into a position with it.
    /// </summary>
    private float progressWidth = 0;

    /// <summary>
    /// 组件集合
    /// </summary>
    private List<FightPowerUpAwardItem> items = new List<FightPowerUpAwardItem>();

    private FightPowerUp powerUp = null;
    public FightPowerUp PowerUp
    {
        get { return powerUp; }
        set
        {
            // powerUp is still null only on the first assignment, which builds the items; later
            // assignments reuse them by index, so a new TargetList must not hold more targets than
            // items were built.
            var init = powerUp == null;
            powerUp = value;
            if (init)
                InitUI();
            else
                InitData();
        }
    }

    public override ushort ActivitySid
    {
        // Reads powerUp directly, so PowerUp must be set first.
        get { return powerUp.Sid; }
    }
    private void InitData()
    {
        int innerListTemp;
        for (int i = 0; i < PowerUp.TargetList.Count; i++)
        {
            items[i].Target = PowerUp.TargetList[i];
        }

        // Only the percent is used; the out value from GetPercent is discarded.
        progress.Percent = ProgressUtils.GetPercent(PowerUp.UpPower, out innerListTemp, PowerUp.Powers);
        UpdateRank();
    }

    void Start()
    {
        // Registering for ServerTime is what makes HandlerCmd rerun UpdateTime.
        Core.ExtensionICmdReceiver.RegistCmd(this, "ServerTime", false);
        // viewHeight is the height of content's parent, the visible area of the scroll.
        viewHeight = content.parent.GetComponent<RectTransform>().rect.height;
        contentHeight = content.rect.height;
        // Uses progressWidth and progress.Percent as InitUI left them; if PowerUp was not assigned
        // before Start, progressWidth is still 0 and the scroll places the view as at the bottom
        // of the track.
        SetCurrentY();
    }

    void SetCurrentY()
    {
        // Puts the progress point at mid-view, then clamps between viewHeight - contentHeight and
        // 0. Example: bottom 50, top 50, distance 100, five targets give progressWidth 500 and
        // contentHeight 600; percent 0.6 with viewHeight 400 gives -(50+300)+200 = -150, which is
        // above the lower bound 400-600 = -200 and below 0, so y = -150.
        float ret = -(bottom + progress.Percent * progressWidth) + viewHeight / 2;
        float otherRet = viewHeight - contentHeight;
        ret = ret < otherRet ? otherRet : ret;
        ret = ret > 0 ? 0 : ret;
        content.anchoredPosition = new Vector2(0, ret);
    }

    private void InitUI()
    {
        // Asks for rank list 1; its reply reaches HandlerNetWorkCmd, which redraws the rank with
        // fresh data.
        new RqtRankByType((byte)1).Exec();

        // A heroSid of 0 means there is no hero to show, so the icon is hidden.
        if (PowerUp.heroSid != 0)
            heroIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<Hero, HeroFactory>.GetConfig(PowerUp.heroSid).t_headIcon);
        else
            heroIcon.gameObject.SetActive(false);


        //进度条size
        progressWidth = distance * powerUp.TargetList.Count;
        // The background is 16 units wider than the track itself.
        progressBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, progressWidth + 16f);
        // Content height is the track plus the top and bottom margins, which is the contentHeight
        // that SetCurrentY later clamps against.
        content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, distance * powerUp.TargetList.Count + top + bottom);

        var count = 0;
        // Items alternate sides, starting on the right.
        var isright = true;
        foreach (var item in powerUp.TargetList)
        {
            // count rises before the position is set, so item k sits at bottom + distance*k; with
            // bottom 50 and distance 100 the items sit at 150, 250, 350 and so on, the last at the
            // top of the track.
            count++;
            var awardItem = FightPowerUpAwardItem.Create(content, item, isright);
            isright = !isright;
            items.Add(awardItem);
            awardItem.transform.localPosition = new Vector3(0, bottom + distance * count);
        }
        int innerListTemp;
        progress.Percent = ProgressUtils.GetPercent(PowerUp.UpPower, out innerListTemp, PowerUp.Powers);
        UpdateRank();
        UpdateTime();
    }

    private void UpdateRank()
    {
        //我的战力
        power.text = Number2StringUtils.NumberFormatByChar(Player.Instance.Prosperity, ',');
        //获得土地排行名次
        var localRank = Player.Instance.RankMgr.GetMyRank((byte)1);
        // A rank below 1 is shown as "100+".
        var letterRank = Language.Trans("##8688", localRank < 1 ? "100+" : localRank.ToString());
        rank.text = letterRank;
    }

    private void UpdateTime()
    {
        // Before Time the text counts down to Time; once Time has passed it counts down to
        // OverTime; once both have passed it shows the ended text. A difference of exactly 0 still
        // takes the first branch and shows a zero countdown.
        var intervalTime = PowerUp.Time - ServerDateSync.Instance.ServerUTC;

        if (intervalTime < 0)
        {
            var intervalOverTime = PowerUp.OverTime - ServerDateSync.Instance.ServerUTC;
            if (intervalOverTime < 0)
            {
                activityTime.text = Language.Trans("##8738");
                return;
            }
            activityTime.text = Language.Trans("##8794", Number2StringUtils.Number2Time_Ex(intervalOverTime));
            return;
        }
        activityTime.text = Language.Trans("##8730", Number2StringUtils.Number2Time_Ex(intervalTime));
    }

    public void OnClickAwardBtn()
    {
        // RankAwards is passed on as the window's argument.
        UIManager.Instance.ShowWindow(WINDOW_DEF.RankAwardWindow, PowerUp.RankAwards);
    }

    public void OnClickRankBtn()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.FightPowerUpRankWindow);
    }

    public override void SetActivity(ActivityType activity)
    {
        PowerUp = activity as FightPowerUp;
    }

    public static FightPowerUpActivityPanel Create()
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/FightPowerUp/FightPowerUpPanel.prefab", null, false);
        var panel = go.GetComponent<FightPowerUpActivityPanel>();
        return panel;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "ServerTime":
                UpdateTime();
                break;
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // Only rank requests trigger a rank redraw here.
        if (requester is RqtRankByType)
        {
            UpdateRank();
        }
    }
}
