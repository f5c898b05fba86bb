/*
 * Appoints a legion member to a post and mirrors the change locally once the server accepts.
 */
using Core;

/// <summary>
/// 任命职位<para />
/// request:成员id(int),职位(byte)<para />
/// response:空
/// </summary>
public class RqtLegionPostAppointment : MyNetRequester
{
    public const byte TYPE = 14;
    protected int _playerID;
    protected LegionPost.Value _post;

    public RqtLegionPostAppointment(int playerID, LegionPost.Value post)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _playerID = playerID;
        _post = post;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_playerID);
        data.WriteInt8((byte)_post);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            // When the target is the player, the separate self-member record must be updated as
            // well as the member list entry.
            if (_playerID == Player.Instance.UserID)
            {
                self.SelfMemberInfo.SetPost(_post);
            }
            // The null-conditional skips a member not present in the locally loaded list.
            self.GetMemberByPlayerId(_playerID)?.SetPost(_post);
        }
        return new MyErrResponse(this, _code);
    }
}
