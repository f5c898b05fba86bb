/*
 * Two gambling-channel requests that read a one-byte result code directly instead of calling
 * base.Decode. On code 0, the preview request loads preview data from the rest of the response.
 * The start request switches the gambling state to IN_LUCKDRAW.
 */
using Core;


public class RqtMysteryPokerPreview : MyNetRequester
{
	public const byte TYPE = 6;
	public RqtMysteryPokerPreview() :
		base(NetChannels.Gambling)
	{
	}
	protected override INetResponse Decode(Core.ByteArray data)
	{
		int code = Core.ByteArrayEx.ReadUInt8(data);
		UnityEngine.Debug.Log(string.Concat("code", code));
		if (code == 0)
		{
			GamblingManager.Instance.ByteReadPreviewData(data);
		}
		return default(INetResponse);
	}
}
public class RqtStartGuessBoxGame : MyNetRequester
{
	public const byte TYPE = 3;
	public RqtStartGuessBoxGame() :
		base(NetChannels.Gambling)
	{
	}
	protected override INetResponse Decode(Core.ByteArray data)
	{
		int code = Core.ByteArrayEx.ReadUInt8(data);
		if (code == 0)
		{
			GamblingManager.Instance.ChangeGamblingState(GamblingType.IN_LUCKDRAW);
		}
		return default(INetResponse);
	}
}
