using Core;

/// <summary>
/// Starts recruiting soldiers in a battalion building; the resources are taken and the recruit
/// queued once the server accepts.<para />
/// request: building id(u16), soldier sid(u16), count(i16)<para />
/// response: code, recruit id(i32), completion time(i32)
/// </summary>
public class RqtRecruitSoldier : MyNetRequester
{
    public const byte TYPE = 1;

    private RecruitInfo _info;

    public RqtRecruitSoldier(RecruitInfo info) : base(NetChannels.Army, NetConnectName.Default)
    {
        _info = info;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_info.BuildingId);
        data.WriteUInt16(_info.SoldierSid);
        data.WriteInt16((short)_info.Count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The info's indexer gives the wood, iron and silver for the whole count.
            Player.Instance.UpdateSource(0, -_info[1], -_info[2], -_info[3]);
            Player.Instance.BattalionMgr.RecruitMgr.Add(new RecruitInfo().BytesRead(data, _info));
        }
        return null;
    }
}
