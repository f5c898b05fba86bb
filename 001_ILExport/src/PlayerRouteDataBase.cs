using Core;

/// <summary>
/// 线路数据基类
/// </summary>
public class PlayerRouteDataBase : RouteDataBase
{
    /// <summary>
    /// 构造方法
    /// </summary>
    public PlayerRouteDataBase()
    {
    }

    /// <summary>
    /// 更新速度
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="endTime"></param>
    public void UpdateSpeed(ushort speed, int endTime)
    {
        // Speed is set before the end time so anything derived from the new end time sees the new
        // speed.
        SetSpeed(speed);
        UpdateEndTime(endTime);
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="data"></param>
    public virtual void UpdateReadByte(ByteArray data)
    {
        // Wire order: status, end time, full trip time, speed.
        status = (StatusEnum)(sbyte)data.ReadUInt8();
        int endTime = data.ReadInt32();
        this.initNeedTime = data.ReadInt32();
        SetSpeed(data.ReadUInt16());
        UpdateEndTime(endTime);
    }

    /// <summary>
    /// 获取icon
    /// </summary>
    public virtual string GetIcon()
    {
        return "RightSideZhaoMu";
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    public virtual string GetName()
    {
        return TargetName;
    }

    /// <summary>
    /// 更新相关数据
    /// </summary>
    public virtual void UpdateRelevant()
    {

    }
}
