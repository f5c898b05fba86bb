using Core;

/// <summary>
/// Tells the server that a research has run out; the client has already levelled the technology
/// (TechnologyUpgradingManager).<para />
/// request: empty<para />
/// response: code
/// </summary>
public class RqtTechnologyCompleteNotify : MyNetRequester
{
    public const byte TYPE = 6;

    public RqtTechnologyCompleteNotify() : base(NetChannels.Technology, NetConnectName.Default)
    {
    }
}
