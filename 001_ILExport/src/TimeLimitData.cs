/*
 * Describes one timed activity with fixed config fields and two runtime values, an open flag and a
 * time. Properties turn the raw fields into display values: sprites through ResourceManager, text
 * through Language.Trans with a "##" prefix, and the date description through the Describe config.
 * BytesRead or SetTime fill in the runtime values.
 */
using System;
using System.Diagnostics;
using Core;
using UnityEngine;

public class TimeLimitData : Core.BaseConfig<TimeLimitData, TimeLimitFactory>
{
    public readonly string t_icon = string.Empty;
    protected readonly string t_banner = string.Empty;
    protected readonly string t_name = string.Empty;
    protected readonly byte t_type;
    protected readonly ushort t_dateDesc;
    public readonly int t_startTime;
    public readonly int t_endTime;
    protected readonly int t_intervalDay;
    protected readonly string remarkName;
    public readonly byte dayOfWeek;

    /// <summary>
    /// These are the only fields changed after construction, set by BytesRead and SetTime.
    /// </summary>
    protected int time;
    protected bool open;

    public virtual int Time
    { get { return time; } }
    public bool Open { get { return open; } }

    [DebuggerBrowsable (DebuggerBrowsableState.Never)]
    private readonly LimitState ts;
    public virtual LimitState State
    {
        get { return ts; }
    }
    public Sprite Icon
    {
        get
        {
            // An empty icon path yields null instead of an asset lookup.
            return string.IsNullOrEmpty (t_icon) ? null : ResourceManager.Instance.GetAsset<Sprite> (t_icon);
        }
    }
    public string Name
    {
        // The translation key is the name with "##" in front.
        get { return Language.Trans ("##" + t_name); }
    }
    public byte Type
    {
        get { return t_type; }
    }
    public string DateDesc
    {
        // t_dateDesc is the id of a Describe config entry whose ExLang text is shown.
        get { return BaseConfig<Describe, DescribeFactory>.GetConfig (t_dateDesc).ExLang; }
    }
    public string StartTime
    {
        get { return Number2StringUtils.Number2Time (t_startTime); }
    }
    public string EndTime
    {
        get { return Number2StringUtils.Number2Time (t_endTime); }
    }
    public int IntervalDay
    {
        get { return t_intervalDay; }
    }

    public string RemarkName
    {
        get { return Language.Trans ("##" + remarkName); }
    }

    public Sprite Banner
    {
        get { return string.IsNullOrEmpty(t_banner)?null:ResourceManager.Instance.GetAsset<Sprite>(t_banner); }
    }

    public virtual void BytesRead (Core.ByteArray data)
    {
        // The stream must hold a boolean flag followed by a 32-bit time, in that order.
        open = data.ReadBoolean ();
        var time = data.ReadInt32();
        // The local variable hides the field, so the assignment needs this.
        this.time = time;
        UnityEngine.Debug.Log(this);
    }

    public enum LimitState
    {
        /// <summary>
        /// 进行中
        /// </summary>
        Open = 0,
        /// <summary>
        /// 未开始
        /// </summary>
        Uncoming = 1,
        /// <summary>
        /// 已经结束
        /// </summary>
        Beat = 2
    }

    public virtual TimeLimitData SetTime(int time)
    {
        // Returns this so the call can be chained.
        this.time = time;
        return this;
    }
}
