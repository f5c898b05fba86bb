/*
 * Ping request on the Ping channel; the reply body is not read, and each reply becomes an RspPing
 * tied to this instance, which NetPinger matches.
 */
using Core;
using UnityEngine;

public class RqtPing : MyNetRequester
{
    public RqtPing() : base(NetChannels.Ping)
    {

    }

    protected override INetResponse Decode(ByteArray data)
    {
        return new RspPing(this);
    }

    public class RspPing : INetResponse
    {
        public RspPing(NetRequester requester) : base(requester) { }
    }

}
