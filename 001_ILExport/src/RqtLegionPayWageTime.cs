/*
 * Fetches the wage-payment state for a given legion id and decodes it into the player's own
 * LegionSelf.
 */
using Core;

/// <summary>
/// 工资发放状态<para />
/// request:军团id(int)<para />
/// response:工资发放状态(同LegionSelf.DecodeWagesPayState)
/// </summary>
public class RqtLegionPayWageTime : MyNetRequester
{
    public const byte TYPE = 28;
    protected int _legionID;

    public RqtLegionPayWageTime(int legionID)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _legionID = legionID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_legionID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The state goes into the player's own legion regardless of which legion id was sent.
            Player.Instance.LegionMgr.Self.DecodeWagesPayState(data);
        }
        return null;
    }
}
