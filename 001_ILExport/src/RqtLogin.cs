/*
 * Builds the login request on the Login channel and decodes its reply. The reply begins with the
 * status byte, which base.Decode reads. A nonzero status is followed by an error message and
 * yields MyErrResponse. On success the reply carries server time data for ServerDateSync, and
 * Player decodes the rest.
 */
using Core;
using UnityEngine;

public class RqtLogin : MyNetRequester
{
    public const byte TYPE = 1;

    private byte netState;
    private bool isSendSystemInfo;
    private string systemInfoJson;
    private string uid;

    public RqtLogin(string uid, byte netState, bool isSendSystemInfo = false, string systemInfoJson = null) : base(NetChannels.Login)
    {
        this.uid = uid;
        this.isSendSystemInfo = isSendSystemInfo;
        this.systemInfoJson = systemInfoJson;
        this.netState = netState;
    }

    /// <summary>
    /// The constructor's arguments, in its order.
    /// </summary>
    protected override void Encode(ByteArray data)
    {
        data.WriteUTF8(uid);
        data.WriteUInt8(netState);
        data.WriteBoolean(isSendSystemInfo);
        data.WriteUTF8(systemInfoJson);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        // base.Decode consumes the status byte and shows the error tip, so an error reply both
        // shows a tip and logs the server's message.
        base.Decode(data);
        if (_code != 0)
        {

            string msg = data.ReadUTF8();
            Debug.LogErrorFormat("Response Error = > {0}({1}:{2}):\n\t{3}", GetType().Name, _channel.ToString(), TYPE, msg);
            return new MyErrResponse(this, TYPE);
        }
        Debug.LogFormat("Response succ= > {0}({1}:{2})", GetType().Name, _channel.ToString(), TYPE);
        // 处理登录响应逻辑
        sbyte tz_hours = data.ReadInt8();
        sbyte dst_hours = data.ReadInt8();
        uint serv_sec = data.ReadUInt32();
        // Time-zone hours are converted to seconds, e.g. 8 becomes 28800; DST is passed on as raw
        // hours.
        ServerDateSync.Instance.SetServerDateTime(serv_sec, tz_hours * 3600, dst_hours);
        // Player reads every remaining byte, so its field order must match the server's reply
        // layout.
        Player.Instance.Decode(data);
        return null;
    }
}
