/*
 * Fetches the legion's asset history, a donation list followed by a spending list, and decodes it
 * into LegionSelf in one call when the result code is zero.
 */
using Core;

/// <summary>
/// 军团资产明细<para />
/// request:空<para />
/// response:捐献数量(byte)+消息...,消耗数量(byte)+消息...
/// </summary>
public class RqtLegionPropertyDetailInfo : MyNetRequester
{
    public const byte TYPE = 29;

    public RqtLegionPropertyDetailInfo()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.DecodePropertyMsgList(data);
        }
        return new MyErrResponse(this, _code);
    }
}
