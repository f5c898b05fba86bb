/*
 * Requests server time on the Login channel and reads the reply itself without calling
 * base.Decode, so Code is not updated and no error tip appears. On success it reads the same time
 * fields as RqtLogin.
 */
using UnityEngine;
using Core;

public class ServerTimeRequester : MyNetRequester
{
    public const int Type = 5;

    public ServerTimeRequester() : base(NetChannels.Login)
    {

    }


    protected override INetResponse Decode(ByteArray data)
    {
        // Read as a signed byte, unlike the unsigned status byte in the base class.
        int ret = data.ReadInt8();
        if (ret != 0)
        {
            Debug.LogErrorFormat("Response Error => {0}({1}:{2}):code={3}", GetType().Name, _channel.ToString(), Type, ret);
            return null;
        }
        // 处理服务器时间请求响应逻辑
        sbyte tz_hours = data.ReadInt8();
        sbyte dst_hours = data.ReadInt8();
        uint serv_sec = data.ReadUInt32();
        ServerDateSync.Instance.SetServerDateTime(serv_sec, tz_hours * 3600, dst_hours);
        return null;
    }
}
