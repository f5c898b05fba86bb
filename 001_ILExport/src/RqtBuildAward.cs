/*
 * Claims the city building award. On success it records the new CITY_AWARD state, sums the award
 * entries in the reply and shows them against the ShiZhengTing building.
 */
using Core;

public class RqtBuildAward : MyNetRequester
{
    public const byte TYPE = 8;

    public RqtBuildAward() : base(NetChannels.Building, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The previous CITY_AWARD value is captured before the reply overwrites it, so the
            // prompt receives the old date.
            int _lastDate = Player.Instance.MainState.GetState((ushort)MainStateEnum.CITY_AWARD);
            Player.Instance.MainState.SetState((ushort)MainStateEnum.CITY_AWARD, data.ReadInt32());
            int count = data.ReadUInt8();
            AwardData _award = new AwardData();
            // A byte count of entries follows the new state, and each entry is read and added into
            // one AwardData total.
            for (int i = 0; i < count; ++i)
            {
                AwardData _temp = new AwardData().BytesRead(data);
                _award += _temp;
            }

            _award.UnpackAward();
            PrompTools.ShowBuildingAward(Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing), _lastDate, _award);
        }
        return null;
    }
}
