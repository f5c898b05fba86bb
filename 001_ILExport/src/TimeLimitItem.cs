/*
 * Draws one list entry for a time-limited activity, either a world boss or a fixed activity.
 * Setting Data fills the icon, names and state markers and the countdown. Start subscribes to the
 * server tick, and HandlerCmd redraws the countdown on each tick. A click first passes the
 * activity type to the optional callback. It then opens the boss window, or the fixed-activity
 * window if the award data is loaded, or else asks the server for the activity.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 限时活动item
/// </summary>
public class TimeLimitItem : CmdComponent {

    [SerializeField]
    private UIImage icon_Img = null;
    [SerializeField]
    private UIText name_Text = null;
    [SerializeField]
    private UIText subName_Text = null;
    [SerializeField]
    private UIText time_Text = null;
    [SerializeField]
    private UIImage m_bg = null;
	[SerializeField]
	private GameObject m_uncoming = null;
    [SerializeField]
    private GameObject m_beatObj = null;
    [SerializeField]
    private GameObject m_fire = null;
    private const byte Boss = 0;//类型    

    private TimeLimitData data;
    /// <summary>
    /// This holds the text key for the countdown. It is chosen in UpdateData from the Open flag, so
    /// open activities use the white key and the others use the red key.
    /// </summary>
    private string timeKey = string.Empty;
    private CallBack<byte> call = null;

    /// <summary>
    /// 当前活动的开始或结束时间
    /// </summary>
    private int aix;
    public int Time
    {
        get { return aix; }
        private set { aix = value; }
    }

    public TimeLimitData Data
    {
        get { return data; }
        set
        {
            data = value;
            UpdateData();
        }
    }

    /// <summary>
    /// 注册倒计时
    /// </summary>
    private void Start()
    {
        this.RegistCmd(CMDDef.ServerTime);
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    private void UpdateData()
    {
        icon_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(data.t_icon);
        name_Text.text = data.Name;
        subName_Text.text = data.RemarkName;
        timeKey = data.Open ? "##White" : "##Red"; 
        // The target time is copied here so each tick reads only the cached value.
        Time = data.Time;
        // Beaten activities get a grey background and the beaten marker. Upcoming ones show the
        // upcoming marker.
        m_bg.SetGray(data.State == TimeLimitData.LimitState.Beat);
        m_uncoming.SetActive(data.State == TimeLimitData.LimitState.Uncoming);
        m_beatObj.SetActive(data.State == TimeLimitData.LimitState.Beat);
        // The fire effect shows only for a boss activity that is open.
        m_fire.gameObject.SetActive(data.State == TimeLimitData.LimitState.Open && data is LimitBossData);
        UpdateTime();
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    private void UpdateTime()
    {
        // A tick may arrive before Data has been set, so this returns until there is data.
        if (data == null) return;
        int currentUTC = Time - ServerDateSync.Instance.ServerUTC;
        string timeStr = StringFormat.TimeFormat(currentUTC);
        time_Text.text = Language.Trans(timeKey, timeStr);
    }
    /// <summary>
    /// 点击任务item
    /// </summary>
    public void ItemOnClick()
    {
        if (call != null)
            call(data.Type);
        if (data is LimitBossData)
        {
            MapWorldBossWindow.ShowWorldBoosWindow(data.Sid, (data as LimitBossData).TypeSid);
        }
        else
        {
            FixedActivityData activityData = data as FixedActivityData;
            // Anything that is not a fixed activity with loaded award data is fetched from the
            // server by Sid instead of opening the window.
            if (activityData == null || activityData.FixedAward == null)
            {
                NetGetFixedActivity netGet = new NetGetFixedActivity(data.Sid);
                netGet.Exec();
            }
            else
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.FixedActivityWindow, activityData);
            }
        }
    }

    /// <summary>
    /// 生成模版
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static TimeLimitItem Create(Transform parent, TimeLimitData data, CallBack<byte> call)
    {
        TimeLimitItem component = ResourceManager.Instance.InstantiateSync("UPrefabs/Window/Activity/TimeLimit_Item.prefab",parent).GetComponent<TimeLimitItem>();
        // Data is set before the callback, so the display is filled straight away while the
        // callback is still null.
        component.Data = data;
        component.call = call;
        return component;
    }

    /// <summary>
    /// 处理命令
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            // Other commands are ignored, and the base handler is not called.
            case CMDDef.ServerTime:UpdateTime();
                break;
        }
    }
}
