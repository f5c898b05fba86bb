/*
 * City wall requests on the building channel: refill the wall at once, repair it, or put out a
 * fire. None of them override Encode. On success each updates Player.Instance.Wall through
 * SetWallStatus, whose second argument is kept as OutFireDate by repair and set to 0 by the other
 * two.
 */
using Core;

/// <summary>
/// 立即回满<para />
/// 请求：空块<para />
/// response:应用强化石数量(int)
/// </summary>
public class RqtAddAllDefenceValue : MyNetRequester
{
    public const byte TYPE = 11;

    public RqtAddAllDefenceValue()
        : base(NetChannels.Building, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);

        if (_code == 0)
        {
            Player p = Player.Instance;
            // The single reply int becomes the player's coin total, and then the wall value is set
            // to MaxWallValue.
            p.SetCoin(data.ReadInt32());
            CityWall wall = p.Wall;
            wall.SetWallStatus(wall.MaxWallValue, 0);
        }

        return null;
    }
}

/// <summary>
/// 修复城防<para/>
/// request:空块<para/>
/// response:城防值(int),DEC_MONEY状态值(int)<para/>
/// </summary>
public class RqtAddDefenceValue : MyNetRequester
{
    public const byte TYPE = 9;

    public RqtAddDefenceValue() : base(NetChannels.Building, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);

        if (_code == 0)
        {
            Player p = Player.Instance;
            CityWall _wall =p.Wall;
            // Two ints are read in order: first the new wall value, then the DEFENCE_VALUE_TIME
            // state. The fire date is passed through unchanged.
            _wall.SetWallStatus(data.ReadInt32(), _wall.OutFireDate);
            p.MainState.SetState((ushort)MainStateEnum.DEFENCE_VALUE_TIME, data.ReadInt32());
            
        }
        return null;
    }
}

/// <summary>
/// 灭火<para/>
/// request:空<para/>
/// response:强化石应用数(int)<para/>
/// </summary>
public class RqtOutFire : MyNetRequester
{
    public const byte TYPE = 10;

    public RqtOutFire() : base(NetChannels.Building, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);

        if (_code == 0)
        {
            Player p = Player.Instance;
            p.SetCoin(data.ReadInt32());
            CityWall _wall = p.Wall;
            // Putting out the fire keeps the current wall value and only sets the second status
            // value to 0.
            _wall.SetWallStatus(_wall.WallValue, 0);
        }
        return null;
    }
}
