/*
 * Sends an applicant's id to refuse. On code 0 the applicant leaves the own legion's apply list,
 * the same local step as approving.
 */
using Core;

/// <summary>
/// 拒绝入团申请<para />
/// request:申请者id(int)<para />
/// response:空
/// </summary>
public class RqtApplyJionLegionRufse : MyNetRequester
{
    public const byte TYPE = 9;
    protected int _playerID;

    public RqtApplyJionLegionRufse(int playerID)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _playerID = playerID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_playerID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.RemoveApplyItem(_playerID);
        }
        return null;
    }
}
