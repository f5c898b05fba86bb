/*
 * Creates a legion from a name, short name and flag, sent in that order. On success it sets the
 * player's gold from the first reply int, builds the player's own legion from the remaining bytes
 * and gives the player the Marshal post.
 */
using Core;

public class RqtCreateLegion : MyNetRequester
{
    public const byte TYPE = 2;
    protected string _name;
    protected string _shortName;
    protected int _flag;


    public RqtCreateLegion(string name, string shortName, int flag)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _name = name;
        _shortName = shortName;
        _flag = flag;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUTF8(_name);
        data.WriteUTF8(_shortName);
        data.WriteInt32(_flag);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player p = Player.Instance;
            p.SetGold(data.ReadInt32());
            p.LegionMgr.CreateSelf().Decode(data).SelfMemberInfo.SetPost(LegionPost.Value.Marshal);
        }

        // An error response carrying _code is returned in both outcomes, including a zero code on
        // success.
        return new MyErrResponse(this, _code);
    }
}
