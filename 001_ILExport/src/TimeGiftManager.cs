using System;
using Core;
using UnityEngine;

/// <summary>
/// The timed gift: its award can be claimed once the server time reaches the claim time, and
/// claiming starts the wait for the next one. ReadByte reads the award (AwardData), the time the
/// wait started and the claim time (server UTC, Int32 each).
/// </summary>
public class TimeGiftManager
{
    private AwardData _award;
    private int _startTime;
    private int _recivedTime;

    public AwardData Award
    {
        get { return _award; }
    }

    public bool CanRecived
    {
        get { return ServerDateSync.Instance.ServerUTC >= _recivedTime; }
    }

    /// <summary>
    /// The wait left, as hh:mm:ss; "00:00:00" once the gift can be claimed.
    /// </summary>
    public string ResidueTime
    {
        get { return Number2StringUtils.Number2Time(Math.Max(0, _recivedTime - ServerDateSync.Instance.ServerUTC)); }
    }

    /// <summary>
    /// How much of the wait has passed, from 0 to 1.
    /// </summary>
    public float Percent
    {
        get
        {
            int total = _recivedTime - _startTime;
            if (total <= 0)
            {
                return 1f;
            }
            return Mathf.Clamp01((ServerDateSync.Instance.ServerUTC - _startTime) / (float)total);
        }
    }

    public void ReadByte(ByteArray data)
    {
        _award = new AwardData().BytesRead(data);
        _startTime = data.ReadInt32();
        _recivedTime = data.ReadInt32();
        CMDCenter.DispatchCmd(CMDDef.TimeGift_Update);
    }

    /// <summary>
    /// Gives the player the current award and shows it.
    /// </summary>
    public void RecivedAward()
    {
        ShowAward.Show(_award);
        _award.UnpackAward();
    }
}
