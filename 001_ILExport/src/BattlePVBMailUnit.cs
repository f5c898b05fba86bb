/*
 * Reads a count byte, then that many BattlePVBMail records in order, marks each as new and stores
 * it, then dispatches Mail_UnitInit with this unit.
 */
using Core;

public class BattlePVBMailUnit : MailUnit
{
    public override void RequstMailsBytesRead(ByteArray data)
    {
        byte len = data.ReadUInt8();
        for (int i = 0; i < len; ++i)
        {
            BaseMail mail = new BattlePVBMail(ID).ContentBytesRead(data);
            mail.IsNewAdd = true;
            m_mails.Add(mail);
        }
        CMDCenter.DispatchAsynCmd(CMDDef.Mail_UnitInit, 0f, this);
    }
}
