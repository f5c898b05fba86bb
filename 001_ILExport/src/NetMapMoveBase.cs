using Core;

/// <summary>
/// 迁城: moves the player's base to a map cell, using one base-move item (2103) or gold.<para />
/// request: x(int), y(int), use gold(bool)<para />
/// response: code, gold(int)
/// </summary>
public class NetMapMoveBase : MyNetRequester
{
    public const byte TYPE = 4;

    private int x;
    private int y;
    private bool isUseGold;

    public NetMapMoveBase(int x, int y, bool isUseGold) : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.x = x;
        this.y = y;
        this.isUseGold = isUseGold;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(x);
        data.WriteInt32(y);
        data.WriteBoolean(isUseGold);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            // Moving without gold uses up one of prop 2103.
            if (!isUseGold)
            {
                Player.Instance.PropMgr.UsedProp(CommonValue.BASE_FIXED_ITEM_ID, 1);
            }
            Player.Instance.UpdatePositon((short)x, (short)y);
        }
        return null;
    }
}
