/*
 * Shows one recruitment slot: slot 0, slot 1 and any other index map to three barracks building
 * types. Active loads the RecruitInfo for that type, and assigning it redraws the slot through
 * UpdateDisplay. While time remains, Active subscribes to ServerTime so UpdateTime refreshes the
 * countdown, and UpdateTime calls Active again once the time expires. Recruit start and completion
 * also rerun Active.
 */
using UnityEngine;
using System;
using Core;
using UnityEngine.UI;
public class RecruitViewItem : OverviewItem
{
    [SerializeField] GameObject m_speedBtn = null;
    /// <summary>
    /// Indexed by slot in Awake, so it needs an entry for each index used.
    /// </summary>
    [SerializeField] Sprite[] sprites = null;
    RecruitInfo recruitInfo;
    public RecruitInfo RecruitInfo
    {
        get
        {
            return recruitInfo;
        }
        set
        {
            recruitInfo = value;
            UpdateDisplay();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // The second text key is offset by Index, giving each slot its own name.
        title.text = Language.Trans("##8412") + Language.Trans("##" + (8024 + Index));
        btn.onClick.AddListener(GoBuilding);
        icon.sprite = sprites[index];
        ShowTip = false;
    }

    void UpdateDisplay()
    {
        // A recruit whose time has run out counts as idle, so the button shows again.
        bool showState = this.RecruitInfo != null && recruitInfo.GetRemainingtime() > 0;
        m_speedBtn.SetActive(showState);
        title.gameObject.SetActive(!showState);
        ShowButton = !showState;
        ShowProgress = showState;
        ShowState = showState;
    }

    void GoBuilding()
    {
        // True when there is no recruit or it is not complete, which chooses the RECRUIT_* hint; a
        // completed recruit gets the HINT_* variant.
        bool ischange = recruitInfo == null || !recruitInfo.ISComplete();
        if (Index == 0)
        {
            HintExtendManger.Instance.Hint(ischange ? HintConst.RECRUIT_INFANTRY : HintConst.HINT_INFANTRY);
        }
        else if (Index == 1)
        {
            HintExtendManger.Instance.Hint(ischange ? HintConst.RECRUIT_CAVALRY : HintConst.HINT_CAVALRY);
        }
        else
        {
            HintExtendManger.Instance.Hint(ischange ? HintConst.RECRUIT_ARTILLERY : HintConst.HINT_ARTILLERY);
        }

        CMDCenter.DispatchCmd(CMDDef.UI_Close_OverView);
    }
    /// <summary>
    /// 招募速度
    /// </summary>
    public void OnClickSpeed()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, recruitInfo);
    }

    public override void Active()
    {
        base.Active();
        this.UnRegistAllCmd();
        this.RegistCmd(CMDDef.Recruit_Began);
        this.RegistCmd(CMDDef.Recruit_Complete);
        if (Index == 0)
        {
            this.RecruitInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.BuBingYing);
        }
        else if (Index == 1)
        {
            this.RecruitInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.QiBingYing);
        }
        else
        {
            this.RecruitInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.PaoBingYing);
        }
        // ServerTime is registered only while time remains, so finished slots stop ticking.
        if (this.RecruitInfo != null && this.RecruitInfo.GetRemainingtime() > 0)
        {
            this.RegistCmd(CMDDef.ServerTime);
        }
    }

    void UpdateTime()
    {
        int curtime = ServerDateSync.Instance.ServerUTC;
        int remainTime = this.RecruitInfo.CompleteTime - curtime;
        // Once the completion time passes, for example CompleteTime 1000 at 1001, Active reloads
        // and drops the ServerTime subscription.
        if (remainTime < 0)
        {
            Active();
            return;
        }
        int spendTime = this.RecruitInfo.TotalTime - remainTime;

        // For example, TotalTime 300 with 120 seconds left gives spendTime 180 and Percent 0.6.
        progress.Percent = (float)spendTime / (float)this.RecruitInfo.TotalTime;
        state.text = Number2StringUtils.Number2Time(remainTime);
    }

    public override void DisActive()
    {
        base.DisActive();
        // Unsubscribes everything so a hidden slot stops reacting to ticks and recruit events.
        this.UnRegistAllCmd();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.ServerTime)
        {
            UpdateTime();
        }
        else if (cmd == CMDDef.Recruit_Began || cmd == CMDDef.Recruit_Complete)
        {
            Active();
        }
    }

    public static RecruitViewItem Create(Transform parent, int index)
    {
        RecruitViewItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/ViewItems/RecruitViewItem.prefab", parent).GetComponent<RecruitViewItem>();
        item.index = index;
        return item;
    }
}
