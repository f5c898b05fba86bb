/// <summary>
/// Rank award entry that adds a read-only task type byte, which defaults to zero.
/// </summary>
public class ActivityRankAward : RankAward
{
    public byte TaskType
    {
        get
        {
            return taskType;
        }
    }
    
    protected readonly byte taskType = 0;
}
