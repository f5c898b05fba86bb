/*
 * Tracks an activity whose targets unlock one per day counted by the player's SIGN_COUNT state.
 * Received rewards are kept as a bitmask byte. Target states are recomputed from that mask
 * whenever the snapshot is read, the day changes or CanRecived is queried.
 */
using Core;
using System.Collections.Generic;

public class TotalLogin : ActivityType
{
    private readonly ushort[] targets;
    private readonly int day;
    private List<TotalLoginTarget> targetList;
    private byte rewardData;
    public override bool CanRecived
    {
        get
        {
            // States are recomputed on every read, so the result reflects the current sign count.
            InitDay();

            foreach (var target in Targets)
            {
                if (target.State == ActivityItemState.CanRecived)
                    return true;
            }
            return false;
        }
    }
    public List<TotalLoginTarget> Targets
    {
        get
        {
            return targetList;
        }

        protected set
        {
            targetList = value;
        }
    }
    public int Day { get; private set; }
    public override void Init()
    {
        base.Init();
        Targets = new List<TotalLoginTarget>(targets.Length);
        foreach (var sid in targets)
        {
            Targets.Add(BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<TotalLoginTarget>(sid));
        }
    }

    public void Recived(TotalLoginTarget target)
    {
        // target is a one-based position in Targets, and its bit is that position minus one, so
        // target 3 sets mask 4.
        Targets[(target).target - 1].Recive();

        int temp = rewardData | ((1 << (target).target - 1));

        rewardData = (byte)temp;

        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, Targets[target.target - 1]);
    }

    public void InitDay()
    {
        Day = Player.Instance.MainState.GetState(MainStateEnum.SIGN_COUNT);

        // Only the first min(Day, day) targets unlock. With Day 3, day 7 and rewardData 0b101,
        // targets 1 and 3 are received, 2 is claimable and 4 to 7 are pending.
        int max = Day < day ? Day : day;


        for (int i = 0; i < max; i++)
        {
            bool receive = ((1 << i) & rewardData) > 0;

            Targets[i].SetState(receive ? ActivityItemState.Recived : ActivityItemState.CanRecived);
        }

        for (int i = max; i < day; i++)
        {
            Targets[i].SetState(ActivityItemState.NoRecived);
        }
    }

    public override void UpdateDay()
    {
        InitDay();
    }

    public override ActivityType ReadByte(ByteArray data)
    {
        open = data.ReadBoolean();

        if (open)
        {
            rewardData = data.ReadUInt8();

            InitDay();
        }

        return this;
    }
}
