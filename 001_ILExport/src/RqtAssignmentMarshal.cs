/*
 * Hands the marshal post to another member by player id. On success the player is demoted, the new
 * marshal is promoted, and the legion's command is set to them locally.
 */
using Core;

/// <summary>
/// 元帅禅让<para />
/// request:新元帅id(int)<para />
/// response:空
/// </summary>
public class RqtAssignmentMarshal : MyNetRequester
{
    public const byte TYPE = 13;
    protected int _playerID;

    public RqtAssignmentMarshal(int playerID)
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
            LegionSelf self = Player.Instance.LegionMgr.Self;
            LegionMember member = self.GetMemberByPlayerId(_playerID);
            self.SelfMemberInfo.SetPost(LegionPost.Value.Member);
            // The player is demoted both in SelfMemberInfo and in their own member-list entry;
            // list entries for either player may be missing, so those calls are skipped on null.
            self.GetMemberByPlayerId(Player.Instance.UserID)?.SetPost(LegionPost.Value.Member);
            member?.SetPost(LegionPost.Value.Marshal);
            // Receives a null name when the new marshal is not in the member list.
            self.SetCommand(_playerID, member?.PlayerName);
        }
        return new MyErrResponse(this, _code);
    }
}
