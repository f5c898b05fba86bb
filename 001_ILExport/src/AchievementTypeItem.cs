/*
 * Header row for one achievement MissionType, showing its name, icon, completed and total counts
 * with a progress bar, a tip marker and open/close images. Create instantiates the prefab, assigns
 * Type, which redraws at once, and stores the click callback. Button clicks return the item
 * through that callback. The row also listens for "AchievementRefresh" itself and redraws on every
 * such broadcast, whatever the achievement's type.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class AchievementTypeItem : CmdComponent
{
    [SerializeField]
    private UIText m_name = null;

    [SerializeField]
    private UIImage m_icon = null;

    [SerializeField]
    private UIButton m_button = null;

    [SerializeField]
    private UIImage m_open = null;

    [SerializeField]
    private UIImage m_close = null;

    [SerializeField]
    private GameObject m_tip = null;

    [SerializeField]
    private UIText m_value = null;

    [SerializeField]
    private ProgressBar progress = null;

    public RectTransform RectT { get; private set; }

    private CallBack<AchievementTypeItem> CallBack;

    private MissionType _type;

    public MissionType Type
    {
        get
        {
            return _type;
        }

        set
        {
            _type = value;

            UpdateDisplay();
        }
    }

    protected override void Awake()
    {
        base.Awake();

        m_button.onClick.AddListener(() =>
        {
            // Reads CallBack at click time, so the listener added in Awake works once Create
            // assigns it; before that a click does nothing.
            CallBack?.Invoke(this);
        });

        this.RegistCmd("AchievementRefresh");

        RectT = this.transform as RectTransform;
    }

    private void UpdateDisplay()
    {
        m_name.text = Type.Name;

        var icon = Type.Icon;
        if (icon != null)
        {
            m_icon.sprite = icon;
        }

        // value[0] is the completed count and value[1] the total; equal counts choose the
        // completed text, and 3 of 4 fills the bar to 0.75.
        var value = Player.Instance.AchievementMgr.GetCount((byte)Type.Sid);
        m_value.text = Language.Trans(value[0] == value[1] ? "##8223" : "##8224", value[0], value[1]);
        progress.Percent = ((float)value[0]) / value[1];

        ShowPoint(Player.Instance.AchievementMgr.HaveCompleted((byte)Type.Sid));
    }

    /// <summary>
    /// Recomputes everything from AchievementMgr rather than from the passed achievement.
    /// </summary>
    public void Refresh(Achievement achievement)
    {
        UpdateDisplay();
    }

    public void ShowPoint(bool show)
    {
        m_tip.SetActive(show);
    }

    public void ShowOpen(bool show)
    {
        // true hides m_open and shows m_close; false does the reverse.
        m_open.gameObject.SetActive(!show);

        m_close.gameObject.SetActive(show);
    }

    public static AchievementTypeItem Create(Transform parent, MissionType type, CallBack<AchievementTypeItem> call)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Achievement/AchievementTypeItem.prefab", null, false);

        var item = go.GetComponent<AchievementTypeItem>();
        item.transform.SetParent(parent, false);

        // The Type setter redraws immediately, before CallBack is stored.
        item.Type = type;
        item.CallBack = call;

        return item;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "AchievementRefresh":
                // A direct cast, so a non-Achievement argument throws InvalidCastException.
                Refresh((Achievement)args[0]);
                break;
        }
    }
}
