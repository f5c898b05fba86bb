using Core;

/// <summary>
/// 邮件基类：邮件头(id,时间,是否已读,标题)与正文
/// </summary>
public class BaseMail
{
    protected int m_id;             //邮件id
    protected MailType m_type;      //所属分组
    protected int m_unitID;         //所属unit
    protected int m_date;           //发送时间
    protected string m_title;       //标题
    protected string m_message;     //正文
    protected string m_icon;        //图标

    /// <summary>
    /// 邮件id
    /// </summary>
    public int ID { get { return m_id; } }

    /// <summary>
    /// 所属分组类型
    /// </summary>
    public MailType Type { get { return m_type; } }

    /// <summary>
    /// 所属unit的id
    /// </summary>
    public int UnitID { get { return m_unitID; } }

    /// <summary>
    /// 发送时间
    /// </summary>
    public int Date { get { return m_date; } }

    public virtual string Title { get { return m_title; } }

    public virtual string Message { get { return m_message; } }

    public virtual string Icon { get { return m_icon; } }

    /// <summary>
    /// 是否已读
    /// </summary>
    public bool Readed { get; set; }

    /// <summary>
    /// 是否已获取正文
    /// </summary>
    public bool IsIntact { get; protected set; }

    /// <summary>
    /// 列表中是否选中
    /// </summary>
    public bool IsSelect { get; set; }

    /// <summary>
    /// 是否为新加入unit的邮件（列表只追加这些邮件）
    /// </summary>
    public bool IsNewAdd { get; set; }

    public BaseMail(MailType type, int unitid)
    {
        m_type = type;
        m_unitID = unitid;
        m_title = "";
        m_message = "";
        // Subclasses override Icon instead of changing m_icon.
        m_icon = "icon_mail_system";
    }

    /// <summary>
    /// 邮件日期显示，十小时内显示完整时间
    /// </summary>
    public string GetDate()
    {
        // 60 * 60 * 10 = 36000 seconds, the ten-hour window for showing the full time.
        return Number2StringUtils.Time2PossibleDate(m_date, 60 * 60 * 10);
    }

    /// <summary>
    /// 邮件头：id(int),时间(int),是否已读(bool),标题(string)
    /// </summary>
    protected void HeadBytesRead(ByteArray data)
    {
        // The read order must match the header layout exactly. A field out of place shifts every
        // read after it.
        m_id = data.ReadInt32();
        m_date = data.ReadInt32();
        Readed = data.ReadBoolean();
        m_title = data.ReadUTF8();
    }

    /// <summary>
    /// 列表中的邮件（只有邮件头）
    /// </summary>
    public virtual BaseMail BytesRead(ByteArray data)
    {
        HeadBytesRead(data);
        return this;
    }

    /// <summary>
    /// 完整邮件：邮件头+正文(string)
    /// </summary>
    public virtual BaseMail ContentBytesRead(ByteArray data)
    {
        // This does not call BytesRead. Each subclass has to append its own fields in both
        // overrides.
        HeadBytesRead(data);
        m_message = data.ReadUTF8();
        // Only the full read sets IsIntact. After a list read the body stays the empty string set
        // in the constructor.
        IsIntact = true;
        return this;
    }
}
