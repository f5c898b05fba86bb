/*
 * Requests NPC battle mails for one mail unit that are newer than the ones it already holds, and
 * hands the reply back to that same unit to parse.
 */
using Core;

/// <summary>
/// 请求NPC战斗邮件（邮件带完整内容）<para />
/// request:MailType(byte),unitid(int),已有邮件的最大id(int)<para />
/// response:由unit解析，数量(byte)+邮件...
/// </summary>
public class RqtGetNPCMails : MyNetRequester
{
    public const byte TYPE = 10;
    protected MailType m_type;
    protected int m_unitID;
    protected int m_maxID;
    protected MailUnit m_unit;

    public RqtGetNPCMails(MailUnit unit)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        m_type = unit.Type;
        m_unitID = unit.ID;
        // The unit's current highest mail id is captured here at construction, so mails added to
        // the unit before sending do not change the request.
        m_maxID = unit.GetMaxID();
        m_unit = unit;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt8((byte)m_type);
        data.WriteInt32(m_unitID);
        data.WriteInt32(m_maxID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            m_unit.RequstMailsBytesRead(data);
        }
        return null;
    }
}
