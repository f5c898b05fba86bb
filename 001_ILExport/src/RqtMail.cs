/*
 * Mail-channel requests that load a group, fetch units, read unread counts, fetch a mail body,
 * delete mails or units, and claim attachments. Each Encode writes a type byte and/or counts
 * followed by 32-bit ids. When the reply code is zero, each Decode either hands the reply to
 * Player.Instance.MailMgr (or a group or unit it returns) or updates the mail objects the request
 * holds. Several requests act on a fixed group, Social or System, rather than on the group of the
 * items passed in. Only RqtMailInfo returns a response object; the others return null.
 */
using System;
using System.Collections.Generic;

using Core;

/// <summary>
/// 删除邮件然协议<para />
/// request:MailType(byte)<para />
/// 邮件列表长度(ushort),奖励字典长度<para />
/// 邮件id(int)+... 奖励字典为空<para />
/// resposne:id对应的unit就是mailtype,<para />
/// byte type(与request对于)<para />
/// 长度(ushort)邮件列表<para />
/// 每条邮件:id(int),boolf是否存在奖励,奖励结构体(现在没有),
/// 是否显示(null),是否已读(null),是否带附件读取(null)
/// </summary>
public class RqtDeleteMails : MyNetRequester
{
    public const byte TYPE = 7;
    protected MailType type;
    protected int unitID;
    protected List<BaseMail> m_mails;

    public RqtDeleteMails(MailType type, int unitID, List<BaseMail> mails)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        this.type = type;
        this.unitID = unitID;
        this.m_mails = mails;
    }

    /// <summary>
    /// The list form deletes every given mail from the one unit named by unitID, so those mails
    /// belong together. This form takes the type and unit from the mail itself.
    /// </summary>
    public RqtDeleteMails(BaseMail mail)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        type = mail.Type;
        unitID = mail.UnitID;
        m_mails = new List<BaseMail>();
        m_mails.Add(mail);
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8((byte)type);
        data.WriteUInt16((ushort)m_mails.Count);
        data.WriteUInt16(0); // 奖励字典长度: empty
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

            // The group and the unit stored at construction are looked up, and the same mail
            // objects that were sent are removed locally.
            Player.Instance.MailMgr.GetMailGroup(type).GetUnit(unitID).DeleteMails(m_mails);
        }
        return null;
    }
}

/// <summary>
/// 删除Unit<para />
/// request:单位数量(byte),unit的id<para />
/// response:空
/// </summary>
public class RqtDeleteMailUnits : MyNetRequester
{
    public const byte TYPE = 8;
    protected List<MailUnit> m_units;

    public RqtDeleteMailUnits(List<MailUnit> units)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        this.m_units = units;
    }

    public RqtDeleteMailUnits(MailUnit units)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        m_units = new List<MailUnit>();
        m_units.Add(units);
    }

    protected override void Encode(ByteArray data)
    {
        // The unit count is cast to a byte, so only lists of up to 255 units keep an exact count.
        data.WriteUInt8((byte)m_units.Count);
        for (int i = 0; i < m_units.Count; i++)
        {
            data.WriteInt32(m_units[i].ID);
        }
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // Units are always removed from the Social group, whatever group the given units
            // came from.
            Player.Instance.MailMgr.GetMailGroup(MailType.Social).DeleteUnits(m_units);
        }
        return null;
    }
}

public class RqtGetAllUnreadCount : MyNetRequester
{
    public const byte TYPE = 13;
    protected MailType mailtype;
    public RqtGetAllUnreadCount()
        : base(NetChannels.Mail, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The Social unread total is read first and the System block after it, so the
            // read order must match the reply.
            Player.Instance.MailMgr.GetMailGroup(MailType.Social).GroupUnreadCount = data.ReadInt32();
            Player.Instance.MailMgr.GetMailGroup(MailType.System).InitBytesRead(data);
        }
        return null;
    }
}

/// <summary>
/// 提交领取奖励邮件协议<para />
/// request:邮件的数量(ushort),筛选字符串长度(ushort),邮件id(int)<para />
/// response:领取到的AwardData(ushort+struct) <para />
/// </summary>
public class RqtGetMailsAward : MyNetRequester
{
    public const byte TYPE = 9;
    protected int unitID;
    protected List<AwardMail> m_mails;

