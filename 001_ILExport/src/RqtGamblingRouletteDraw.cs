/*
 * Sends a roulette draw on the Gambling channel as two booleans, first-draw then ten-draw. On a
 * zero _code, GamblingManager reads the reply, and then the player's gambling coins are adjusted.
 */
using Core;


public class RqtGamblingRouletteDraw : MyNetRequester
{
    public const byte TYPE = 2;
    bool isFirst;
    bool isTen;
    public RqtGamblingRouletteDraw(bool isFirst, bool isTen)
        : base(NetChannels.Gambling, NetConnectName.Default)
    {
        this.isFirst = isFirst;
        this.isTen = isTen;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteBoolean(isFirst);
        data.WriteBoolean(isTen);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {//注意这行第一次抽奖也起到了获取数据的作用
            GamblingManager.Instance.ByteRead(data);
            if(!isFirst)
            {
                // A later draw subtracts the single-draw cost by passing its negative, so a cost
                // of 50 passes -50. The first draw calls SetLuckDrawCoin instead.
                GamblingManager.Instance.SetGamblingCion(-GamblingManager.Instance.GetGamblingInfo().SignleCion);
            }
            else
            {
                GamblingManager.Instance.SetLuckDrawCoin();
            }
        }
        return null;
    }
}
