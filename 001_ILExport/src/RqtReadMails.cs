/*
 * Marks a list of mails in one unit of one mail group as read on the server, then on code 0 marks
 * the same list locally.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 设置邮件已读<para />
/// request:MailType(byte),unitid(int),邮件数量(ushort)+邮件id(int)...<para />
/// response:空
/// </summary>
public class RqtReadMails : MyNetRequester
{
    public const byte TYPE = 4;
    protected MailType type;
    protected int unitID;
    protected List<BaseMail> m_mails;

    public RqtReadMails(MailType type, int unitID, List<BaseMail> mails)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        this.type = type;
        this.unitID = unitID;
        this.m_mails = mails;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt8((byte)type);
        data.WriteInt32(unitID);
        // The count goes out as a ushort, so the list is expected to hold at most 65535 mails.
        data.WriteUInt16((ushort)m_mails.Count);
        for (int i = 0; i < m_mails.Count; i++)
        {
            data.WriteInt32(m_mails[i].ID);
        }
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The unit is looked up again by the stored type and id at reply time, and the list
            // that was sent is the one marked read.
            Player.Instance.MailMgr.GetMailGroup(type).GetUnit(unitID).SetReadMails(m_mails);
        }
        return null;
    }
}
