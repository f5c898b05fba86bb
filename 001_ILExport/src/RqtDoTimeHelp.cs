/*
 * Helps one time queue by its id; on code 0 it reads the honor earned, credits it to the player's
 * total and to today's count, and drops that queue from the local help list.
 */
using Core;

/// <summary>
/// 帮助一个时间队列<para />
/// request:队列id(int)<para />
/// response:获得的荣誉(int)
/// </summary>
public class RqtDoTimeHelp : MyNetRequester
{
    public const byte TYPE = 25;
    protected int _queueID;

    /// <summary>
    /// 获得的荣誉
    /// </summary>
    public int GetedHonor { get; private set; }

    public RqtDoTimeHelp(int queueID)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _queueID = queueID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_queueID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            GetedHonor = data.ReadInt32();
            self.SelfMemberInfo.UpdateHonor(GetedHonor);
            // Today's count is advanced locally from this reply, e.g. 40 earned earlier today plus
            // 5 now stores 45.
            self.SelfMemberInfo.SetHonorOfTodayGeted(self.SelfMemberInfo.HonorOfTodayGeted + GetedHonor);
            self.RemoveTimeHelpInfo(_queueID);
        }
        // Every outcome, code 0 included, is returned as a MyErrResponse carrying the code.
        return new MyErrResponse(this, _code);
    }
}
