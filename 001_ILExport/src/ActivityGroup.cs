/*
 * Runs the main-scene activity entry: the event, world-event, gift and first-recharge buttons,
 * plus two countdown labels. At start, and on each Activity_TimeLimit_Get, bossData is rebuilt
 * from the open time-limited activities. Update rotates the event icon through that list, and each
 * rotation calls UpdateTime to refresh both countdowns. HandlerCmd updates the red point, the
 * first-recharge button and the gift end time. The rotation fields are static, so the icon cycle
 * carries on across recreated instances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// 主场景活动入口
/// </summary>
public class ActivityGroup : CmdComponent
{
    /// <summary>
    /// On the first pass through the list the icon switches every shortTime seconds, and after that
    /// every longTime seconds.
    /// </summary>
    const float shortTime = 10.0f;
    const float longTime = 30.0f;
    static int eventIndex = 0;
    static float eventDuration = 0.0f;
    static bool eventFirstLoop = true;
    #region UI变量
    [SerializeField]
    protected UIButton btnWorldEvent = null;
    [SerializeField]
    protected UIButton btnEvent = null;
    [SerializeField]
    protected UIButton btnGift = null;
    [SerializeField]
    protected UIButton btnFirstRecharge = null;
    [SerializeField]
    protected UIImage eventIcon = null;
    [SerializeField]
    protected UIText eventTime = null;
    [SerializeField]
    protected UIText giftTime = null;
    [SerializeField]
    protected Sprite bossSprite = null;
    #endregion

    List<TimeLimitData> bossData = new List<TimeLimitData>();

    /// <summary>
    /// End time of the fast gift in server UTC seconds, set on Pay_GetGiftData. While it stays 0
    /// the countdown comes out negative, so the first UpdateTime triggers a gift Refresh.
    /// </summary>
    int time = 0;
    /// <summary>
    /// Once set, the gift label shows the fixed ##8767 text until Pay_GetGiftData supplies an end
    /// time later than the server time.
    /// </summary>
    bool refreshGift = false;

    void Start()
    {
        this.RegistCmd(CMDDef.Common_Activity_Update);
        this.RegistCmd(CMDDef.Common_Activity_UpdateAll);
        this.RegistCmd(CMDDef.Activity_TimeLimit_Get);
        this.RegistCmd(CMDDef.Pay_GetGiftData);
        this.RegistCmd(CMDDef.ServerTime);
        RedPointEx redPoint = RedPointEx.Get(btnEvent.gameObject, new Vector3(1, 0.5f, -20), new Vector3(1, 0.5f, -15));
        redPoint.EnablePoint = Player.Instance.CommonActivityMgr.CanRecived;
        // The first-recharge button is shown only while main state 127 reads 0.
        btnFirstRecharge.gameObject.SetActive(Player.Instance.MainState.GetState(127) == 0);

        InitData();
    }

    void InitData()
    {
        InitBossData(Player.Instance.FixedActivityMgr.GetDatas());
        if (bossData.Count > 0)
        {
            // The static index may be left over from a longer list in an earlier instance, so it
            // is reset before indexing.
            if (eventIndex < 0 || eventIndex >= bossData.Count)
            {
                eventIndex = 0;
            }
            eventIcon.sprite = bossData[eventIndex].Type == 0 ? bossSprite : bossData[eventIndex].Icon;
        }
        //每次创建都查询快速秒杀礼包
        if (Player.Instance.PayGiftManager.GetFastGift() == null)
        {
            Player.Instance.PayGiftManager.Refresh();
        }

        // Set to -1 so that the first rotation in Update increments it to 0.
        eventIndex = -1;
    }

    void InitBossData(List<TimeLimitData> list)
    {
        bossData.Clear();
        bool has = false;
        if (list != null)
        {
            foreach(var p in list)
            {
                if(p.Open)
                {
                    //只能有一个世界boss
                    if (p.Type == 1 || p.Type == 2)
                    {
                        if (has)
                        {
                            continue;
                        }
                        has = true;
                    }
                    bossData.Add(p);
                }
            }
        }
        // Setting the timer to longTime makes it at least the threshold, so the next Update
        // rotates at once and refreshes the countdowns.
        eventDuration = longTime;
    }

    void Update()
    {
        if (bossData != null)
        {
            eventDuration += Time.deltaTime;
            float time = longTime;
            if (eventFirstLoop)
            {
                time = shortTime;
                // Clearing the flag once the last index has been shown ends the short interval for
                // good, since the flag is static. With 3 entries, the icon changes every 10 s
                // until index 2 is shown, then every 30 s.
                if (eventIndex == bossData.Count - 1)
                {
                    eventFirstLoop = false;
                }
            }
            if (eventDuration >= time)
            {
                // With an empty list the timer keeps growing and Update never calls UpdateTime.
                // The labels then change only on a ServerTime command.
                if (bossData.Count > 0)
                {
                    eventDuration = 0;
                    if (bossData.Count == 1)
                    {
                        //显示boss
                        eventIcon.sprite = bossData[0].Type == 0 ? bossSprite : bossData[0].Icon;
                    }
                    else
                    {
                        //动态图标
                        eventIndex++;
                        eventIndex = eventIndex % bossData.Count;
                        // A type 2 entry is stepped over by one more index. With entries A, B
                        // (type 2), C and the index at 0, the next shown is C at index 2.
                        if (bossData[eventIndex].Type == 2)
                        {
                            eventIndex++;
                            eventIndex = eventIndex % bossData.Count;
                        }
                        // Type 0 entries use the shared boss sprite. All others use their own
                        // icon.
                        eventIcon.sprite = bossData[eventIndex].Type == 0 ? bossSprite : bossData[eventIndex].Icon;
                    }
                    UpdateTime();
                }
            }
        }
    }

    void UpdateTime()
    {
        //礼包刷新
        if(!refreshGift)
        {
            int seconds = time - ServerDateSync.Instance.ServerUTC;
            if (seconds < 0)
            {
                seconds = -1;
                refreshGift = true;
                Player.Instance.PayGiftManager.Refresh();
                giftTime.text = Language.Trans("##8767");
            }
            else
            {
                giftTime.text = StringFormat.TimeFormat(seconds);
            }
        }
        else
        {
            giftTime.text = Language.Trans("##8767");
        }

        if (bossData.Count > 0)
        {
            // A single entry always uses index 0. Otherwise the current index is used, falling
            // back to 0 when it is out of range, for example -1 right after InitData.
            int index = bossData.Count == 1 ? 0 : eventIndex < 0 || eventIndex >= bossData.Count ? 0 : eventIndex;
            int t = bossData[index].Time - ServerDateSync.Instance.ServerUTC;
            eventTime.text = StringFormat.TimeFormat(t);
        }
        else
        {
            // With no open activity, the icon falls back to the boss sprite and the time label to
            // the ##8662 text.
            eventIcon.sprite = bossSprite;
            eventTime.text = Language.Trans("##8662");
        }
    }

    public void ButtonWorldEventClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TimeLimitWindow);
    }

    public void ButtonEventClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.ActivityCommonWindow);
    }

    public void ButtonGiftClick()
    {
        //暂时默认为快速秒杀礼包
        UIManager.Instance.ShowWindow(WINDOW_DEF.PayGiftWindow);
    }
    public void ButtonFirstRechargeClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.ActivityCommonWindow, FirstRecharge.ActivitySid);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.Common_Activity_Update)
        {
            RedPointEx redPoint = RedPointEx.Get(btnEvent.gameObject, new Vector3(1, 0.5f, -20), new Vector3(1, 0.5f, -15));
            redPoint.EnablePoint = Player.Instance.CommonActivityMgr.CanRecived;
            // args[0] must be a boxed ushort, because unboxing any other integer type throws
            // InvalidCastException.
            if ((ushort)args[0] == FirstRecharge.ActivitySid)
            {
                btnFirstRecharge.gameObject.SetActive(Player.Instance.MainState.GetState(127) == 0);
            }
        }
        else if (cmd == CMDDef.Common_Activity_UpdateAll)
        {
            RedPointEx redPoint = RedPointEx.Get(btnEvent.gameObject, new Vector3(1, 0.5f, -20), new Vector3(1, 0.5f, -15));
            redPoint.EnablePoint = Player.Instance.CommonActivityMgr.CanRecived;
        }
        else if (cmd == CMDDef.Activity_TimeLimit_Get)
        {
            // An argument that is not a List<TimeLimitData> becomes null through "as", and
            // InitBossData then just empties the list.
            InitBossData(args[0] as List<TimeLimitData>);
        }
        else if (cmd == CMDDef.ServerTime)
        {
            UpdateTime();
        }
        else if (cmd == CMDDef.Pay_GetGiftData)
        {
            // The end time is reset first, so a missing gift leaves it at 0. refreshGift is
            // cleared only when the new end time is still in the future, which lets the countdown
            // resume.
            time = 0;
            PayGift gift = Player.Instance.PayGiftManager.GetFastGift();
            if (gift != null)
            {
                time = gift.EndTime;
                if(time > ServerDateSync.Instance.ServerUTC)
                {
                    refreshGift = false;
                }
            }
        }
    }
}
