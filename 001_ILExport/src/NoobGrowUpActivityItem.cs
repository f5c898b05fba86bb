/*
 * Shows one target row of a growth activity: its title, progress, award icons, and a button or tip
 * chosen by the target's state. Assigning ActivityTarget, as Create does, rebuilds the text and
 * icons and then calls SetState, which lights the icons it just built. Both buttons are wired in
 * Awake. Each first checks whether the activity fetched with argument 0 has been bought, and
 * otherwise only shows the ##8665 tip.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoobGrowUpActivityItem : CmdComponent {
    [Header("目标标题")]
    [SerializeField]
    private UIText m_title = null;

    [Header("目标值")]
    [SerializeField]
    private UIText m_value = null;

    [SerializeField]
    [Header("目标按钮")]
    private UIButton m_reciveBtn = null;

    [Header("前往按钮")]
    [SerializeField]
    private UIButton m_goBtn = null;

    [Header("提示文字")]
    [SerializeField]
    private GameObject m_tip = null;

    [Header("奖励容器")]
    [SerializeField]
    private RectTransform award_panel = null;

    private List<ActivityAwardIcon> icons = null;
    private NoobGrowUpTarget activityTarget;

    public byte State;

    public NoobGrowUpTarget ActivityTarget
    {
        get
        {
            return activityTarget;
        }
        set
        {
            // Setting the target redraws the whole row at once, so a new target never keeps the
            // previous awards.
            activityTarget = value;
            UpdateDisplay();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_reciveBtn.onClick.AddListener(OnClickRecived);
        m_goBtn.onClick.AddListener(OnClickGo);
    }

    private void UpdateDisplay()
    {
        m_title.text = Core.Language.Trans("##8661", activityTarget.target);
        m_value.text = Core.Language.Trans("##8223", activityTarget.Value, activityTarget.target);
        // Old award icons are removed and the icons list is replaced, so SetState lights only the
        // current target's icons.
        UIUtils.ClearAll(award_panel);
        List<IDataDisplayIcon> awards = activityTarget.Award.GetAllAward();
        icons = new List<ActivityAwardIcon>();
        foreach (IDataDisplayIcon a in awards)
        {
            icons.Add(ActivityAwardIcon.Create(award_panel, a, 0.5f));
        }
        SetState();
    }

    public void SetState()
    {
        // For each of the three states exactly one of the receive button, go button and tip is
        // shown; any other state hides all three.
        bool recived = activityTarget.State == ActivityItemState.CanRecived;
        bool noRecived = activityTarget.State == ActivityItemState.NoRecived;
        bool Recived = activityTarget.State == ActivityItemState.Recived;
        m_reciveBtn.gameObject.SetActive(recived);
        m_goBtn.gameObject.SetActive(noRecived);
        m_tip.SetActive(Recived);

        bool Light = Player.Instance.CommonActivityMgr.GetActivity<NoobGrowUp>(activityTarget.ActivitySid).Buy;
        foreach (ActivityAwardIcon i in icons)
        {
            // Icons are lit only when the award can be received and the activity has been bought.
            i.Light = (recived && Light);
        }
    }

    public void SetGray(bool gray)
    {
        m_reciveBtn.SetGray(gray);
        m_goBtn.SetGray(gray);
        // Only the go button's interactable flag follows gray; the receive button is just tinted.
        m_goBtn.interactable = !gray;
    }

    private void OnClickRecived()
    {
        if (CheckBuy())
            new RqtGetGrowup(ActivityTarget.Sid).Exec();
        else
            TipsCoontrol.Show(Language.Trans("##8665"),TipType.TWO);
    }

    private void OnClickGo()
    {
        if (CheckBuy())
        {
            // Closes every window before jumping to the Upgrade page of the center base.
            UIManager.Instance.CloseAllWindows();
            HintUtils.ToBuilding_CenterBase(CenterbaseWindow.PageIndex.Upgrade, false);
        }
        else
            TipsCoontrol.Show(Language.Trans("##8665"),TipType.TWO);
    }

    private bool CheckBuy()
    {
        NoobGrowUp activity = Player.Instance.CommonActivityMgr.GetActivity<NoobGrowUp>(0);
        if (!activity.Buy)
        {
            return false;
        }
        return true;
    }


    public static NoobGrowUpActivityItem Create(Component parent, NoobGrowUpTarget target, int value)
    {
        GameObject root = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/NoobGrowUp/NoobGrowUpActivity_Item.prefab", parent.transform, false);
        NoobGrowUpActivityItem item = root.GetComponent<NoobGrowUpActivityItem>();
        item.ActivityTarget = target;
        // Overwrites the progress text set by the setter, showing the passed value instead of the
        // target's own Value.
        item.m_value.text = Core.Language.Trans("##8223", value, target.target);
        return item;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
       
    }
}
