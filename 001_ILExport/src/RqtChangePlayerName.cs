using Core;

/// <summary>
/// Renames the player, spending one rename item (AppCfg.ModifyNamePropSid).<para />
/// request: new name(string)<para />
/// response: code
/// </summary>
public class RqtChangePlayerName : MyNetRequester
{
    public const byte TYPE = 1;

    private string newName;

    public RqtChangePlayerName(string newName) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.newName = newName;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUTF8(newName);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetPlayerName(newName);
            Player.Instance.PropMgr.UsedProp(AppCfg.ModifyNamePropSid);
        }
        return null;
    }
}
