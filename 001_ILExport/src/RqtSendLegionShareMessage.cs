/// <summary>
/// 描述:请求发送军团分享
/// </summary>

using Core;
using UnityEngine;

/// <summary>
/// Sends a chat message together with map coordinates on the Chat channel. A zero _code shows a
/// translated confirmation tip, and any other code shows nothing.
/// </summary>
public class RqtSendLegionShareMessage : MyNetRequester
{
    public const byte TYPE = 9;
    int _sharetargetX;
    int _sharetargetY;
    ChatMessage _chatMsg;

    public RqtSendLegionShareMessage(ChatMessage chatMsg, int x, int y) : base(NetChannels.Chat, (NetConnectName.Default))
    {
        this._chatMsg = chatMsg;
        this._sharetargetX = x;
        this._sharetargetY = y;
    }

    protected override void Encode(ByteArray data)
    {
        // The fields go out in a fixed order: x and y as Int32, then the message as UTF-8.
        // Reordering them changes the wire layout.
        data.WriteInt32(_sharetargetX);
        data.WriteInt32(_sharetargetY);
        data.WriteUTF8(_chatMsg.Message);
    }

    protected override Core.INetResponse Decode(Core.ByteArray data)
    {
        base.Decode(data);
        if (this._code == 0)
        {
            TipsCoontrol.Show(Language.Trans("##14368"),
                              24);
        }
        return null;
    }
}
