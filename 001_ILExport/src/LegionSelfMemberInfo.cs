/*
 * Keeps the local player's own legion standing: post, honor, donation timing and the last donation
 * message. It is filled from network data by Decode or DecodeTechState and updated through setters
 * that return the same instance for chaining. Honor changes go through SetHonor or UpdateHonor,
 * which both dispatch Legion_Self_Honor_Changed, and SetPost dispatches LegionPost_Post_Changed.
 * The two daily counters are kept in Player.Instance.DailyState rather than in fields, so they
 * follow that store. GetPropDonationInfo derives prop donation recovery from the last clear time
 * and the LegionCfg values.
 */
using Core;
using System;

using UnityEngine;
using System.Runtime.CompilerServices;

public class LegionSelfMemberInfo
{
    /// <summary>
    /// Starts as a plain member with no honor and no donation message until Decode fills it.
    /// </summary>
    public LegionSelfMemberInfo()
    {
        _post = LegionPost.Value.Member;
        _honor = 0;
        _lastClearDonationPropTime = 0;
        _lastDonationMessage = null;
        _lastUpdateTimeHelpListTime = 0;
    }

    /// <summary>
    /// Looks up the LegionPost config whose id is the post enum's byte value.
    /// </summary>
    public LegionPost Post { get { return BaseConfig<LegionPost, LegionPostFactory>.GetConfig((byte)_post); } }
    public LegionPost.Value PostValue { get { return _post; } }

    public int Honor { get { return _honor; } }

    public int LastClearDonationPropTime { get { return _lastClearDonationPropTime; } }

    public LegionMessage LastDonationMessage { get { return _lastDonationMessage; } }

    public int LastUpdateTimeHelpListTime { get { return _lastUpdateTimeHelpListTime; } }

    /// <summary>
    /// Both daily counters live in DailyState slots 101 and 102. Reading the byte counter truncates
    /// any stored value above 255.
    /// </summary>
    public int HonorOfTodayGeted { get { return Player.Instance.DailyState.GetState(101); } protected set { Player.Instance.DailyState.SetState(101, value); } }
    public byte DonationGoldCountOfToday { get { return (byte)(Player.Instance.DailyState.GetState(102)); } protected set { Player.Instance.DailyState.SetState(102, value); } }

    public LegionSelfMemberInfo SetPost(LegionPost.Value value)
    {
        _post = value;
        CMDCenter.DispatchCmd("LegionPost_Post_Changed");
        return this;
    }

    public LegionSelfMemberInfo SetHonor(int value)
    {
        _honor = value;
        CMDCenter.DispatchCmd("Legion_Self_Honor_Changed", _honor);
        Debug.LogFormat("军团的贡献点：{0}", _honor);
        return this;
    }

    /// <summary>
    /// Writes the daily counter straight to DailyState; unlike SetHonor, it dispatches no event.
    /// </summary>
    public LegionSelfMemberInfo SetHonorOfTodayGeted(int value)
    {
        HonorOfTodayGeted = value;
        return this;
    }

    public LegionSelfMemberInfo SetDonationGoldCountOfToday(byte value)
    {
        DonationGoldCountOfToday = value;
        return this;
    }

    public LegionSelfMemberInfo SetLastClearDonationPropTime(int value)
    {
        _lastClearDonationPropTime = value;
        return this;
    }

    public LegionSelfMemberInfo SetLastUpdateTimeHelpListTime(int value)
    {
        _lastUpdateTimeHelpListTime = value;
        return this;
    }

    /// <summary>
    /// Returns how many prop donation points have recovered since the last clear, capped at
    /// LegionDonationPropMaxCount, and gives the time of the next point and of full recovery. With
    /// the defaults of 20 and 10, a clear at 1000 and a server time of 1050, replyAllTime is 1200,
    /// which is later than now. So replyNextTime is 1000 + ceil(50/20)*20 = 1060, and the result is
    /// 2. At 1200 or later, replyNextTime is 0 and the result is 10.
    /// </summary>
    public int GetPropDonationInfo(out int replyNextTime, out int replyAllTime)
    {
        int nowTime = ServerDateSync.Instance.ServerUTC;

        int nowTime2 = nowTime;
        int lastTime = _lastClearDonationPropTime;
        int inter = LegionCfg.LegionTechReplayOnePointInterval;
        replyAllTime = (int)(lastTime + LegionCfg.LegionDonationPropMaxCount * inter);
        if (replyAllTime > nowTime2)
        {
            replyNextTime = lastTime + (int)(Mathf.Ceil((float)(nowTime2 - lastTime) / inter) * inter);
            return (int)((nowTime2 - lastTime) / inter);
        }
        else
        {
            replyNextTime = 0;
            return LegionCfg.LegionDonationPropMaxCount;
        }
    }

