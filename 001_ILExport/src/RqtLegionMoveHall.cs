/*
 * Requests moving the legion hall to x, y, optionally paying with gold; on success the reply
 * updates gold, the prop stock and the stored hall coordinate.
 */
using Core;
/// <summary>
/// 请求军团迁移大厅
/// </summary>
public class RqtLegionMoveHall : MyNetRequester
{
    public const byte TYPE = 38;

    int x;
    int y;
    bool isUseGold;

    public RqtLegionMoveHall(int x,int y,bool isUseGold)
    : base(NetChannels.Legion, NetConnectName.Default)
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

        // Only code 0 reads the payload: it sets the gold total, uses one of prop 2104 when gold
        // was not chosen, and moves the hall to x, y. Decode returns null either way.
        if (_code == 0)
        {
            int propSum = data.ReadInt32();
            Player.Instance.SetGold(propSum);

            if(!isUseGold) 
            {
                Player.Instance.PropMgr.UsedProp(2104, 1);
            }

            Player.Instance.LegionMgr.Self.SetHallCoordinate(x,y);
        }

        return null;
    }
}
