using Core;

/// <summary>
/// 闯关任务策略（条件）配置。type 为 CONDITION_TYPE，value 为要达到的数量，subValue 为条件对象
/// （建筑类型、科技 id 等）；进度由服务器下发
/// </summary>
public class ChapterMissionCondition : BaseConfig<ChapterMissionCondition, ChapterMissionConditionFactory>
{
    /// <summary>
    /// 条件类型
    /// </summary>
    public readonly byte type;

    /// <summary>
    /// 目标数量
    /// </summary>
    public readonly int value;

    /// <summary>
    /// 条件对象
    /// </summary>
    public readonly int subValue;

    /// <summary>
    /// 当前进度
    /// </summary>
    private int progress;

    /// <summary>
    /// 读取一个 Int32 的进度
    /// </summary>
    public void BytesRead(ByteArray data)
    {
        progress = data.ReadInt32();
    }

    /// <summary>
    /// 进度达到目标数量即满足
    /// </summary>
    public bool IsSatisfy()
    {
        return progress >= value;
    }

    /// <summary>
    /// 填入任务名称与对话的参数：目标数量、当前进度
    /// </summary>
    public string[] GetDescription()
    {
        return new string[] { value.ToString(), progress.ToString() };
    }
}
