using Core;

/// <summary>
/// Makes a formation the city's defense formation.<para />
/// request: formation id(u8)<para />
/// response: code
/// </summary>
public class RqtDefenseSetting : MyNetRequester
{
    public const byte TYPE = 13;

    private byte _troopsId;

    public RqtDefenseSetting(byte troopsId) : base(NetChannels.Building, NetConnectName.Default)
    {
        _troopsId = troopsId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(_troopsId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.Wall.DefenseTroopID = _troopsId;
        }
        return null;
    }
}
