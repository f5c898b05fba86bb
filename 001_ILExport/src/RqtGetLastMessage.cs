using UnityEngine;
using Core;

// 获取最近聊天消息
// 上行数据说明：
//		body byte type        	1
//		body token token		access token

public class RqtGetLastMessage : MyNetRequester 
{
	public const byte TYPE = 1;

	public RqtGetLastMessage()
		: base(NetChannels.Chat, NetConnectName.Default)
	{

	}

	protected override INetResponse Decode(ByteArray data)
	{
		base.Decode(data);

		if (_code == 0) 
		{
			// A leading boolean marks whether a message follows; false means nothing to read.
			if (data.ReadBoolean()) 
			{
				Player.Instance.ChatMgr.ReceiveMessage (data);
			}
		}

		return null;
	}
}
