using Core;

/// <summary>
/// 修改国家/地区<para />
/// request: area code(ushort)<para />
/// response: code
/// </summary>
public class RqtChangeAreaCode : MyNetRequester
{
    public const byte TYPE = 6;

    private ushort areaCode;

    public RqtChangeAreaCode(ushort areaCode) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.areaCode = areaCode;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(areaCode);
    }

    /// <summary>
    /// Null on success; a failure gives a MyErrResponse with the code (ModifyCountryPrompt tells them
    /// apart that way).
    /// </summary>
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetAreaCode(areaCode);
            return null;
        }
        return new MyErrResponse(this, _code);
    }
}
