/*
 * Holds one private message inside a conversation, built in one of three ways: empty and then
 * filled from the server by BytesRead, as a date separator row that carries only a time, or as a
 * message the player has just written. A written message gets the player's name, head and text and
 * the current server time at once. SendBytesRead later overwrites its id and date with the values
 * the server confirms.
 */
using Core;

/// <summary>
/// 社交（私信）邮件
/// </summary>
public class SocialMail : BaseMail
{
    /// <summary>
    /// 是否为时间分隔条（只显示时间）
    /// </summary>
    public bool IsSpliteDate { get; private set; }

    /// <summary>
    /// 是否为玩家自己发送
    /// </summary>
    public bool IsSelf { get; private set; }

    /// <summary>
    /// 翻译后的正文
    /// </summary>
    public string TransMessage { get; set; }

    public SocialMail(int unitID) : base(MailType.Social, unitID)
    {
    }

    /// <summary>
    /// 时间分隔条
    /// </summary>
    public SocialMail(int unitID, int date) : base(MailType.Social, unitID)
    {
        IsSpliteDate = true;
        m_date = date;
    }

    /// <summary>
    /// 玩家发送的邮件
    /// </summary>
    public SocialMail(int unitID, string name, string head, string message) : base(MailType.Social, unitID)
    {
        IsSelf = true;
        // A message the player writes is marked read and intact from the start, so it never counts
        // as unread and is never treated as incomplete.
        Readed = true;
        IsIntact = true;
        m_title = name;
        m_icon = head;
        m_message = message;
        // This time holds only until SendBytesRead overwrites it with the time the server records.
        m_date = ServerDateSync.Instance.ServerUTC;
    }

    /// <summary>
    /// 发送成功后服务器给出的id和时间
    /// </summary>
    public SocialMail SendBytesRead(ByteArray data)
    {
        m_id = data.ReadInt32();
        m_date = data.ReadInt32();
        return this;
    }

    /// <summary>
    /// 邮件头+发送者id(int)+发送者头像(string)+正文(string)，标题为发送者名字
    /// </summary>
    public override BaseMail BytesRead(ByteArray data)
    {
        HeadBytesRead(data);
        // The sender id is compared with the player's own UserID and then dropped; only the result
        // is kept.
        IsSelf = data.ReadInt32() == Player.Instance.UserID;
        m_icon = data.ReadUTF8();
        m_message = data.ReadUTF8();
        IsIntact = true;
        return this;
    }
}
