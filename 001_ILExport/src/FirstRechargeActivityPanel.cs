/*
 * Shows the first-recharge reward: the award icons are laid out in rows, a go button opens the
 * gift page of the pay window until the recharge is finished, and then a claim button replaces it.
 * Assigning Activity rebuilds the icons and then the buttons, while RefreshActivity swaps in a new
 * activity object and updates only the buttons and icon highlight. Clicking claim sends
 * RqtGetFirstRechargeAward for the activity's CurrentTarget.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class FirstRechargeActivityPanel : CommonActivityPanel
{
    /// <summary>
    /// Up to this many icons fit on one row; more than this spreads them over several rows.
    /// </summary>
    private const int LINE_COUNT = 5;
    [SerializeField] private RectTransform award_Panel = null;
    [SerializeField] private UIText m_desc = null;
    [SerializeField] private GameObject m_lineObj = null;

    ///<summary>
    /// 前往按钮
    ///</summary>
    [SerializeField, Header("前往按钮")] private UIButton m_goBtn = null;

    ///<summary>
    /// 领取按钮
    ///</summary>
    [SerializeField, Header("领取按钮")] private UIButton m_reciveBtn = null;

    /// <summary>
    /// Keeps the created icons so UpdateState can switch their Light flag without rebuilding them.
    /// </summary>
    private List<ActivityAwardIcon> awardList = new List<ActivityAwardIcon>();

    private FirstRecharge activity = null;
    public FirstRecharge Activity
    {
        get { return activity; }
        set
        {
            activity = value;
            InitAward();
        }
    }

    public override ushort ActivitySid
    {
        get
        {
            return activity.Sid;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_goBtn.onClick.AddListener(GoClick);
        m_reciveBtn.onClick.AddListener(ReciveClick);
    }

    public override void SetActivity(ActivityType activity)
    {
        Activity = activity as FirstRecharge;
    }

    private void InitAward()
    {
        UIUtils.ClearAll(award_Panel, 1);
        awardList.Clear();
        m_desc.text = activity.Desc;
        var list = activity.Award.GetAllAward();
        Transform tran = null;
        // num is icons per row: n <= 5 gives one row of n; otherwise (n+1)/(n/5+1), so 7 icons
        // give 8/2 = 4 per row (4 and 3), and 10 give 11/3 = 3 (3, 3, 3, 1). With no awards num is
        // 0, but the loop body never runs, so it is never used as a divisor.
        int num = list.Count > LINE_COUNT ? (list.Count + 1) / (list.Count / LINE_COUNT + 1) : list.Count;
        int count = 0;
        foreach (var icon in list)
        {
            // Starts a new row copied from m_lineObj whenever count reaches a multiple of num,
            // including the first icon.
            if (count % num == 0)
            {
                tran = Instantiate(m_lineObj).transform;
                tran.SetParent(award_Panel, false);
            }
            awardList.Add(ActivityAwardIcon.Create(tran, icon, 0.8f, false, true, true, IconAnchor.MiddleCenter));
            count++;
        }
        UpdateState();
    }

    private void GoClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gift);
    }

    private void ReciveClick()
    {
        new RqtGetFirstRechargeAward(activity.CurrentTarget).Exec();
    }

    public override void RefreshActivity(params object[] args)
    {
        // The new activity is read from args[1]; the icons built earlier stay, and only the
        // buttons and highlight are updated.
        activity = args[1] as FirstRecharge;
        UpdateState();
    }

    private void UpdateState()
    {
        // An unfinished recharge shows only the go button; a finished one shows the claim button,
        // enabled and lit until received, then grey and not clickable.
        var state = activity.Finish;
        var recived = activity.Recived;
        var canRecived = state && !recived;
        m_goBtn.gameObject.SetActive(!state);
        m_reciveBtn.gameObject.SetActive(state);
        m_reciveBtn.SetGray(!canRecived);
        m_reciveBtn.interactable = canRecived;
        // The button text is replaced only once the reward is received; before that it keeps the
        // prefab's text.
        if (recived)
        {
            m_reciveBtn.uiText.text = Language.Trans("##8652");
        }
        foreach (var icon in awardList)
        {
            icon.Light = canRecived;
        }
    }
    
    public static FirstRechargeActivityPanel Create()
	{
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/FirstRecharge/FirstRechargeActivityPanel.prefab", null, false);
        var panel = go.GetComponent<FirstRechargeActivityPanel>();
        return panel;
    }
}
