using Core;

/// <summary>
/// Tells the server that a building queue entry ran out; the level-up is already done locally.<para />
/// request: (empty)<para />
/// response: code
/// </summary>
public class RqtBuildingCompleteNotify : MyNetRequester
{
    public const byte TYPE = 20;

    public RqtBuildingCompleteNotify() : base(NetChannels.Building, NetConnectName.Default) { }
}
