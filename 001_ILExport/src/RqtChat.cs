/*
 * Legion chat requests: fetch all messages, fetch the latest one, or send a text message written
 * as UTF-8. Replies with a zero code are passed to Player.Instance.ChatMgr for parsing.
 */
using Core;

public class RqtGetAllLegionChatMessage : MyNetRequester
{
    public const byte TYPE = 7;

    public RqtGetAllLegionChatMessage() : base(NetChannels.Chat, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.ChatMgr.ReceiveAllLegionChatMessage(data);
        }
        return null;
    }
}

public class RqtGetLastLegionChatMessage : MyNetRequester
{
    public const byte TYPE = 8;

    public RqtGetLastLegionChatMessage() : base(NetChannels.Chat, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // A leading boolean tells whether a message follows; when it is false, nothing more is
            // read.
            if (data.ReadBoolean())
            {
                Player.Instance.ChatMgr.ReceiveLegionChatMessage(data);
            }
        }
        return null;
    }
}

public class RqtSendLegionNormalMessage : MyNetRequester
{
    public const byte TYPE = 4;

    private ChatMessage _chatMsg;

    public RqtSendLegionNormalMessage(ChatMessage chatMsg) : base(NetChannels.Chat, NetConnectName.Default) { _chatMsg = chatMsg; }

    protected override void Encode(ByteArray data)
    {
        // Only the message text is written; no other ChatMessage field is sent.
        data.WriteUTF8(_chatMsg.Message);
    }

}