    public RqtGetMailsAward(int unitID, List<AwardMail> mails)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        this.unitID = unitID;
        m_mails = mails;
    }

    public RqtGetMailsAward(AwardMail mail) 
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        // The unit id comes from the mail and is not sent. It is used only in Decode to find the
        // unit whose mails are marked claimed.
        unitID = mail.UnitID;
        m_mails = new List<AwardMail>();
        m_mails.Add(mail);
    }

    protected override void Encode(ByteArray data)
    {
        // The mail count comes first, then the zero-length filter string, then one int id per
        // mail.
        data.WriteUInt16((ushort)m_mails.Count);
        data.WriteUInt16(0); // 筛选字符串: empty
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
            // The reply starts with a ushort entry count. Each entry is read as its own AwardData
            // and added into one total.
            int count = data.ReadUInt16();
            // The total stays null when the count is zero, which is how an empty reply skips
            // unpacking and the award display.
            AwardData _award = null;
            for (int i = 0; i < count; ++i)
            {
                AwardData _temp = new AwardData().BytesRead(data);
                if (_award == null)
                {
                    _award = new AwardData();
                }
                _award += _temp;
            }
            if(_award != null)
            {
                _award.UnpackAward();
                ShowAward.Show(_award);
            }

            // Mails are marked claimed even when no award came back, and always within the
            // System group.
            Player.Instance.MailMgr.GetMailGroup(MailType.System).GetUnit(unitID).SetGetAwardMails(m_mails);           
        }
        return null;
    }
}

/// <summary>
/// 重伤邮件Unit信息，对于用户已经存在对unit则无用，对于邮件中对所有unit则不做于服务器通信而直接从打包交互结构中提取数据<para />
/// request<para />
/// byte mailtype;short数量;<para />
/// resposne<para />
/// short数量；unitid地图X坐标(short)+地图Y坐标(short)+对象sid(int)+对象名字(string)+对象参数(string:发件人Id)
/// </summary>
public class RqtGetNewMailUnits : MyNetRequester
{
    public const byte TYPE = 2;
    protected List<int> m_ids;
    protected MailType m_mlType;

    public RqtGetNewMailUnits(MailType mlType, List<int> datas)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        m_mlType = mlType;
        m_ids = datas;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8((byte)m_mlType);
        // The id count is written as a signed 16-bit value, unlike the unsigned ushort counts used
        // by the delete and award requests.
        data.WriteInt16((short)m_ids.Count);
        for (int i = 0; i < m_ids.Count; i++)
        {
            data.WriteInt32(m_ids[i]);
        }
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The whole reply is handed to the group named at construction, which parses the
            // returned units.
            Player.Instance.MailMgr.GetMailGroup(m_mlType).UnitAddBytesRead(data);
        }

        return null;
    }
}

/// <summary>
/// <para />
/// request<para />
/// int 当前读取位置
/// response <para />
/// byte mailtype;short数量;unitid+是否有未读+总数量
/// </summary>
public class RqtMailActive : MyNetRequester
{
    public const byte TYPE = 5;
    protected int status;
    public RqtMailActive(int status)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        this.status = status;
    }

    protected override void Encode(ByteArray data)
    {
        // The status int is the whole body, and Decode reads nothing after the base.Decode call.
        data.WriteInt32(status);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);

        return null;
    }
}

/// <summary>
/// 初始化mailgroup...发送此协议会自动清理MailGroup中所有unit,并且请求第一页数据<para />
/// request <para />
/// tpye(byte)<para />
/// response is null
/// </summary>
public class RqtMailGroup : MyNetRequester
{
    public const byte TYPE = 1;
    protected MailType mailtype;
    public RqtMailGroup(MailType tp)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        mailtype = tp;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8((byte)mailtype);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // MailMgr receives both the type and the reply, and does the parsing for that group.
            Player.Instance.MailMgr.BytesRead(mailtype, data);
        }
        return null;
    }
}

/// <summary>
/// 获取邮件正文
/// request <para />
/// int
/// resposne<para />
/// byte content长度
/// </summary>
public class RqtMailInfo : MyNetRequester
{
    public const byte TYPE = 6;
    protected BaseMail m_mail;

    /// <summary>
    /// 获取邮件内容，请求后将内容设置到对应的邮件
    /// </summary>
    /// <param name="mail"></param>
    public RqtMailInfo(BaseMail mail)
        : base(NetChannels.Mail, NetConnectName.Default)
    {
        m_mail = mail;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(m_mail.ID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The body is parsed into the same mail object passed to the constructor, so the
            // caller's reference sees the content.
            m_mail.ContentBytesRead(data);
        }
        else
        {
            // A non-zero code yields an error response instead of a MailInfoResponse, so callers
            // can tell the outcome by the response type.
            return new MyErrResponse(this, _code);
        }

        return new MailInfoResponse(this) { Mail = m_mail };
    }
}
