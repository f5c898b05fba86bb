/*
 * Sends a treatment record's id on the city channel and, when the response code is 0, passes that
 * same record to the hospital manager to update its battalion.
 */
using Core;

public class RqtFreeMedicalCompleteNotify : MyNetRequester
{
	public const byte TYPE = 24;
	private TreatmentInfo treatmentInfo;
	public RqtFreeMedicalCompleteNotify(TreatmentInfo treatmentInfo)
		: base(NetChannels.City, NetConnectName.Default)
	{
		this.treatmentInfo = treatmentInfo;
	}

	protected override void Encode(ByteArray data)
	{
		data.WriteInt32(treatmentInfo.Id);
	}
	protected override INetResponse Decode(ByteArray data)
	{
		base.Decode(data);
		if (_code == 0)
		{
			Player.Instance.HospitalMgr.UpdateBattalion(treatmentInfo);
		}
		return default(INetResponse);
	}
}
