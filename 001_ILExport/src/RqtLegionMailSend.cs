/*
 * Sends one text body as a mail to the legion; the reply has no payload.
 */
using Core;

/// <summary>
/// 军团群发邮件<para />
/// request:正文(string)<para />
/// response:空
/// </summary>
public class RqtLegionMailSend : MyNetRequester
{
    public const byte TYPE = 20;
    protected string _content;

    public RqtLegionMailSend(string content)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _content = content;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUTF8(_content);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        // A zero code yields null, and any other code becomes a MyErrResponse carrying it.
        return _code == 0 ? null : new MyErrResponse(this, _code);
    }
}
