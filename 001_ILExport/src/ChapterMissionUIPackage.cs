using UnityEngine;

/// <summary>
/// 章节任务界面包装类
/// </summary>
public class ChapterMissionUIPackage {

    /// <summary>
    /// 是否收起
    /// </summary>
    public bool IsExpend { get; set; }

    /// <summary>
    /// 任务
    /// </summary>
    public ChapterMission Mission { get; set; }

    /// <summary>
    /// 是否完成
    /// </summary>
    public bool IsComplete { get; set; }

    /// <summary>
    /// 是否显示描述
    /// </summary>
    public bool IsDesc { get; set; }

    /// <summary>
    /// 初始化
    /// </summary>
    public ChapterMissionUIPackage(ChapterMission mission,bool isComplete, bool isExpend = false, bool isDesc = false)
    {
        // Stores the values as passed; by default the entry starts collapsed with no description
        // shown.
        Mission = mission;
        IsComplete = isComplete;
        IsExpend = isExpend;
        IsDesc = isDesc;
    }
}
