/*
 * Holds one timed boss entry on top of TimeLimitData. BytesRead decodes the base fields and then
 * fixes State from Open and time. The Time getter works out a timestamp from the server clock in
 * ServerDateSync and the start or end offsets, unless time already holds a value.
 */
using Core;

public class LimitBossData : TimeLimitData
{
    private readonly ushort typeSid;
    public ushort TypeSid
    {
        get
        {
            return typeSid;
        }
    }

    public override int Time
    {
        get
        {
            // When closed, the result is ServerUTC + Time2Zero + t_startTime. If Time2Zero +
            // t_startTime reaches 86400, 86400 is taken off. For example, 3600 + 90000 = 93600
            // gives ServerUTC + 7200.
            if (open == false)
            {
                return ServerDateSync.Instance.Time2Zero + t_startTime >= 86400 ?
                   ServerDateSync.Instance.ServerUTC + (int)ServerDateSync.Instance.Time2Zero + t_startTime - 86400 :
                   (int)(ServerDateSync.Instance.ServerUTC + ServerDateSync.Instance.Time2Zero + t_startTime);
            }
            else if (time == 0)
            {
                // Open with no time in the data: the end offset is counted from the server clock,
                // with 86400 always taken off.
                return ServerDateSync.Instance.ServerUTC + (int)ServerDateSync.Instance.Time2Zero + t_endTime - 86400;
            }
            else
                return time;
        }
    }

    private LimitState state = LimitState.Uncoming;
    public override LimitState State
    {
        get { return state; }
    }

    public override void BytesRead(ByteArray data)
    {
        base.BytesRead(data);
        // The state comes from the decoded fields. Open with time 0 gives 2, open with any other
        // time gives 0, and closed gives 1.
        state = (LimitState)(Open ? (time == 0 ? 2 : 0) : 1);
    }

    public override string ToString()
    {
        return string.Format("Name1 = {0},Name2 = {1},Open = {2}, Time = {3}",
            Name,  RemarkName, open, time);
    }
}
