using Core;
using System;


/// <summary>
/// 获取虚空任务
/// </summary>
public class RqtGetEmpireTask : MyNetRequester
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public const byte TYPE = 33;

    /// <summary>
    /// 活动Sid
    /// </summary>
    private ushort activitySid = 0;

	/// <summary>
	/// 构造
	/// </summary>
    public RqtGetEmpireTask(ushort activitySid)
        : base(NetChannels.CommonActivity)
    {
        this.activitySid = activitySid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(activitySid);
    }

	/// <summary>
	/// 第一个参数格式:
	/// ========NAME==DESC====SIZE
	/// activitySid   UInt16  UInt16
	/// </summary>
	/// <param name="data">Data.</param>
    override protected INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        // Result code 0 means success; only then does the rest of the payload exist.
        if (_code == 0)
        {
            bool isGet = data.ReadBoolean();
            if (isGet)
            {
                // The activity body follows the flag only when it is true, and is read from the
                // same stream.
                Player.Instance.CommonActivityMgr.AddActivity(activitySid, data);
            }
        }
        return null;
    }
}
