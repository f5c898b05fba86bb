/*
 * One day tab of a seven-day activity. Create instantiates it, and SetData stores the activity sid
 * and day, writes the label, maps the day to a radio index, and reads the red-point tip and lock
 * state from the activity. Awake registers two commands. An update for a single activity refreshes
 * the tab only when its sid matches. An update-all command always refreshes.
 */
using UnityEngine;
using Core;

public class SevenDayRadioBtn : CmdComponent
{
    [Header("按钮")]
    [SerializeField]
    private RadioButton m_radio = null;
    [SerializeField]
    [Header("时间")]
    UIText m_time = null;
    [SerializeField]
    [Header("锁")]
    GameObject m_lock = null;
    ushort activitySid = 0;
    int day = 0;

    public int Index
    {
        get
        {
            return m_radio.Index;
        }
    }
    /// <summary>
    /// Created lazily on first access of Tip, anchored at the upper right of this tab.
    /// </summary>
    RedPoint tip = null;
    public RedPoint Tip
    {
        get
        {
            if (tip == null)
                tip = RedPoint.Create(transform, IconAnchor.UpperRight);
            return tip;
        }
    }

    public bool Lock
    {
        get
        {
            return m_lock.activeSelf;
        }
        set
        {
            m_lock.SetActive(value);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Common_Activity_Update");
        this.RegistCmd("Common_Activity_UpdateAll");
    }

    public void SetData(ushort sid, int day)
    {
        activitySid = sid;
        m_time.text = Language.Trans("##8600", day);
        this.day = day;
        // Days start at 1 and radio indexes at 0, so day 1 maps to index 0.
        m_radio.Index = (day - 1);
        UpdateTipCount();
    }

    void UpdateTipCount()
    {
        // Expects the activity to exist under this sid; the lookup result is used without a null
        // check.
        SevenDays sevenDays = Player.Instance.CommonActivityMgr.GetActivity<SevenDays>(activitySid);
        Tip.Tip = sevenDays.GetTip(m_radio.Index);
        // The tab is locked while the activity's day is behind this tab: at Day 3, tab 5 is locked
        // and tab 3 is open.
        Lock = sevenDays.Day < day;
    }

    public static SevenDayRadioBtn Create(Transform parent, int day, ushort sid)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/SevenDays/SevenDayRadioBtn.prefab", parent, false);
        SevenDayRadioBtn sb = go.GetComponent<SevenDayRadioBtn>();
        sb.SetData(sid, day);
        return sb;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Common_Activity_Update")
        {
            // The first argument must be a boxed ushort; any other boxed type makes this unboxing
            // throw InvalidCastException.
            ushort sid = (ushort)args[0];
            if (sid == activitySid)
            {
                UpdateTipCount();
            }
        }
        if (cmd == "Common_Activity_UpdateAll")
            UpdateTipCount();
    }
}
