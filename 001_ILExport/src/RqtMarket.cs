using Core;

/// <summary>
/// Asks for the goods of the market; Market keeps them and raises Market_Init.<para />
/// request: empty<para />
/// response: code, goods list (Market.BytesRead)
/// </summary>
public class RqtMarket : MyNetRequester
{
    public const byte TYPE = 1;

    public RqtMarket() : base(NetChannels.Market, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.Market.BytesRead(data);
        }
        return null;
    }
}
