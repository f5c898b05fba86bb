/*
 * Renders one activity task row. Assigning Target rebuilds the award icons and description, then
 * UpdateState decides from the target's state which of the go button, receive button and received
 * tip is visible, and greys the row once the activity has ended. Owning panels create rows through
 * Create or Create2 and may later call UpdateState directly to refresh only the state. The go
 * button opens an upgrade hint or the pay window's gift page, and receive sends the claim request
 * that matches the target's concrete type.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ActivityTaskItem : MonoBehaviour
{
    [SerializeField] protected UIText m_desc = null;
    [SerializeField] protected RectTransform m_panel = null;
    [SerializeField] protected UIText m_progressTxt = null;
    [SerializeField] protected UIButton m_goBtn = null;
    [SerializeField] protected UIButton m_reciveBtn = null;
    [SerializeField] protected GameObject m_tip = null;
    [SerializeField] protected UIImage m_bg = null;

    protected ITaskTarget target = null;
    public ITaskTarget Target
    {
        get { return target; }
        set
        {
            // The setter redraws at once, so assigning the same target again still rebuilds the
            // award icons.
            target = value;
            UpdateDisplay();
        }
    }

    public bool IsGray
    {
        set
        {
            m_bg.SetGray(value, true);
        }
        get
        {
            return m_bg.IsGray;
        }
    }

    protected virtual void Awake()
    {
        m_goBtn.onClick.AddListener(OnClickGo);
        m_reciveBtn.onClick.AddListener(OnClickRecive);
    }

    protected void UpdateDisplay()
    {
        if (target == null)
            return;

        // Clearing first keeps award icons from piling up when Target is set more than once.
        UIUtils.ClearAll(m_panel);
        List<IDataDisplayIcon> awards = target.Award.GetAllAward();
        foreach (IDataDisplayIcon award in awards)
        {
            ActivityAwardIcon.Create(m_panel, award, 0.5f, false, true);
        }
        m_desc.text = target.Desc;

        UpdateState(target);
    }

    public void UpdateState(ITaskTarget target)
    {
        // Go is shown for both NoRecived and Unlock; for Unlock it is greyed and made
        // non-interactable, so it reads as locked rather than hidden.
        m_goBtn.gameObject.SetActive(target.State == ActivityItemState.NoRecived || target.State == ActivityItemState.Unlock);
        // This is skipped once the background is grey, so an already greyed row leaves the go
        // button's grey state as it was.
        if(!IsGray)
        m_goBtn.SetGray(target.State == ActivityItemState.Unlock, true);
        m_goBtn.interactable = target.State != ActivityItemState.Unlock;

        m_reciveBtn.gameObject.SetActive(target.State == ActivityItemState.CanRecived);

        m_tip.SetActive(target.State == ActivityItemState.Recived);

        var actTarget = target as ActivityTarget;
        // The activity counts as over when server UTC is past the OverTime of the activity found
        // by the target's ActivitySid; this relies on the target being an ActivityTarget.
        bool isActOver =( ServerDateSync.Instance.ServerUTC > Player.Instance.CommonActivityMgr.GetActivity<ActivityType>(actTarget.ActivitySid).OverTime);
        if (isActOver ||  actTarget.Over)
        {
            // The row greys when the activity has ended, or when the target is over and has
            // nothing left to claim; an over target that is still CanRecived stays coloured so its
            // reward can be taken.
            IsGray = (isActOver || actTarget.State!= ActivityItemState.CanRecived);
            // For an ended activity or an over target never reached, the go caption is replaced
            // and the button disabled.
            if(isActOver||actTarget.State == ActivityItemState.NoRecived)
            {
                m_goBtn.uiText.text  = Language.Trans("##8786");
                m_goBtn.interactable = false;
            }
        }

        m_progressTxt.text = target.ProgressStr;
    }

    public void OnClickGo()
    {
        //前往
        if (target is LimitUpgradeTarget)
        {
            HintExtendManger.Instance.Hint(HintConst.CENTERBASE_UPGRADE);      
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gift);        
        }
    }
    public void OnClickRecive()
    {
        //领取
        if (target is LimitUpgradeTarget)
        {
            new RqtGetLimitUpgradeAward(target as LimitUpgradeTarget).Exec();       
        }
        else if(target is DayRechargeTarget)
        {
            new RqtGetDayRechargeAward(target as DayRechargeTarget).Exec();
        }
        else if (target is DayRechargeTotalTarget)
        {
            new RqtGetDayRechargeTotalAward(target as DayRechargeTotalTarget).Exec();
        }
        else if (target is TotalRechargeTarget)
        {
            new RqtGetTotalRechargeAward(target as TotalRechargeTarget).Exec();
        }
    }

    /// <summary>
    /// Create and Create2 differ only in the prefab they load; both assign Target, which draws the
    /// row.
    /// </summary>
    public static ActivityTaskItem Create(Transform parent, ITaskTarget target)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/ActivityTaskItem.prefab", parent, false);
        var item = obj.GetComponent<ActivityTaskItem>();
        item.Target = target;
        return item;
    }

    public static ActivityTaskItem Create2(Transform parent, ITaskTarget target)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/ActivityTaskItem2.prefab", parent, false);
        var item = obj.GetComponent<ActivityTaskItem>();
        item.Target = target;
        return item;
    }
}
