/*
 * Response to a mail body request, carrying the mail whose body was read.
 */
using Core;

/// <summary>
/// 邮件正文请求的结果：正文已写入的邮件
/// </summary>
public class MailInfoResponse : INetResponse
{
    public BaseMail Mail;

    public MailInfoResponse(RqtMailInfo requester) : base(requester)
    {
    }
}
