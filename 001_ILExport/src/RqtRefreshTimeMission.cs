/*
 * Refreshes time missions by writing the refresh type, a prop flag and a prop Sid. On code 0, it
 * deducts one of that prop if one was used and lets the mission manager read the new missions.
 */
using Core;
using DG.Tweening;
using System;
using UnityEngine;
/// <summary>
/// 刷新拓荒任务;
/// </summary>
public class RqtRefreshTimeMission : MyNetRequester
{

	public const byte Type = 1;

    private byte _type;

    private bool _useProp;

    private ushort _propSid;

	public RqtRefreshTimeMission(byte type, bool useProp, ushort propSid = 0)
		: base(NetChannels.TimeMission)
	{
        _type = type;
        _propSid = propSid;
        _useProp = useProp;
	}

	protected override void Encode(ByteArray data)
	{
		data.WriteUInt8(_type);
		data.WriteBoolean(_useProp);
		// The prop Sid is written even when no prop is used, defaulting to 0, so the message
		// layout stays fixed.
		data.WriteUInt16(_propSid);
	}

    protected override INetResponse Decode(Core.ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            if (_useProp)
            {
                Player.Instance.PropMgr.UsedProp(_propSid, 1);
            }

            Player.Instance.MissionMgr.TimeRead(data);
        }

        return null;
    }
}
