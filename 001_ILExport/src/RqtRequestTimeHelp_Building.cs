using Core;

/// <summary>
/// Asks the legion for time help on a running build; a build can ask once.<para />
/// request: build id(i32)<para />
/// response: code
/// </summary>
public class RqtRequestTimeHelp_Building : MyNetRequester
{
    public const byte TYPE = 7;

    private int _queueId;

    public RqtRequestTimeHelp_Building(int queueId) : base(NetChannels.Building, NetConnectName.Default)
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
            BuildingBuildInfo info = Player.Instance.City.buildInfoMgr.Get(_queueId);
            if (info != null)
            {
                info.SetIsAlreadyRequestTimeHeop(true);
            }
        }
        return null;
    }
}
