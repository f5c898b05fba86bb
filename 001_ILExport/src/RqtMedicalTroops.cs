/*
 * Sends soldiers for treatment and, on success, applies the result locally: resources are charged
 * and the hospital lists are updated.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

// 发起医疗

public class RqtMedicalTroops : MyNetRequester 
{
	public const byte TYPE = 3;

	private List<Soldier> _soldiers;

	public RqtMedicalTroops(List<Soldier> soldiers)
		:base(NetChannels.City, NetConnectName.Default)
	{
		_soldiers = soldiers;
	}

	protected override void Encode(ByteArray data)
	{
		// The count is a single byte, so the list must hold at most 255 soldiers; each entry
		// follows as a UInt16 Sid and an Int32 Count.
		data.WriteUInt8((byte)_soldiers.Count);
		foreach (Soldier s in _soldiers)
		{
			data.WriteUInt16(s.Sid);
			data.WriteInt32(s.Count);
		}
	}

	protected override INetResponse Decode(ByteArray data)
	{
		base.Decode(data);
		if (_code == 0)
		{
			TreatmentInfo info = new TreatmentInfo().ReadByteByCreate(data);
			info.SetSoldiersList(_soldiers);
			foreach(Soldier s in info.SoldiersList) 
			{
				var condition = BaseConfig<Soldier, SoldierFactory>.GetConfig (s.Sid).GetTreatCondition ();
				// Costs scale with count: a treat condition of 5 wood for 10 soldiers subtracts 50
				// wood.
				Player.Instance.UpdateSource (0, -condition.wood * s.Count, -condition.iron * s.Count, -condition.silver * s.Count);
				Player.Instance.HospitalMgr.RemoveTreatSoldier (s.Sid, s.Count);
			}
			Player.Instance.HospitalMgr.AddTreatInfo (info);
		}
		return null;
	}
}
