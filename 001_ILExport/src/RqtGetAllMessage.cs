/*
 * Requests all chat messages; on code 0 the rest of the buffer goes to ChatMgr.ReceiveAllMessage,
 * and nothing is returned.
 */
using UnityEngine;
using Core;

public class RqtGetAllMessage : MyNetRequester 
{
	public const byte TYPE = 2;

	public RqtGetAllMessage()
		: base(NetChannels.Chat, NetConnectName.Default)
	{

	}

	protected override INetResponse Decode(ByteArray data)
	{
		base.Decode(data);

		if (_code == 0) 
		{
			Player.Instance.ChatMgr.ReceiveAllMessage (data);
		}

		return null;
	}
}
