/*
 * Tracks which social window is open and reports it to the server as one status number: the
 * private chat id while one is open, otherwise STATUS_SOCIAL or STATUS_NONE. Every Active or
 * Disable call sends the status at once, then starts or stops a repeating timer that resends it
 * every INTERVAL seconds.
 */
using Core;

/// <summary>
/// 社交邮件的阅读状态：社交列表或私信窗口打开时，定时通知服务器当前的读取位置
/// </summary>
public class MailActiveUtils
{
    /// <summary>
    /// 社交列表打开（没有打开私信）
    /// </summary>
    public const int STATUS_SOCIAL = -1;
    /// <summary>
    /// 没有打开社交窗口
    /// </summary>
    public const int STATUS_NONE = -2;
    /// <summary>
    /// 定时通知间隔(秒)
    /// </summary>
    public const float INTERVAL = 10f;

    private static MailActiveUtils _instance;
    public static MailActiveUtils Instance
    {
        get
        {
            if (_instance == null)
                _instance = new MailActiveUtils();
            return _instance;
        }
    }

    private bool m_socialActive = false;
    private bool m_privateActive = false;
    /// <summary>
    /// Kept after DisablePrivateSocial, but read only while m_privateActive is true.
    /// </summary>
    private int m_privateID;
    /// <summary>
    /// 0 means no timer runs; any other value is the id to remove.
    /// </summary>
    private int m_timerID = 0;

    /// <summary>
    /// 当前读取位置：私信unit的id，或STATUS_SOCIAL、STATUS_NONE
    /// </summary>
    public int Status
    {
        get
        {
            if (m_privateActive)
                return m_privateID;
            // A private chat outranks the social list, e.g. both open with id 7 reports 7.
            return m_socialActive ? STATUS_SOCIAL : STATUS_NONE;
        }
    }

    public void ActiveSocial()
    {
        m_socialActive = true;
        UpdateStatus();
    }

    public void DisableSocial()
    {
        m_socialActive = false;
        UpdateStatus();
    }

    public void ActivePrivateSocial(int id)
    {
        m_privateActive = true;
        m_privateID = id;
        UpdateStatus();
    }

    public void DisablePrivateSocial()
    {
        m_privateActive = false;
        UpdateStatus();
    }

    /// <summary>
    /// 立即通知一次；有窗口打开时保持定时通知，全部关闭后停止
    /// </summary>
    private void UpdateStatus()
    {
        new RqtMailActive(Status).Exec();
        if (Status == STATUS_NONE)
        {
            if (m_timerID != 0)
            {
                TimerManager.Remove(m_timerID);
                m_timerID = 0;
            }
        }
        else if (m_timerID == 0)
        {
            // The timer reads Status each time it fires, so later changes are sent without a new
            // timer. No second timer is added while one runs.
            m_timerID = TimerManager.AddTimer(INTERVAL, delegate (float t)
            {
                new RqtMailActive(Status).Exec();
            }, false);
        }
    }
}
