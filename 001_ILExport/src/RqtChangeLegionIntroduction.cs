/*
 * Sends a new legion introduction as UTF-8 and, once the server accepts it, stores that same
 * string on the player's own legion.
 */
using Core;

/// <summary>
/// 修改军团宗旨<para />
/// request:宗旨(string)<para />
/// response:空
/// </summary>
public class RqtChangeLegionIntroduction : MyNetRequester
{
    public const byte TYPE = 16;
    protected string _introduction;

    public RqtChangeLegionIntroduction(string introduction)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _introduction = introduction;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUTF8(_introduction);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.SetIntroduction(_introduction);
        }
        // Success gives null; any other code comes back wrapped in a MyErrResponse for the caller.
        return _code == 0 ? null : new MyErrResponse(this, _code);
    }
}
