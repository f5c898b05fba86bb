/*
 * Tab icon for one activity, showing its sprite and name, a red point that mirrors the activity's
 * CanRecived flag, and a radio button carrying its index. Create instantiates the prefab under the
 * parent and applies the activity and index. Two broadcast commands refresh the red point: one
 * only when its Sid matches, the other for every icon.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ActivityIcon : CmdComponent
{
    [Header("活动图标")]
    [SerializeField]
    private UIImage m_icon = null;

    [Header("活动名字")]
    [SerializeField]
    private UIText m_name = null;

    [Header("领奖提示")]
    [SerializeField]
    private GameObject m_tip = null;

    [Header("活动按钮")]
    [SerializeField]
    private RadioButton m_radio = null;

    /// <summary>
    /// The RedPoint is created on first access at the upper-right anchor and reused afterwards.
    /// </summary>
    public RedPoint Tip
    {
        get
        {
            if (tip == null)
            {
                tip = RedPoint.Create(transform, IconAnchor.UpperRight, Vector2.zero);
            }

            return tip;
        }
    }

    private ActivityType activity;

    public ActivityType Activity
    {
        get
        {
            return activity;
        }

        private set
        {
            activity = value;
        }
    }

    private RedPoint tip = null;

    public RadioButton Radio
    {
        get
        {
            return m_radio;
        }
    }

    /// <summary>
    /// Reads and writes the m_tip object's active flag, which is separate from the lazily created
    /// red point.
    /// </summary>
    public bool HaveRecived
    {
        get
        {
            return m_tip.activeSelf;
        }

        set
        {
            m_tip.SetActive(value);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("Common_Activity_Update");

        this.RegistCmd("Common_Activity_UpdateAll");
    }

    /// <summary>
    /// With a null activity the sprite, name and red point are left untouched, but the radio index
    /// is still set.
    /// </summary>
    private void SetActivityType(ActivityType activity, int index)
    {
        Activity = activity;

        if (Activity != null)
        {
            UnityEngine.Debug.Log(Activity);

            m_icon.sprite = Activity.Icon;

            m_name.text = Activity.Name;

            Tip.Tip = Activity.CanRecived;
        }

        m_radio.Index = index;
    }

    public static ActivityIcon Create(Component parent, ActivityType activity, int index)
    {
        var iconItem = ResourceManager.Instance.InstantiateSync<GameObject>(
            "UPrefabs/Window/Activity/CommonActivity/ActivityIcon.prefab", parent.transform, false).GetComponent<ActivityIcon>();

        iconItem.SetActivityType(activity, index);

        return iconItem;
    }

    /// <summary>
    /// Both commands read Activity, so an icon made with a null activity ignores every broadcast.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (Activity == null)
        {
            return;
        }

        switch (cmd)
        {
            case "Common_Activity_Update":
                // Unboxing requires args[0] to be a boxed ushort exactly; an int throws
                // InvalidCastException.
                if (Activity.Sid == (ushort)args[0])
                {
                    Tip.Tip = Activity.CanRecived;
                }
                break;
            case "Common_Activity_UpdateAll":
                Tip.Tip = Activity.CanRecived;
                break;
        }
    }
}
