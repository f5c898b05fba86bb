/*
 * Continuous-login activity page: it enables the claim button from CanRecived, shows a total-day
 * description, and lays out reward cells four to a row across m_lines. A refresh whose args[2] is
 * a ContinuousLoginTarget replaces that one cell and updates the button and text. Any other
 * refresh rebuilds the whole panel from args[1].
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class ContinuousLoginPanel : CommonActivityPanel
{
    [Header("奖励行")]
    [SerializeField]
    private RectTransform[] m_lines = null;

    [Header("领取按钮")]
    [SerializeField]
    private UIButton m_recivedBtn = null;

    [Header("活动描述")]
    [SerializeField]
    private UIText m_desc = null;

    private Dictionary<ushort, ContinuousLoginAwardItem> items = null;

    public override ushort ActivitySid
    {
        get
        {
            // Falls back to 0 while no activity is set.
            return continuousLogin != null ? continuousLogin.Sid : (ushort)0;
        }
    }

    private ContinuousLogin continuousLogin = null;

    public ContinuousLogin ContinuousLogin
    {
        get
        {
            return continuousLogin;
        }
        set
        {
            continuousLogin = value;

            // UpdateDisplay reads continuousLogin at once, so the value must be non-null.
            UpdateDisplay();
        }
    }

    protected override void Awake()
    {
        base.Awake();

        m_recivedBtn.onClick.AddListener(OnClick);
    }

    private void UpdateDisplay()
    {
        bool recived = continuousLogin.CanRecived;
        // Grays the button and blocks clicks when there is nothing to claim.
        m_recivedBtn.SetGray(!recived, true);
        m_recivedBtn.interactable = recived;

        m_desc.text = Language.Trans("##8693",continuousLogin.TotalDay);

        var targets = ContinuousLogin.Targets;

        int i = 0;

        foreach (var line in m_lines)
        {
            // Rows are emptied and items is replaced, so cells and keys from the earlier activity
            // are dropped.
            UIUtils.ClearAll(line);
        }

        items = new Dictionary<ushort, ContinuousLoginAwardItem>();
        foreach (var target in targets)
        {
            // Integer division puts targets 0–3 in row 0 and 4–7 in row 1, so the 7th target (i =
            // 6) lands in row 1; m_lines needs one row per four targets.
            items.Add(target.Sid, ContinuousLoginAwardItem.Create(m_lines[i / 4], target));
            i++;
        }
    }

    private void OnClick()
    {
        // Claims with the activity Sid, which is 0 when no activity is set.
        new RqtGetContinuousLoginReward(ActivitySid).Exec();
    }

    public override void SetActivity(ActivityType activity)
    {
        ContinuousLogin = activity as ContinuousLogin;
    }

    public override void RefreshActivity(params object[] args)
    {
        if (args.Length > 2 && args[2] is ContinuousLoginTarget)
        {
            ContinuousLoginTarget target = args[2] as ContinuousLoginTarget;
            // The Sid must belong to a cell built in the last UpdateDisplay, or the lookup throws.
            items[target.Sid].Target = target;

            m_recivedBtn.SetGray(!ContinuousLogin.CanRecived, true);
            m_recivedBtn.interactable = ContinuousLogin.CanRecived;

            m_desc.text = Language.Trans("##8693",continuousLogin.TotalDay);
        }
        else
            SetActivity(args[1] as ContinuousLogin);
    }

    public static ContinuousLoginPanel Create()
    {
        GameObject continuousLogin = ResourceManager.Instance.InstantiateSync<GameObject>(
            "UPrefabs/Window/Activity/CommonActivity/ContinuousLogin/ContinuousLoginPanel.prefab", null, false);

        ContinuousLoginPanel continuousLoginPanel = continuousLogin.GetComponent<ContinuousLoginPanel>();

        return continuousLoginPanel;
    }
}
