/*
 * Level-limit target that stores its current level and Over/Stop flags. It builds translated
 * progress and description strings and updates its claim state.
 */
using Core;

public class LimitUpgradeTarget : ActivityTarget, ITaskTarget
{
    private readonly int target;

    private int value;

    private readonly string name;

    public int TargetValue => target;

    public int Value => value;

    public string ProgressStr => Language.Trans("##8224", Value, TargetValue);

    public string Desc => Language.Trans("##" + name, TargetValue);

    public bool SetState(int level, bool over, bool stop)
    {
        Over = over;
        Stop = stop;
        value = level;
        // The level and flags are stored before this check, so progress text stays current even
        // after the reward is received.
        if (State == ActivityItemState.Recived) return false;
        var state = value >= target ? ActivityItemState.CanRecived : ActivityItemState.NoRecived;
        // Returning false when nothing changed lets callers refresh only on real transitions.
        if (state == State) return false;
        State = state;
        return true;
    }
}
