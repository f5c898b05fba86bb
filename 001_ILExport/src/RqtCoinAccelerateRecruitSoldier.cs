using Core;

/// <summary>
/// Speeds up a running recruit with coin; the finished soldiers are then collected as usual
/// (RqtRecruitComplete).<para />
/// request: recruit id(i32)<para />
/// response: code, gold(i32), completion time(i32)
/// </summary>
public class RqtCoinAccelerateRecruitSoldier : MyNetRequester
{
    public const byte TYPE = 4;

    private RecruitInfo _info;

    public RqtCoinAccelerateRecruitSoldier(RecruitInfo info) : base(NetChannels.Army, NetConnectName.Default)
    {
        _info = info;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_info.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            _info.CompleteTime = data.ReadInt32();
        }
        return null;
    }
}
