/*
 * Tracks an empire task target that is met once any hero reaches the level stored in subData[0].
 * Value becomes 1 when the target is met and 0 otherwise. ReadBytes loads the stored value and the
 * finished flag, subscribes to hero level commands unless the target is finished, then recomputes.
 * Each command recomputes; on a change it dispatches an activity update, and it unsubscribes once
 * Value reaches TargetValue.
 */
using Core;
using System.Collections.Generic;

public class EmpireTaskHeroTarget : EmpireTaskTarget, ICmdReceiver
{

    protected readonly int[] subData;

    public override EmpireTaskTarget ReadBytes(ByteArray data, int startFight)
    {
        value = data.ReadInt32();
        Finish = data.ReadBoolean();

        if(!Finish)
        {
            this.RegistCmd("Hero_LevelUp");
            this.RegistCmd("Hero_BatchUpdate");
        }
        

        // The recompute overwrites the value just read, so the current hero list decides the
        // state.
        InitTarget();
        return this;
    }


    public void HandlerCmd(string cmd, params object[] args)
    {
        int old_value = Value;

        InitTarget();

        if(old_value != Value)
        {
            CMDCenter.DispatchCmd("Common_Activity_Update", activitySid, Player.Instance.CommonActivityMgr.GetActivity<EmpireTask>(activitySid), this);
            if (Value >= TargetValue)
                this.UnRegistAllCmd();
        }
    }

    private void InitTarget()
    {
        List<Hero> heroList = Player.Instance.HeroMgr.GetHeroList();
        int maxLevel = 0;
        foreach (Hero hero in heroList)
        {
            if (hero.Level > maxLevel)
                maxLevel = hero.Level;
        }
        // Example: hero levels 12 and 30 against a threshold of 25 give 1. An empty hero list
        // leaves maxLevel at 0.
        this.value = maxLevel >= subData[0] ? 1 : 0;

        SetState(Finish ? ActivityItemState.Recived : (Value >= TargetValue ? ActivityItemState.CanRecived : ActivityItemState.NoRecived));
    }

    public override void Destroy()
    {
        base.Destroy();
        this.UnRegistAllCmd();
    }
}
