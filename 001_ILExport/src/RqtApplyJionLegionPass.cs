/*
 * Sends the applicant's id to approve. Once the server accepts, the applicant is dropped from the
 * own legion's apply list; nothing here adds them as a member.
 */
using Core;

/// <summary>
/// 通过入团申请<para />
/// request:申请者id(int)<para />
/// response:空
/// </summary>
public class RqtApplyJionLegionPass : MyNetRequester
{
    public const byte TYPE = 8;
    protected int _playerID;

    public RqtApplyJionLegionPass(int playerID)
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