    /// <summary>
    /// Adds count, which may be of any sign, and raises the same event and log as SetHonor, but
    /// does not return the instance.
    /// </summary>
    public void UpdateHonor(int count)
    {
        int value = _honor + count;
        _honor = value;
        CMDCenter.DispatchCmd("Legion_Self_Honor_Changed", _honor);
        Debug.LogFormat("军团的贡献点：{0}", _honor);
    }

    protected LegionPost.Value _post;
    protected int _honor;
    protected int _lastClearDonationPropTime;

    protected LegionMessage _lastDonationMessage;

    protected int _lastUpdateTimeHelpListTime;

    /// <summary>
    /// Reads in order: a post byte, honor, today's honor, a 16-bit value that is read and
    /// discarded, today's gold donation count, the last clear time, then the last donation message.
    /// The reads are sequential, so the order must match the incoming layout.
    /// </summary>
    public LegionSelfMemberInfo Decode(ByteArray data)
    {
        _post = (LegionPost.Value)(byte)data.ReadInt8();
        _honor = data.ReadInt32();
        HonorOfTodayGeted = data.ReadInt32();
        data.ReadUInt16();
        DonationGoldCountOfToday = data.ReadUInt8();
        _lastClearDonationPropTime = data.ReadInt32();
        Debug.Log("Legion self info => " +
            string.Format("\n\t{0}:{1}", "Post", _post) +
            string.Format("\n\t{0}:{1}", "Honor", _honor) +
            string.Format("\n\t{0}:{1}", "HonorOfTodayGeted", HonorOfTodayGeted) +
            string.Format("\n\t{0}:{1}", "DonationGoldCountOfToday", DonationGoldCountOfToday) +
            string.Format("\n\t{0}:{1}", "_lastClearDonationPropTime", ServerDateSync.Instance.Convert2ServerDataTime(_lastClearDonationPropTime).ToString("yyyy-MM-dd HH:mm:ss"))
            );
        // The decoded honor already holds the message's donation points, so the message is only stored.
        _lastDonationMessage = LegionMessage.Generate(data);
        return this;
    }

    /// <summary>
    /// Reads the same tail as Decode from the 16-bit value onward, but goes through
    /// DecodeLastDonationMessage, so the message's donation points are added to honor.
    /// </summary>
    public LegionSelfMemberInfo DecodeTechState(ByteArray data)
    {
        data.ReadUInt16();
        DonationGoldCountOfToday = data.ReadUInt8();
        _lastClearDonationPropTime = data.ReadInt32();
        DecodeLastDonationMessage(data);
        return this;
    }

    /// <summary>
    /// A gold or prop donation message adds its GetedDonationPoint to honor through SetHonor, which
    /// raises the honor event. A null message or any other type leaves honor unchanged but still
    /// replaces the stored message.
    /// </summary>
    public LegionSelfMemberInfo DecodeLastDonationMessage(ByteArray data)
    {
        _lastDonationMessage = LegionMessage.Generate(data);
        if (_lastDonationMessage != null)
        {
            if (_lastDonationMessage.Type == LegionMessage.MessageType.TechGoldDonationHistoryMessage)
            {
                LegionTechDonationMessage_Gold dataSub = _lastDonationMessage as LegionTechDonationMessage_Gold;
                int temp = _honor + dataSub.GetedDonationPoint;
                SetHonor(temp);
            }
            else if (_lastDonationMessage.Type == LegionMessage.MessageType.TechPropDonationHistoryMessage)
            {
                LegionTechDonationMessage_Prop dataSub = _lastDonationMessage as LegionTechDonationMessage_Prop;
                int temp = _honor + dataSub.GetedDonationPoint;
                SetHonor(temp);
            }
        }
        return this;
    }
}
