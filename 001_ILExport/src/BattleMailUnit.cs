/*
 * Reads a server batch of battle and scout mails into this unit. A type byte before each mail
 * picks the mail class, and the mail reads its own header after that.
 */
using Core;

/// <summary>
/// 战斗、侦察邮件unit
/// </summary>
public class BattleMailUnit : MailUnit
{
    /// <summary>
    /// 请求到的邮件：数量(byte)+(战报类型(byte)+邮件)...
    /// </summary>
    public override void RequstMailsBytesRead(ByteArray data)
    {
        byte len = data.ReadUInt8();
        for (int i = 0; i < len; ++i)
        {
            byte type = data.ReadUInt8();
            BaseMail mail;
            // The type byte is passed to the mail as well. Any value that is neither scout nor
            // report is read as a PVP mail.
            if (type == BattleMail.SCOUT)
            {
                mail = new ScoutMail(ID, type).BytesRead(data);
            }
            else if (type == BattleMail.REPORT)
            {
                mail = new BattleReportMail(ID, type).BytesRead(data);
            }
            else
            {
                mail = new BattlePVPMail(ID, type).BytesRead(data);
            }
            // The flag marks these mails so the list only appends them, and the notification runs
            // once, after the whole batch has been read.
            mail.IsNewAdd = true;
            m_mails.Add(mail);
        }
        OnMailsAdded();
    }
}
