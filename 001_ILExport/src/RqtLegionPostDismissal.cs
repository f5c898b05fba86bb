/*
 * Removes a member's post, returning them to ordinary member, and mirrors that locally on success.
 */
using Core;

/// <summary>
/// 撤销职位（降为普通成员）<para />
/// request:成员id(int),原职位(byte)<para />
/// response:空
/// </summary>
public class RqtLegionPostDismissal : MyNetRequester
{
    public const byte TYPE = 15;
    protected int _playerID;
    protected LegionPost.Value _post;

    public RqtLegionPostDismissal(int playerID, LegionPost.Value post)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _playerID = playerID;
        _post = post;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_playerID);
        // The old post is sent with the request but never applied locally; only Member is written
        // back.
        data.WriteInt8((byte)_post);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            if (_playerID == Player.Instance.UserID)
            {
                self.SelfMemberInfo.SetPost(LegionPost.Value.Member);
            }
            // As with the self record above, a member missing from the loaded list is skipped
            // rather than failing.
            self.GetMemberByPlayerId(_playerID)?.SetPost(LegionPost.Value.Member);
        }
        return null;
    }
}
