/*
 * Keeps one configured mail column and the mails fetched for it, combining server status notices
 * with the local list. SetStatus stores the server's new-mail flag and unread count until
 * RequstMailsBytesRead appends mails and OnMailsAdded clears that flag and marks the unit loaded.
 * After that, counts come from the local list. Delete, read and claim calls change the list or
 * mail flags, then dispatch update commands. Init must run first, because it creates the list
 * every other member reads.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 邮件unit（邮件分组中的一栏），配置表中的每一行是一个unit；
/// 行的class列决定unit的类型（战斗、采集、NPC等），unit自己解析其邮件
/// </summary>
public class MailUnit : BaseConfig<MailUnit, MailUnitFactory>
{
    protected byte t_type;                  //所属邮件分组(MailType)
    protected readonly string t_title;      //标题(语言id)
    protected readonly string t_icon;       //图标
    protected readonly string t_info;       //说明(语言id)

    /// <summary>
    /// 显示分组 0:普通分组 1:特殊分组
    /// </summary>
    public readonly int showgroup;

    protected int m_id;
    protected List<BaseMail> m_mails;
    /// <summary>
    /// Cleared by OnMailsAdded, so from then on AnyNew depends only on the fetched mails.
    /// </summary>
    protected bool m_anyNew;        //服务器通知有新邮件
    /// <summary>
    /// Used by UnreadCount only while m_loaded is still false.
    /// </summary>
    protected int m_unreadCount;    //服务器通知的未读数量
    protected bool m_loaded;        //是否已取得邮件

    /// <summary>
    /// unit标识
    /// </summary>
    public int ID { get { return m_id; } }

    public MailType Type { get { return (MailType)t_type; } }

    public virtual string Title { get { return Language.Trans("##" + t_title); } }

    public virtual string Icon { get { return t_icon; } }

    public virtual string Info { get { return Language.Trans("##" + t_info); } }

    /// <summary>
    /// 列表中是否选中
    /// </summary>
    public bool IsSelect { get; set; }

    /// <summary>
    /// 是否有新邮件：服务器通知有新邮件，或已取得的邮件中有未读或未领取附件的
    /// </summary>
    public bool AnyNew
    {
        get
        {
            // The server flag wins. Otherwise any unread mail, or any AwardMail whose NoDrawed is
            // still true, counts. For example, two read mails, one an AwardMail with NoDrawed
            // true, give true.
            if (m_anyNew)
                return true;
            for (int i = 0; i < m_mails.Count; i++)
            {
                if (!m_mails[i].Readed || (m_mails[i] is AwardMail && (m_mails[i] as AwardMail).NoDrawed))
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 未读数量：取得邮件之前为服务器通知的数量，之后为已取得邮件中未读的数量
    /// </summary>
    public int UnreadCount
    {
        get
        {
            // Example: SetStatus(true, 5) with no load yet returns 5. After loading three mails
            // with one read, it returns 2. Unclaimed attachments on read mails are not counted
            // here.
            if (!m_loaded)
                return m_unreadCount;
            int count = 0;
            for (int i = 0; i < m_mails.Count; i++)
            {
                if (!m_mails[i].Readed)
                    count++;
            }
            return count;
        }
    }

    public override void Init()
    {
        base.Init();
        m_id = Sid;
        m_mails = new List<BaseMail>();
    }

    public List<BaseMail> GetMails()
    {
        return m_mails;
    }

    public bool IsEmpty()
    {
        return m_mails.Count == 0;
    }

    /// <summary>
    /// 已取得邮件的最大id，没有邮件为0（请求邮件时从此id之后取）
    /// </summary>
    public int GetMaxID()
    {
        // Starting from 0, an empty unit returns 0 and ids of 0 or below never raise the maximum.
        int max = 0;
        for (int i = 0; i < m_mails.Count; i++)
        {
            if (m_mails[i].ID > max)
                max = m_mails[i].ID;
        }
        return max;
    }

    /// <summary>
    /// 服务器通知的unit状态
    /// </summary>
    public void SetStatus(bool anyNew, int unreadCount)
    {
        m_anyNew = anyNew;
        m_unreadCount = unreadCount;
        CMDCenter.DispatchCmd(CMDDef.Mail_UnitNewStatusUpdate, this);
    }

    /// <summary>
    /// 请求到的邮件：数量(byte)+邮件...
    /// </summary>
    public virtual void RequstMailsBytesRead(ByteArray data)
    {
        // The count is one byte, so a reply holds at most 255 mails. Each one is read as an
        // AwardMail whatever the unit type, and appended without checking for an id already
        // present.
        byte len = data.ReadUInt8();
        for (int i = 0; i < len; ++i)
        {
            BaseMail mail = new AwardMail(Type, ID).BytesRead(data);
            mail.IsNewAdd = true;
            m_mails.Add(mail);
        }
        OnMailsAdded();
    }

    /// <summary>
    /// 邮件取得后：服务器的新邮件通知已处理
    /// </summary>
    protected void OnMailsAdded()
    {
        m_anyNew = false;
        m_loaded = true;
        // Mail_UnitInit goes through the asynchronous dispatch with a 0 delay argument, while the
        // count update uses the direct dispatch.
        CMDCenter.DispatchAsynCmd(CMDDef.Mail_UnitInit, 0f, this);
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    public void DeleteMails(List<BaseMail> mails)
    {
        for (int i = 0; i < mails.Count; i++)
        {
            // List.Remove drops only the first matching entry and ignores mails not in the unit.
            // The whole given list is still sent with Mail_Delete.
            m_mails.Remove(mails[i]);
        }
        CMDCenter.DispatchCmd(CMDDef.Mail_Delete, mails);
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }

    /// <summary>
    /// 邮件已读
    /// </summary>
    public void SetReadMails(List<BaseMail> mails)
    {
        for (int i = 0; i < mails.Count; i++)
        {
            mails[i].Readed = true;
        }
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }

    /// <summary>
    /// 附件已领取（领取同时已读）
    /// </summary>
    public void SetGetAwardMails(List<AwardMail> mails)
    {
        for (int i = 0; i < mails.Count; i++)
        {
            // Claiming also marks the mail read, so these mails stop counting in both UnreadCount
            // and AnyNew.
            mails[i].Readed = true;
            mails[i].NoDrawed = false;
        }
        CMDCenter.DispatchCmd(CMDDef.Mail_Drawed, mails);
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }
}
