using Core;

/// <summary>
/// Cancels a running recruit; no soldiers are credited and the server gives part of the cost
/// back.<para />
/// request: recruit id(i32)<para />
/// response: code, wood(i32), iron(i32), silver(i32) held after the refund
/// </summary>
public class RqtCancelRecruitSoldier : MyNetRequester
{
    public const byte TYPE = 3;

    private RecruitInfo _info;

    public RqtCancelRecruitSoldier(RecruitInfo info) : base(NetChannels.Army, NetConnectName.Default)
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
            Player.Instance.SetSource(data.ReadInt32(), data.ReadInt32(), data.ReadInt32());
            Player.Instance.BattalionMgr.RecruitMgr.Remove(_info.Id, true);
        }
        return null;
    }
}
