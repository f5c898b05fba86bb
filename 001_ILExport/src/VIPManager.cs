using Core;

/// <summary>
/// VIP：等级、积分与激活截止时间。等级的特权（VIP_PRESET 的属性，按等级取值）只在激活期间生效；
/// 积分满 VIP_UPGRADEPOINT 的当级所需即升一级，升级后余下的积分留在下一级。
/// </summary>
public class VIPManager : ICmdReceiver
{
    private byte level;
    private int point;
    private int endDate;

    public byte Level
    {
        get { return level; }
    }

    public int Point
    {
        get { return point; }
    }

    /// <summary>
    /// 激活截止时间（服务器时间）
    /// </summary>
    public int EndDate
    {
        get { return endDate; }
    }

    public VIPManager()
    {
        this.RegistCmd("ServerTime");
    }

    /// <summary>
    /// Wire order: level(byte), point(i32), activation end time(i32).
    /// </summary>
    public void BytesRead(ByteArray data)
    {
        level = data.ReadUInt8();
        point = data.ReadInt32();
        endDate = data.ReadInt32();
    }

    public bool IsActiving()
    {
        return endDate > ServerDateSync.Instance.ServerUTC;
    }

    public int GetRemainTime()
    {
        return IsActiving() ? endDate - ServerDateSync.Instance.ServerUTC : 0;
    }

    /// <summary>
    /// One entry of VIP_UPGRADEPOINT per level below the top: entry i is what level i needs to
    /// reach level i + 1.
    /// </summary>
    public int GetMaxLevel()
    {
        return CommonConfig.GetConfig(CommonCfgType.VIP_UPGRADEPOINT).Datas.Length;
    }

    public bool IsMax()
    {
        return level >= GetMaxLevel();
    }

    /// <summary>
    /// 升到下一级所需积分
    /// </summary>
    public int GetUpgradePoint()
    {
        int[] points = CommonConfig.GetConfig(CommonCfgType.VIP_UPGRADEPOINT).Datas;
        return level < points.Length ? points[level] : 0;
    }

    /// <summary>
    /// 激活时间（秒）：extends a running activation, or starts one from now.
    /// </summary>
    public void AddTime(int seconds)
    {
        bool activing = IsActiving();
        endDate = (activing ? endDate : ServerDateSync.Instance.ServerUTC) + seconds;
        if (!activing)
        {
            Player.Instance.UpdateStatusProperty();
            CMDCenter.DispatchCmd("VIP_ACTIVING");
        }
    }

    public void AddPoint(int value)
    {
        point += value;
        bool levelUp = false;
        while (!IsMax() && point >= GetUpgradePoint())
        {
            point -= GetUpgradePoint();
            level++;
            levelUp = true;
        }
        CMDCenter.DispatchCmd("VIP_POINTCHANGE");
        if (levelUp)
        {
            Player.Instance.UpdateStatusProperty();
            CMDCenter.DispatchCmd("VIP_LEVELUP");
        }
    }

    /// <summary>
    /// 可出征部队数：一个 MARCH_UNLOCK 的 VIP 等级门槛对应一支
    /// </summary>
    public int GetMarchCountByVip()
    {
        int count = 0;
        int[] unlocks = CommonConfig.GetConfig(CommonCfgType.MARCH_UNLOCK).Datas;
        for (int i = 0; i < unlocks.Length; i++)
        {
            if (level >= unlocks[i])
            {
                count++;
            }
        }
        return count;
    }

    public StatusPropertyCollect GetAllStatusProperty()
    {
        StatusPropertyCollect collect = new StatusPropertyCollect();
        if (IsActiving())
        {
            int[] presets = CommonConfig.GetConfig(CommonCfgType.VIP_PRESET).Datas;
            for (int i = 0; i < presets.Length; i++)
            {
                collect.Add(BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity((ushort)presets[i]).SetIndex(level));
            }
        }
        return collect;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        // The activation ends on the first tick past the end time.
        if (cmd == "ServerTime" && endDate != 0 && endDate <= ServerDateSync.Instance.ServerUTC)
        {
            endDate = 0;
            Player.Instance.UpdateStatusProperty();
            CMDCenter.DispatchCmd("VIP_DISABLE");
        }
    }
}
