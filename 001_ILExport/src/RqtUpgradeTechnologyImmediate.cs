using Core;

/// <summary>
/// Researches the next level of a technology at once for coin, which also covers the missing
/// resources.<para />
/// request: technology sid(u16)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtUpgradeTechnologyImmediate : MyNetRequester
{
    public const byte TYPE = 2;

    private Technology _technology;

    public RqtUpgradeTechnologyImmediate(Technology technology) : base(NetChannels.Technology, NetConnectName.Default)
    {
        _technology = technology;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_technology.Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            // What the player holds of the cost is spent too; the coin paid only for the rest.
            _technology.GetCondittion().ExcuCondition();
            // Listeners of Tecnology_Complete read the finished research from its info.
            TechnologyUpgradingInfo info = new TechnologyUpgradingInfo(_technology.Sid);
            Player.Instance.TecMgr.LevelUPTechnology(_technology.Sid);
            CMDCenter.DispatchCmd("Tecnology_Complete", info);
        }
        return null;
    }
}
