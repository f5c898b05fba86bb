/// <summary>
/// Wraps a timed mission as a time queue entry, copying its completion time and duration into the
/// base queue.
/// </summary>
public class MissionTimeQueue : TimeQueue
{
    public TimeMission Mission { get; private set; }
    public MissionTimeQueue(TimeMission mission)
    {
        this.Mission = mission;
        base.CompleteTime = mission.CompletedTime;
        base.TotalTime = mission.Time;
    }
}
