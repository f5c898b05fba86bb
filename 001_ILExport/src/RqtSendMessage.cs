/*
 * Sends the text of a ChatMessage to world chat; this class does not override Decode.
 */
using Core;

/// <summary>
/// 发送世界聊天<para />
/// request:正文(string)<para />
/// response:空（消息由推送下发）
/// </summary>
public class RqtSendMessage : MyNetRequester
{
    public const byte TYPE = 3;
    protected ChatMessage _chatMsg;

    public RqtSendMessage(ChatMessage chatMsg)
        : base(NetChannels.Chat, NetConnectName.Default)
    {
        // The whole message is kept although only its text is encoded.
        _chatMsg = chatMsg;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUTF8(_chatMsg.Message);
    }
}
