/*
 * Requests gambling data on the Gambling channel, sending isFirst as one boolean. On a zero _code,
 * the rest of the reply and the same flag go to GamblingManager.GamblingByteRead.
 */
using Core;

public class RqtGetGamblingInfo : MyNetRequester
{
    public const byte TYPE = 1;
    bool isFirst = false;
    public RqtGetGamblingInfo(bool isFirst)
        : base(NetChannels.Gambling, NetConnectName.Default)
    {
        this.isFirst = isFirst;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteBoolean(isFirst);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if(_code == 0)
        {
            GamblingManager.Instance.GamblingByteRead(data,isFirst);
        }

        return null;
    }
}
