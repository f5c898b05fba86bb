/*
 * Keeps the client-side world and legion chat histories, filled from server byte streams, and
 * raises CMDCenter events after each change. Single incoming messages are checked against the last
 * stored Id. A gap sets the matching need-update flag and raises an event so a full refresh can be
 * requested. A full list replaces the history and clears that flag. The Get methods return copies
 * with timestamp-only separator messages inserted between messages far apart in time.
 */
using System.Collections.Generic;
using Core;

public class ChatManager
{
    #region 世界聊天
    protected readonly List<ChatMessage> _messageList = new List<ChatMessage>();
    public bool NeedUpdateWorldChat { get { return _needUpdateWorldChat; } }
    /// <summary>
    /// Starts true so the first view asks for a full world history.
    /// </summary>
    protected bool _needUpdateWorldChat = true;
    public List<ChatMessage> MessageList { get { return _messageList; } }

    public List<ChatMessage> GetWorldChatMessages()
    {
        List<ChatMessage> list = new List<ChatMessage>();
        int lastTime = 0;
        for (int i = 0; i < _messageList.Count; i++)
        {
            var msg = _messageList[i];
            // A separator carrying the later message's time is inserted when consecutive messages
            // are more than 300 apart in Time. For example, times 1000, 1100 and 1500 get one
            // separator before 1500. The first message never gets one because lastTime starts at
            // 0.
            if (lastTime != 0 && msg.Time - lastTime > 300)
            {
                list.Add(new ChatMessage(msg.Time));
            }
            lastTime = msg.Time;
            list.Add(msg);
        }
        return list;
    }

    public void AddChatMessage(ChatMessage chaMsg)
    {
        _messageList.Add(chaMsg);
    }

    public void ReceiveMessages(ByteArray data)
    {
        // The count is one byte, so a batch holds at most 255 messages; batches are appended
        // without any Id check.
        int messageNum = data.ReadUInt8();
        for (int i = 0; i < messageNum; i++)
        {
            _messageList.Add(new ChatMessage().Decode(data));
        }
        CMDCenter.DispatchCmd("Chat_ReceiveMessages", messageNum);
    }

    public void ReceiveMessage(ByteArray data)
    {
        ChatMessage msg = new ChatMessage().Decode(data);
        int count = _messageList.Count;
        if (count > 0)
        {
            int dif = msg.Id - _messageList[count - 1].Id;
            // An Id at or below the last stored one is a duplicate or stale message and is
            // dropped.
            if (dif <= 0) return;
            // For example, last Id 10 and incoming 13 means messages 11 and 12 were missed. The
            // flag is set, but 13 is still appended.
            if (dif > 1)
            {
                _needUpdateWorldChat = true;
                CMDCenter.DispatchCmd("Chat_NeedUpdate");
            }
        }

        _messageList.Add(msg);
        CMDCenter.DispatchCmd("Chat_ReceiveMessages", 1);
    }

    public void ReceiveAllMessage(ByteArray data)
    {
        // A full list replaces the history, so no gap remains.
        _needUpdateWorldChat = false;
        _messageList.Clear();
        int count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            _messageList.Add(new ChatMessage().Decode(data));
        }
        CMDCenter.DispatchCmd("Chat_RefreshMessages");
    }

    /// <summary>
    /// Clears both histories but leaves both need-update flags unchanged.
    /// </summary>
    public void Reset()
    {
        _messageList.Clear();
        _legionChatMsgList.Clear();
    }
    #endregion

    #region 军团聊天
    public bool NeedUpdateLegionChat { get { return _needUpdateLegionChat; } }
    protected bool _needUpdateLegionChat = true;
    protected readonly List<ChatMessage> _legionChatMsgList = new List<ChatMessage>();
    public List<ChatMessage> LegionChatMsgList { get { return _legionChatMsgList; } }
    public List<ChatMessage> GetLegionChatMessages()
    {
        List<ChatMessage> list = new List<ChatMessage>();
        int lastTime = 0;
        for (int i = 0; i < _legionChatMsgList.Count; i++)
        {
            var msg = _legionChatMsgList[i];
            if (lastTime != 0 && msg.Time - lastTime > 300)
            {
                list.Add(new ChatMessage(msg.Time));
            }
            lastTime = msg.Time;
            list.Add(msg);
        }
        return list;
    }

    public void ReceiveLegionMessages(ByteArray data)
    {
        int messageNum = data.ReadUInt8();
        for (int i = 0; i < messageNum; i++)
        {
            _legionChatMsgList.Add(new ChatMessage().Decode(data));
        }

        CMDCenter.DispatchCmd("Chat_ReceiveLegionChatMessages", messageNum);
    }

    public void ReceiveLegionChatMessage(ByteArray data)
    {
        ChatMessage msg = new ChatMessage().Decode(data);

        int count = _legionChatMsgList.Count;
        if (count > 0)
        {
            int dif = msg.Id - _legionChatMsgList[count - 1].Id;
            // Same Id rule as world chat: stale messages are dropped, and gaps set the legion flag
            // but the message is kept.
            if (dif <= 0) return;
            if (dif > 1)
            {
                _needUpdateLegionChat = true;
                CMDCenter.DispatchCmd("Chat_NeedUpdateLegionChat");
            }
        }

        _legionChatMsgList.Add(msg);
        CMDCenter.DispatchCmd("Chat_ReceiveLegionChatMessages", 1);
    }

    public void ReceiveAllLegionChatMessage(ByteArray data)
    {
        _needUpdateLegionChat = false;
        _legionChatMsgList.Clear();
        int count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            _legionChatMsgList.Add(new ChatMessage().Decode(data));
        }
        CMDCenter.DispatchCmd("Chat_RefreshLegionChatMessages");
    }

    #endregion
}
