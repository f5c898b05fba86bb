/*
 * Base class for activity panels. It builds each panel by picking a factory from the runtime type
 * of the activity data, then fills the panel through SetActivity. Subclasses must override
 * ActivitySid and SetActivity, because the base versions throw. Each panel listens for two
 * activity commands and reloads its data from Player.Instance.CommonActivityMgr under its own sid.
 * The banner button opens a hero preview or an equipment preview for the activity.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class CommonActivityPanel : NetWorkCmdComponent
{
    #region 创建面板部分

    /// <summary>
    /// 奖励面板创建方法
    /// </summary>
    /// <returns></returns>
    private delegate CommonActivityPanel CreatePanelCall();
    /// <summary>
    /// 面板创建器数据
    /// </summary>
    private static Dictionary<Type, CreatePanelCall> panelCreators;

    /// <summary>
    /// The static constructor fills the creator table once, before CreatePanel is first used.
    /// </summary>
    static CommonActivityPanel()
    {
        InitCreators();
    }

    public static void InitCreators()
    {
        // Each call builds a new table, so calling InitCreators again resets the table to exactly
        // these entries. Adding the same type twice in one call would throw.
        panelCreators = new Dictionary<Type, CreatePanelCall>();
        panelCreators.Add(typeof(ContinuousLogin), ContinuousLoginPanel.Create);
        panelCreators.Add(typeof(EmpireTask), EmpireTaskActivityPanel.Create);
        panelCreators.Add(typeof(FightPowerUp), FightPowerUpActivityPanel.Create);
        panelCreators.Add(typeof(FirstRecharge), FirstRechargeActivityPanel.Create);
        panelCreators.Add(typeof(ManageGold), ManageGoldActivityPanel.Create);
        panelCreators.Add(typeof(NoobGrowUp), NoobGrowUpActivityPanel.Create);
        panelCreators.Add(typeof(RechargeDiscount), RechargeDiscountPanel.Create);
        panelCreators.Add(typeof(SevenDays), SevenDaysActivityPanel.Create);
        panelCreators.Add(typeof(SignActivity), SignActivityPanel.Create);
        panelCreators.Add(typeof(TotalLogin), TotalLoginPanel.Create);
        panelCreators.Add(typeof(MonthCard), MonthCardPanel.Create);
        panelCreators.Add(typeof(BranchStage), BranchStagePanel.Create);
        panelCreators.Add(typeof(LimitUpgrade), LimitUpgradePanel.Create);
        panelCreators.Add(typeof(DayRecharge), DayRechargePanel.Create);
        panelCreators.Add(typeof(TotalRecharge), TotalRechargePanel.Create);
    }
    #endregion

    [Header("banner按钮")]
    [SerializeField]
    protected UIButton m_bannerBtn = null;


    public virtual ushort ActivitySid
    {
        get { throw new NotImplementedException("子类{" + this.GetType() + "}需要重写此属性，返回当前panel活动的sid！"); }
    }

    protected override void Awake()
    {
        base.Awake();
        // The banner button is optional, so a prefab without one gets no banner listener.
        if (m_bannerBtn != null)
            m_bannerBtn.onClick.AddListener(OnClickBanner);

        // Without these registrations HandlerCmd would never get the update commands.
        this.RegistCmd("Common_Activity_UpdateAll", false);
        this.RegistCmd("Common_Activity_Update", false);

    }

    public virtual void OnClickBanner()
    {

        // The hero preview comes before the equipment preview. If both sids are 0, the click does
        // nothing.
        var activity = Player.Instance.CommonActivityMgr.GetActivity<ActivityType>(ActivitySid);
        var heroSid = activity.heroSid;
        if (heroSid != 0)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HeroPreviewWindow, heroSid);
            return;
        }
        var equipSid = activity.equipSid;
        if (equipSid != 0)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.EquipPreviewWindow, BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(equipSid));
            return;
        }
    }
    /// <summary>
    /// 显示数据
    /// </summary>
    /// <param name="activity"></param>
    public virtual void SetActivity(ActivityType activity)
    {
        throw new NotImplementedException("子类{" + this.GetType() + "}必须实现此方法：SetActivitys(ActivityType activity)！");
    }
    /// <summary>
    /// 刷新活动信息
    /// </summary>
    public virtual void RefreshActivity(params object[] args)
    {
        // An ActivitySid of 0 means there is no data yet, so the lookup is skipped.
        if (ActivitySid != 0)
        {
            SetActivity(Player.Instance.CommonActivityMgr.GetActivity<ActivityType>(ActivitySid));
        }
    }

    /// <summary>
    /// The lookup uses the exact runtime type, so a subclass of a registered type gets no panel. An
    /// unregistered type returns null and SetActivity is not called.
    /// </summary>
    public static CommonActivityPanel CreatePanel(ActivityType activity)
    {
        CommonActivityPanel panel = null;
        CreatePanelCall creator;
        if (panelCreators.TryGetValue(activity.GetType(), out creator))
        {
            panel = creator();
            panel.SetActivity(activity);
        }

        return panel;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "Common_Activity_Update":
                {
                    // args[0] must be a boxed ushort, since an unboxing cast of any other boxed
                    // type throws InvalidCastException.
                    if (ActivitySid == (ushort)args[0])
                    {
                        RefreshActivity(args);
                    }
                }
                return;
            case "Common_Activity_UpdateAll":
                {
                    // Reloads the data every time, without the nonzero-sid check used by
                    // RefreshActivity.
                    SetActivity(Player.Instance.CommonActivityMgr.GetActivity<ActivityType>(ActivitySid));
                }
                return;
            default:
                break;
        }

    }

    /// <summary>
    /// Network responses are not handled at this level.
    /// </summary>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {

    }
}
