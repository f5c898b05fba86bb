/*
 * Fight-power target that is claimable once a given value reaches its threshold.
 */
using Core;

public class FightPowerUpTarget : ActivityTarget
{
    protected readonly int target;

    public int TargetValue => target;

    public bool SetState(int prosperity)
    {
        // Received is final. The method returns true only when the state actually changes.
        if (State == ActivityItemState.Recived) return false;
        var state = prosperity < TargetValue ? ActivityItemState.NoRecived : ActivityItemState.CanRecived;
        if (state == State) return false;
        State = state;
        return true;
    }
}
