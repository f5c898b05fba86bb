/*
 * Adds an attachment to a mail, read from the same byte stream as the base mail header. The list
 * form reads only the unclaimed flag, while the full form also reads the attachment block, which
 * folds several attachments into one AwardData.
 */
using Core;

/// <summary>
/// 带附件的邮件
/// </summary>
public class AwardMail : BaseMail
{
    /// <summary>
    /// 附件（没有附件为null）
    /// </summary>
    public AwardData Award { get; protected set; }

    /// <summary>
    /// 是否还有未领取的附件
    /// </summary>
    public bool NoDrawed { get; set; }

    public AwardMail(MailType type, int unitid) : base(type, unitid)
    {
    }

    /// <summary>
    /// 邮件头+是否有未领取附件(bool)
    /// </summary>
    public override BaseMail BytesRead(ByteArray data)
    {
        base.BytesRead(data);
        NoDrawed = data.ReadBoolean();
        return this;
    }

    /// <summary>
    /// 邮件头+正文+是否有未领取附件(bool)+附件
    /// </summary>
    public override BaseMail ContentBytesRead(ByteArray data)
    {
        base.ContentBytesRead(data);
        NoDrawed = data.ReadBoolean();
        // The flag comes before the attachment block in the stream, so these two reads must stay
        // in this order.
        AwardBytesRead(data);
        return this;
    }

    /// <summary>
    /// 附件：数量(ushort)+AwardData...，多个附件合并为一个
    /// </summary>
    public virtual void AwardBytesRead(ByteArray data)
    {
        // A count of zero leaves Award null, which is how a mail without an attachment shows.
        int count = data.ReadUInt16();
        for (int i = 0; i < count; ++i)
        {
            AwardData temp = new AwardData().BytesRead(data);
            // The first attachment is taken as is and each later one is added to it, so three
            // entries end up as one combined award.
            Award = Award == null ? temp : Award + temp;
        }
    }
}
