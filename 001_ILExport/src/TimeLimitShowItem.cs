/*
 * Draws a time-limited activity as a banner or carousel picture showing its name, remark and
 * countdown. The four factories differ only in the prefab they load. Create also sets the icon
 * from the activity's Banner sprite. Awake subscribes to the server tick, and HandlerCmd redraws
 * the countdown on each tick. The countdown text key depends on whether the activity is open, and
 * the time is the activity's Time minus the current server UTC.
 */
using UnityEngine;
using Core;

/// <summary>
/// 限时展示
/// </summary>
public class TimeLimitShowItem : CmdComponent {
    [SerializeField]
    private UIImage m_icon = null;
    [SerializeField]
    private UIText m_time = null;
    [SerializeField]
    private UIText m_name = null;
    [SerializeField]
    private UIText m_remarkName = null;
    private TimeLimitData data = null;
    public TimeLimitData Data
    {
        get { return data; }
        set
        {
            data = value;
            // The display is redrawn on every assignment, and it reads data directly.
            UpdateDisplay();
        }
    }
    /// <summary>
    /// 更新展示
    /// </summary>
    private void UpdateDisplay()
    {
        m_name.text = data.Name;
        m_remarkName.text = data.RemarkName;
        UpdateTime();
    }

    protected override void Awake()
    {
        base.Awake();
        // The subscription is made in Awake, so it already exists while InstantiateSync is still
        // returning, before any factory sets Data.
        this.RegistCmd(CMDDef.ServerTime);
    }
    /// <summary>
    /// 更新倒计时
    /// </summary>
    private void UpdateTime()
    {
        // For example, a Time of 1000 and a ServerUTC of 400 give 600 to format. Nothing here
        // clamps negative values.
        m_time.text = Language.Trans(data.Open ? "##8763" : "##8764", StringFormat.TimeFormat(this.data.Time - ServerDateSync.Instance.ServerUTC));
    }


    /// <summary>
    /// 创建一个轮播图模板
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static TimeLimitShowItem Create(TimeLimitData data)
    {
        // No parent is given, so the caller must place the new object in the hierarchy.
        TimeLimitShowItem component = ResourceManager.Instance.InstantiateSync("UPrefabs/Window/Activity/FixedActivity/Banner/TurnPhotoComponent.prefab").GetComponent<TimeLimitShowItem>();
        component.Data = data;
        // Only this factory sets the icon, and it uses the activity's Banner sprite.
        component.m_icon.sprite = data.Banner;
        return component;
    }
    /// <summary>
    /// 创建第一种展示模式
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static TimeLimitShowItem CreateBanner1(TimeLimitData data)
    {
        TimeLimitShowItem component = ResourceManager.Instance.InstantiateSync("UPrefabs/Window/Activity/FixedActivity/Banner/Banner01.prefab").GetComponent<TimeLimitShowItem>();
        component.Data = data;
        return component;
    }
    /// <summary>
    /// 第二种展示模式
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static TimeLimitShowItem CreateBanner2(TimeLimitData data)
    {
        TimeLimitShowItem component = ResourceManager.Instance.InstantiateSync("UPrefabs/Window/Activity/FixedActivity/Banner/Banner02.prefab").GetComponent<TimeLimitShowItem>();
        component.Data = data;
        return component;
    }
    /// <summary>
    /// 第三种展示模式
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static TimeLimitShowItem CreateBanner3(TimeLimitData data)
    {
        TimeLimitShowItem component = ResourceManager.Instance.InstantiateSync("UPrefabs/Window/Activity/FixedActivity/Banner/Banner03.prefab").GetComponent<TimeLimitShowItem>();
        component.Data = data;
        return component;
    }
    /// <summary>
    /// 获取模板RectTransform
    /// </summary>
    /// <returns></returns>
    public RectTransform GetRectTransform()
    {
        // The "as" cast gives null if the object's transform is not a RectTransform.
        return this.transform as RectTransform;
    }
    /// <summary>
    /// 命令处理
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.ServerTime)
        {
            UpdateTime();
        }
    }
}
