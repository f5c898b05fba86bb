using Core;

/// <summary>
/// Upgrades a building to its next level at once for coin, which also covers the missing
/// resources.<para />
/// request: building id(u16)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtUpgradeBuildingImmediate : MyNetRequester
{
    public const byte TYPE = 3;

    private Building _building;

    public RqtUpgradeBuildingImmediate(Building building) : base(NetChannels.Building, NetConnectName.Default)
    {
        _building = building;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_building.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            // What the player holds of the cost is spent too; the coin paid only for the rest.
            _building.GetCondittion().ExcuCondition();
            // Listeners of Building_BuildCompleteByCoin read the building from its info, after the
            // level has gone up.
            BuildingBuildInfo info = new BuildingBuildInfo(_building.Id);
            _building.LevelUP();
            CMDCenter.DispatchCmd("Building_BuildCompleteByCoin", info);
        }
        return null;
    }
}
