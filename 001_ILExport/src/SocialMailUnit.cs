/*
 * Represents one conversation. It holds a summary (title, icon, last message, its date and the
 * unread count) that BytesRead reads from the group listing. It also holds the messages
 * themselves, added by RequstMailsBytesRead when fetched or by AddMail after the player's own
 * send. Both routes pass through UpdateLast, which moves the summary onto a message only if it is
 * not older and then raises Mail_UnitInfoUpdate.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 社交unit：与一个玩家的私信（id为对方玩家id，id为0是军团邮件）
/// </summary>
public class SocialMailUnit : MailUnit
{
    protected string m_title;   //对方名字
    protected string m_icon;    //对方头像（军团邮件为军团旗帜）
    protected string m_info;    //最后一条邮件
    protected int m_date;       //最后一条邮件的时间

    public override string Title { get { return m_title; } }

    public override string Icon { get { return m_icon; } }

    public override string Info { get { return m_info; } }

    /// <summary>
    /// 最后一条邮件的时间
    /// </summary>
    public int Date { get { return m_date; } }

    public SocialMailUnit()
    {
        // The other constructor chains to this one, so every unit has a type and a mail list.
        t_type = (byte)MailType.Social;
        m_mails = new List<BaseMail>();
    }

    public SocialMailUnit(int id, string title, string icon) : this()
    {
        m_id = id;
        m_title = title;
        m_icon = icon;
        // A new local conversation has no last message yet, so the summary text starts empty.
        m_info = "";
    }

    /// <summary>
    /// unit信息：id(int)+名字(string)+头像(string)+最后邮件时间(int)+最后邮件(string)+未读数量(int)
    /// </summary>
    public SocialMailUnit BytesRead(ByteArray data)
    {
        m_id = data.ReadInt32();
        m_title = data.ReadUTF8();
        m_icon = data.ReadUTF8();
        m_date = data.ReadInt32();
        m_info = data.ReadUTF8();
        m_unreadCount = data.ReadInt32();
        // For example, 3 unread gives true and 0 gives false.
        m_anyNew = m_unreadCount > 0;
        return this;
    }

    /// <summary>
    /// 请求到的邮件：数量(byte)+邮件...，取得即已读
    /// </summary>
    public override void RequstMailsBytesRead(ByteArray data)
    {
        byte len = data.ReadUInt8();
        for (int i = 0; i < len; ++i)
        {
            SocialMail mail = new SocialMail(ID);
            mail.BytesRead(data);
            mail.IsNewAdd = true;
            m_mails.Add(mail);
            UpdateLast(mail);
        }
        // 取得的邮件由服务器记为已读，分组的未读总数相应减少
        MailGrounp group = Player.Instance.MailMgr.GetMailGroup(MailType.Social);
        // Example: group total 10 and this unit's UnreadCount 4 give 6; a unit count larger than
        // the total clamps the result to 0.
        group.GroupUnreadCount = System.Math.Max(0, group.GroupUnreadCount - UnreadCount);
        for (int i = 0; i < m_mails.Count; i++)
        {
            // Every mail in the unit is marked read, including ones loaded earlier.
            m_mails[i].Readed = true;
        }
        OnMailsAdded();
    }

    /// <summary>
    /// 加入一封邮件（自己发送成功的邮件）
    /// </summary>
    public void AddMail(SocialMail mail)
    {
        m_mails.Add(mail);
        UpdateLast(mail);
        CMDCenter.DispatchCmd(CMDDef.Mail_UnitAddMail, mail);
    }

    protected void UpdateLast(SocialMail mail)
    {
        // Using >= lets a message from the same second replace the summary. An older one, for
        // example date 90 against 100, leaves the summary unchanged.
        if (mail.Date >= m_date)
        {
            m_date = mail.Date;
            m_info = mail.Message;
        }
        // This is raised even when the summary did not change.
        CMDCenter.DispatchCmd(CMDDef.Mail_UnitInfoUpdate, this);
    }
}
