/*
 * Kicks a member out of the legion by player id; the reply carries nothing, so on success the
 * member is dropped from the local list by the id that was sent.
 */
using Core;

/// <summary>
/// 踢出成员<para />
/// request:成员id(int)<para />
/// response:空
/// </summary>
public class RqtLegionRemoveMember : MyNetRequester
{
    public const byte TYPE = 12;
    protected int _playerID;

    public RqtLegionRemoveMember(int playerID)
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
            Player.Instance.LegionMgr.Self.RemoveMemberById(_playerID);
        }
        return null;
    }
}
