/*
 * Fetches the legion military awards not yet claimed; no body is sent, and on code 0 the player's
 * legion record decodes the reply through DecodeMilitaryAward.
 */
using Core;

/// <summary>
/// 军事嘉奖（未领取的奖励）<para />
/// request:空<para />
/// response:军事经验(int)+数量(short)+(sid(short)+奖励)...
/// </summary>
public class RqtGetLegionMilitaryAward : MyNetRequester
{
    public const byte TYPE = 33;

    public RqtGetLegionMilitaryAward()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.DecodeMilitaryAward(data);
        }
        // Success returns null; a failing code is wrapped in a MyErrResponse.
        return _code == 0 ? null : new MyErrResponse(this, _code);
    }
}
