/*
 * Claims a chapter reward on the mission channel by sending the chapter Sid as a UInt16. On code
 * 0, the epic mission manager reads the rest of the response.
 */
using Core;

public class RqtRecivedEpicReward : MyNetRequester
{
	public const byte TYPE = 3;

	private EpicMissionChapter chapter = null;
	
	public RqtRecivedEpicReward(EpicMissionChapter chapter) :
		base(NetChannels.Mission)
	{
		this.chapter = chapter;
	}

	protected override void Encode(ByteArray data)
	{
		data.WriteUInt16(chapter.Sid);
	}

	protected override INetResponse Decode(Core.ByteArray data)
	{
		base.Decode(data);
		if (_code == 0)
		{
			Player.Instance.EpicMissionMgr.Recive(data);
		}
		return default(INetResponse);
	}
}
