/*
 * Shows the chapter action points and lets the player restore them with one configured prop,
 * either by using held copies or by buying with coin. Start reads the prop sid, caches the chapter
 * manager, refreshes the view and registers four commands. HandlerCmd then re-runs the refresh,
 * updates the countdowns or reprices. UpdateAction sets propUseMaxCount, prop, sliderMax and
 * currentPrice, which the slider, input, plus/minus and recovery handlers all read, so it must run
 * before any of them. currentCount is the shared chosen quantity; the input and button handlers
 * keep it within 1 to sliderMax.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterActionRecoveryWindow : UIWindow
{
    /// <summary>
    /// 物品统领预设体
    /// </summary>
    [SerializeField, Header("物品")]
    private AwardIcon m_icon = null;
    [SerializeField]
    private Core.UIText m_propName = null;
    [SerializeField]
    private Core.UIText m_propDesc = null;
    /// <summary>
    /// 物品使用部分
    /// </summary>
    [SerializeField, Header("物品使用")]
    private Core.UIInputField m_count = null;
    [SerializeField]
    private Core.UISlider m_slider = null;
    /// <summary>
    /// 提示部分
    /// </summary>
    [SerializeField, Header("体力恢复提示")]
    private GameObject m_fullTip = null;
    [SerializeField]
    private GameObject m_notFullTip = null;
    [SerializeField]
    private Core.UIText m_nextTime = null;
    [SerializeField]
    private Core.UIText m_allTime = null;
    [SerializeField]
    private Core.UIText m_propTimes = null;
    [SerializeField]
    private ProgressBar m_actionProgress = null;
    [SerializeField]
    private Core.UIText m_actionValue = null;
    /// <summary>
    /// 恢复内容
    /// </summary>
    [SerializeField, Header("恢复按钮")]
    private Core.UIButton m_recoveryBtn = null;

    [SerializeField]
    private GameObject m_useObj = null;
    [SerializeField]
    private GameObject m_buyObj = null;
    [SerializeField]
    private Core.UIText m_price = null;


    /// <summary>
    /// Cached in Start and re-read on PlayerLogin and on any unmatched command; every refresh
    /// dereferences it.
    /// </summary>
    ChapterBattleManager chapterMgr = null;
    /// <summary>
    /// 物品sid
    /// </summary>
    ushort propSid = 0;
    /// <summary>
    /// 仅使用该类型道具，最大可操作个数
    /// </summary>
    int propUseMaxCount = 0;
    /// <summary>
    /// Upper bound for the chosen count; it is forced to 1 when no more recovery is possible.
    /// </summary>
    int sliderMax = 0;
    /// <summary>
    /// Chosen quantity, starting at 1; no handler lets it drop below 1.
    /// </summary>
    int currentCount = 1;
    /// <summary>
    /// Unit price of one prop; the shown total is currentPrice × currentCount.
    /// </summary>
    int currentPrice = 1;

    Prop prop = null;

    bool gray = false;

    protected override void Start()
    {
        base.Start();

        Init();

        // Must be set before UpdateAction, which reads the manager; Init has already set propSid,
        // which UpdateAction also needs.
        chapterMgr = Player.Instance.ChapterBattleMgr;
        UpdateAction();

        //注册相关监听
        Core.ExtensionICmdReceiver.RegistCmd(this, "ChapterUpdate");
        Core.ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
        Core.ExtensionICmdReceiver.RegistCmd(this, "Market_Init");
        Core.ExtensionICmdReceiver.RegistCmd(this, "PlayerLogin");
    }
    private void Init()
    {
        // Zero offsets make the fill rect match its anchors exactly.
        m_slider.fillRect.offsetMin = Vector2.zero;
        m_slider.fillRect.offsetMax = Vector2.zero;

        // The first value in this config entry is taken as the prop sid.
        propSid = (ushort)CommonConfig.GetConfig(CommonCfgType.CHAPTER_ACTION_PROP).Datas[0];

        // The icon shows the static prop definition, not the player's held stack.
        m_icon.Award = Core.BaseConfig<Prop, PropFactory>.GetConfig(propSid);
        m_propName.text = m_icon.Award.GetName();
        m_propDesc.text = m_icon.Award.GetDesc();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "ChapterUpdate":
                UpdateAction();
                break;
            case "ServerTime":
                UpdateTime();
                break;
            case "Market_Init":
                // Falls back to the prop's coin cost when the market has no goods for this sid; it
                // uses the prop cached by the last UpdateAction.
                Goods goods = Player.Instance.Market.GetGoods(propSid);
                currentPrice = goods == null ? prop.coin : goods.GetRealPrice();
                m_price.text = (currentPrice * currentCount).ToString();
                break;
            // PlayerLogin and any other command re-fetch the manager and do a full refresh.
            case "PlayerLogin":
            default:
                chapterMgr = Player.Instance.ChapterBattleMgr;
                UpdateAction();
                break;
        }
    }

    private void UpdateAction()
    {
        // The player property value is the limit on prop uses for action recovery.
        propUseMaxCount = (int)Player.Instance.Property.GetValue(StatusPropertyType.ChapterLevelActivePointAdd);

        bool actionIsFull = chapterMgr.ActionIsFull;
        bool actionNotRecoveryMax = chapterMgr.ActionPropUseTimes < propUseMaxCount;

        // Remaining uses are the limit minus uses so far; for example, limit 5 with 2 used shows 3
        // of 5.
        m_propTimes.text = Core.Language.Trans("##8224", propUseMaxCount - chapterMgr.ActionPropUseTimes, propUseMaxCount);
        m_actionValue.text = Core.Language.Trans("##8777", chapterMgr.ActionCount, chapterMgr.MaxActionCount);
        // The float cast avoids integer division; for example, 30 of 120 gives 0.25.
        m_actionProgress.Percent = chapterMgr.ActionCount / (float)chapterMgr.MaxActionCount;

        m_fullTip.SetActive(actionIsFull);
        m_notFullTip.SetActive(!actionIsFull);

        // When the uses are exhausted but action is not full, the button stays clickable and is
        // only grayed; OnClickRecovery then shows the limit tip.
        m_recoveryBtn.interactable = !actionIsFull;
        m_recoveryBtn.SetGray(actionIsFull || !actionNotRecoveryMax);

        prop = Player.Instance.PropMgr.GetProp(propSid);
        bool hadProp = prop.Count > 0;
        // Exactly one panel is active: the buy panel appears only when no prop is held and action
        // is not full.
        m_useObj.SetActive(hadProp || actionIsFull);
        m_buyObj.SetActive(!hadProp && !actionIsFull);

        if (actionIsFull || !actionNotRecoveryMax)
        {
            // No recovery is possible, so the count is held at 1.
            sliderMax = 1;
        }
        else
        {
            int dis = propUseMaxCount - chapterMgr.ActionPropUseTimes;
            // When items are held the maximum is the smaller of the remaining uses and the count
            // held; otherwise it is the remaining uses. E.g. limit 5, used 2, holding 1 gives a maximum of 1.
            sliderMax = !hadProp || prop.Count > dis ? dis : prop.Count;
            sliderMax = sliderMax < 1 ? 1 : sliderMax;
        }
        m_slider.maxValue = sliderMax;
        // Unity's Slider clamps its value to the new range; currentCount itself is not changed
        // here.
        m_slider.value = currentCount;

        Goods goods = Player.Instance.Market.GetGoods(propSid);
        currentPrice = goods == null ? prop.coin : goods.GetRealPrice();
        m_price.text = (currentPrice * currentCount).ToString();

        UpdateTime();
    }
    /// <summary>
    /// Runs on each ServerTime command so the countdowns follow server time; when action is full,
    /// the texts are left as they are.
    /// </summary>
    private void UpdateTime()
    {
        //已满状态
        if (chapterMgr.ActionIsFull)
        {

        }
        else
        {
            // Both countdowns are the manager's target times minus the current server time.
            m_nextTime.text = Number2StringUtils.Number2Time(chapterMgr.ActionNextRefreshTime - ServerDateSync.Instance.ServerUTC);
            m_allTime.text = Number2StringUtils.Number2Time(chapterMgr.ActionFullTime - ServerDateSync.Instance.ServerUTC);
        }
    }

    public void OnSliderChangeValue(float value)
    {
        // Reads the slider's own value truncated to int, not the argument; for example, 2.7
        // becomes 2.
        int result = (int)m_slider.value;
        currentCount = result < 1 ? 1 : result;
        m_count.text = currentCount.ToString();
        m_price.text = (currentPrice * currentCount).ToString();
    }

    public void OnEndInput(string value)
    {
        int num;
        // Reads the input field's text rather than the argument; non-numeric text becomes 1, then
        // the result is clamped to 1..sliderMax. For example, "9" with sliderMax 3 gives 3.
        if (!int.TryParse(m_count.text, out num))
        {
            num = 1;
        }
        currentCount = num < 1 ? 1 : num;
        currentCount = currentCount > sliderMax ? sliderMax : currentCount;

        m_slider.value = currentCount;
    }

    public void OnClickAdd()
    {
        // Steps up only while below sliderMax and moves the slider to match.
        if (currentCount < sliderMax)
        {
            currentCount++;
            m_slider.value = currentCount;
        }
    }
    public void OnClickReduce()
    {
        // Steps down only while above 1.
        if (currentCount > 1)
        {
            currentCount--;
            m_slider.value = currentCount;
        }
    }

    public void OnClickRecovery()
    {
        // The use limit is checked first, so even a held prop cannot be used past it.
        if (chapterMgr.ActionPropUseTimes >= propUseMaxCount)
        {
            TipsCoontrol.Show(Core.Language.Trans("##8811"), 24);
            return;
        }

        // Held props are used directly with the chosen count; otherwise the props are bought and
        // used for currentCount × currentPrice coin, and nothing is sent when CheckCoin returns
        // false.
        if (prop.Count > 0)
        {
            RqtUseProp rqtUseProp = new RqtUseProp(prop, currentCount);
            rqtUseProp.Exec();
        }
        else
        {
            //判断货币道具是否充足
            if (PrompTools.CheckCoin(currentCount * currentPrice))
            {
                RqtUsePropByCoin rqtUseProp = new RqtUsePropByCoin(prop, currentCount);
                rqtUseProp.Exec();
            }
        }
    }
}
