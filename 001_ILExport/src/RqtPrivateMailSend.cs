/*
 * Sends a private message to one unit and, on code 0, reads the mail id and time into the same
 * SocialMail and adds it to that unit's social thread.
 */
using Core;

/// <summary>
/// 发送私信<para />
/// request:对方unitid(int),正文(string)<para />
/// response:邮件id(int),时间(int)
/// </summary>
public class RqtPrivateMailSend : MyNetRequester
{
    public const byte TYPE = 11;
    protected int m_unitID;
    protected string m_message;
    protected SocialMail m_mail;

    public RqtPrivateMailSend(SocialMail mail)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        m_unitID = mail.UnitID;
        m_message = mail.Message;
        m_mail = mail;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(m_unitID);
        data.WriteUTF8(m_message);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            m_mail.SendBytesRead(data);
            // If the social group has no unit for this id, or that unit is not a SocialMailUnit,
            // the sent mail is not stored locally.
            SocialMailUnit unit = Player.Instance.MailMgr.GetMailGroup(MailType.Social).GetUnit(m_unitID) as SocialMailUnit;
            if (unit != null)
            {
                unit.AddMail(m_mail);
            }
        }
        return null;
    }
}
