/*
 * Tracks the city wall's defence value, its maximum and the time its fire ends, and lowers the
 * value locally while the wall burns between server updates. BytesRead or SetWallStatus load the
 * value and fire end time, and set fireCount to the number of whole FIRE_INTERVAL steps still
 * left. Each "ServerTime" command then compares the steps left with fireCount and subtracts
 * FIRE_RATE for every step that has passed. UpdateWallMaxValue takes the maximum from the player's
 * properties and adds any rise to the current value. Destory unregisters the command subscription
 * that the constructor makes.
 */
using Core;

/// <summary>
/// 城防数据
/// </summary>
public class CityWall : ICmdReceiver
{
    /// <summary>
    /// 城防掉血间隔
    /// </summary>
    public const int FIRE_INTERVAL = 20;

    /// <summary>
    /// 城防掉血速率
    /// </summary>
    public const int FIRE_RATE = 2;

    /// <summary>
    /// 最大城防值
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    int maxWallValue;
    /// <summary>
    /// 最大城防值
    /// </summary>
    public int MaxWallValue
    {
        get
        {
            return maxWallValue;
        }
        private set
        {
            maxWallValue = value;
        }
    }

    /// <summary>
    /// 当前城防值
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    int wallValue;
    public int WallValue
    {
        get
        {

            return wallValue;
        }
        private set
        {
            wallValue = value;
        }
    }
    /// <summary>
    /// 房屋被烧的日期
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    int outFireDate;
    public int OutFireDate
    {
        get
        {
            return outFireDate;
        }
        private set
        {
            outFireDate = value;
        }
    }

    /// <summary>
    /// 城防兵种ID
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    byte defenseTroopID;
    public byte DefenseTroopID
    {
        get
        {
            return defenseTroopID;
        }
        set
        {
            defenseTroopID = value;
        }
    }

    /// <summary>
    /// 燃烧倒计时
    /// </summary>
    int fireCount;

    

    public CityWall()
    {
        this.fireCount = 0;
        // Subscribes to the server clock, so HandlerCmd runs on every server time tick until
        // Destory unregisters it.
        this.RegistCmd("ServerTime", false, CmdPriority.CLOCK);
    }

    /// <summary>
    /// 更新城防最大值
    /// </summary>
    public void UpdateWallMaxValue()
    {
        // The old maximum is kept so that only the difference is applied; 0 means no maximum has
        // been loaded yet or Reset has been called.
        int maxLast = this.MaxWallValue;
        //获取城防属性值
        this.MaxWallValue = (int)(Player.Instance.Property.GetValue(StatusPropertyType.DefenceValueAdd));
        //第一次请求时不考虑同步
        if (maxLast != 0)
        {
            // For example, a maximum rising from 1000 to 1200 adds 200 to WallValue. A drop in the
            // maximum is not applied, so the current value can end up above the new maximum.
            int subValue = this.MaxWallValue - maxLast;
            if (subValue > 0)
            {
                this.WallValue += subValue;
                Core.CMDCenter.DispatchAsynCmd("Defence_Update");
            }
        }

    }

    /// <summary>
    /// 城防是否满值
    /// </summary>
    /// <returns></returns>
    public bool IsFull()
    {
        // Uses >= so a value above the maximum also counts as full.
        return WallValue >= MaxWallValue;
    }

    /// <summary>
    /// 更新城防面板数值
    /// </summary>
    /// <param name="wallValue">城防值</param>
    /// <param name="outFireDate">燃烧结束日期</param>
    public void SetWallStatus(int wallValue, int outFireDate)
    {
        this.WallValue = wallValue;
        this.OutFireDate = outFireDate;
        // Counts whole fire steps left, for example 95 left divided by 20 gives 4. Later ticks
        // subtract damage against this count.
        this.fireCount = GetWallFireDuration() / FIRE_INTERVAL;
        Core.CMDCenter.DispatchAsynCmd("Defence_Update");
    }

    /// <summary>
    /// 仅用视图更新城防数值
    /// </summary>
    /// <param name="rate"></param>
    public void UpdateWallValue(int rate)
    {
        // The value is neither clamped to 0 nor to the maximum, and a negative rate lowers it.
        this.WallValue += rate;
        Core.CMDCenter.DispatchAsynCmd("Defence_Update");
    }

    /// <summary>
    /// 获取燃烧时间
    /// </summary>
    /// <returns></returns>
    public int GetWallFireDuration()
    {
        int current = ServerDateSync.Instance.ServerUTC;
        // Returns 0 when the fire end time is now or already past, so a wall that is not burning
        // has no duration.
        if (this.OutFireDate > current)
        {
            return this.OutFireDate - current;
        }
        return 0;
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="data"></param>
    public void BytesRead(ByteArray data)
    {
        this.DefenseTroopID = data.ReadUInt8();
        this.WallValue = data.ReadInt32();
        this.OutFireDate = data.ReadInt32();
        // Resets the fire step count the same way SetWallStatus does, but sends no Defence_Update.
        this.fireCount = GetWallFireDuration() / FIRE_INTERVAL;
    }


    public void Reset()
    {
        // With the maximum at 0, the next UpdateWallMaxValue is treated as the first load and adds
        // no difference to the current value.
        MaxWallValue = 0;
    }

    public void Destory()
    {
        this.UnRegistAllCmd();
    }

    void ICmdReceiver.HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            int fireDuration = this.GetWallFireDuration();
            if (fireDuration > 0)
            {
                // Acts only on ticks that land exactly on a step boundary. A missed boundary is
                // made up at the next one: if fireCount is 4 and 40 is left, the step count is 2
                // and the wall loses 2 times 2, which is 4.
                if (fireDuration % FIRE_INTERVAL == 0)
                {
                    int curFireCount = fireDuration / FIRE_INTERVAL;
                    if (curFireCount < this.fireCount)
                    {
                        this.UpdateWallValue((int)(-FIRE_RATE * (this.fireCount - curFireCount)));
                        this.fireCount = curFireCount;
                    }
                }
            }
        }
    }
}
