using Core;

/// <summary>
/// Collects the soldiers of a finished recruit into the battalion.<para />
/// request: recruit id(i32)<para />
/// response: code
/// </summary>
public class RqtRecruitComplete : MyNetRequester
{
    public const byte TYPE = 6;

    private RecruitInfo _info;

    public RqtRecruitComplete(RecruitInfo info) : base(NetChannels.Army, NetConnectName.Default)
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
            Player.Instance.BattalionMgr.RecruitMgr.Remove(_info.Id);
        }
        return null;
    }
}
