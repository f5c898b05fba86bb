using Core;

/// <summary>
/// Asks the legion for time help on a running research; a research can ask once.<para />
/// request: research id(i32)<para />
/// response: code
/// </summary>
public class RqtRequestTimeHelp_Tech : MyNetRequester
{
    public const byte TYPE = 7;

    private int _queueId;

    public RqtRequestTimeHelp_Tech(int queueId) : base(NetChannels.Technology, NetConnectName.Default)
    {
        _queueId = queueId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_queueId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            TechnologyUpgradingInfo info = Player.Instance.TecMgr.UpgradingMgr.Get(_queueId);
            if (info != null)
            {
                info.SetIsAlreadyRequestTimeHeop(true);
            }
        }
        return null;
    }
}
