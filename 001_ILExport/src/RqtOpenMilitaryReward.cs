/*
 * Opens one military reward by id, shows what it gave and removes that reward from LegionSelf;
 * ShowAwards is static so other requests can parse the same award layout.
 */
using Core;

/// <summary>
/// 开启一个军事嘉奖<para />
/// request:奖励id(int)<para />
/// response:奖励数量(ushort)+AwardData...
/// </summary>
public class RqtOpenMilitaryReward : MyNetRequester
{
    public const byte TYPE = 34;
    protected LegionMilitaryReward _reward;

    /// <summary>
    /// 领取到的奖励：数量(ushort)+AwardData...，合并后显示
    /// </summary>
    public static void ShowAwards(ByteArray data)
    {
        int count = data.ReadUInt16();
        AwardData award = null;
        for (int i = 0; i < count; ++i)
        {
            AwardData temp = new AwardData().BytesRead(data);
            // Awards are summed with AwardData's + operator: with three entries a, b and c the
            // result is (a+b)+c, and a count of 0 leaves award null so nothing is shown.
            award = award == null ? temp : award + temp;
        }
        if (award != null)
        {
            award.UnpackAward();
            ShowAward.Show(award);
        }
    }

    public RqtOpenMilitaryReward(LegionMilitaryReward reward)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _reward = reward;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_reward.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            ShowAwards(data);
            Player.Instance.LegionMgr.Self.RemoveRewardById(_reward.Id);
        }
        return null;
    }
}
