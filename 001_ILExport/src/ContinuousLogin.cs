/*
 * Tracks a daily login reward activity, with one target per day. ReadByte reads the first day, the
 * last claimed day and a cycle flag. It then builds targets from config in the first cycle, or
 * from the packet in later cycles. Next, InitLoginState sets every target's state, and an update
 * event is sent. Recived handles a claim reply, and UpdateDay asks for a refresh when the day
 * rolls over.
 */
using System.Collections.Generic;

public class ContinuousLogin : ActivityType
{
    protected readonly ushort[] targets;

    private bool firstCycle;
    public bool FirstCycle
    {
        get
        {
            return firstCycle;
        }
        protected set
        {
            firstCycle = value;
        }
    }

    private int firstDay;
    public int FirstDay
    {
        get
        {
            return firstDay;
        }
        protected set
        {
            firstDay = value;
        }
    }

    public int CurrentDay
    {
        get
        {
            // A 1-based day number: for GetDays() 105 and FirstDay 100 it gives 6.
            return ServerDateSync.Instance.GetDays() - FirstDay + 1;
        }
    }

    public int TotalDay
    {
        get
        {
            int day = 0;

            // Counts targets already marked as received.
            foreach (ContinuousLoginTarget target in Targets)
            {
                if (target.State == ActivityItemState.Recived) day++;
            }
            return day;
        }
    }

    private int lastDay;
    public int LastDay
    {
        get
        {
            return lastDay;
        }
        protected set
        {
            lastDay = value;
        }
    }

    public override bool CanRecived
    {
        get
        {

            foreach (ContinuousLoginTarget target in Targets)
            {
                if (target.State == ActivityItemState.CanRecived) return true;

            }
            return false;
        }
    }

    public override void UpdateDay()
    {
        base.UpdateDay();
        new RqtRefreshContinuousLogin(Sid).Exec();
    }

    public void Recived(Core.ByteArray data)
    {
        LastDay = data.ReadUInt16();
        // The claimed day maps to its target by offset from FirstDay: LastDay 103 with FirstDay
        // 100 gives Targets[3]; an offset outside the list throws.
        ContinuousLoginTarget target = Targets[LastDay - FirstDay];
        target.Recive();

        Core.CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, target);
    }

    private List<ContinuousLoginTarget> loginTargets;
    public List<ContinuousLoginTarget> Targets
    {
        get
        {
            return loginTargets;
        }
        private set
        {
            loginTargets = value;
        }
    }

    public void InitLoginState()
    {
        int day = ServerDateSync.Instance.GetDays();
        // For FirstDay 100 and LastDay 102, days is 3, so targets with Day 1 to 3 are marked
        // received and the rest not received.
        int days = LastDay - FirstDay + 1;

        foreach (ContinuousLoginTarget t in Targets)
        {
            //init state
            t.SetState(t.Day <= days ? ActivityItemState.Recived : ActivityItemState.NoRecived);
        }

        int index = day - FirstDay;

        //当前日期
        if (index < Targets.Count)
            Targets[index].SetState(LastDay == day ? ActivityItemState.Recived : ActivityItemState.CanRecived);
    }

    public override ActivityType ReadByte(Core.ByteArray data)
    {
        FirstDay = data.ReadUInt16();
        LastDay = data.ReadUInt16();
        // The wire flag is inverted: false means the first cycle.
        FirstCycle = !data.ReadBoolean();

        // Clears the existing list rather than replacing it, so code holding the Targets reference
        // sees the new contents.
        if (Targets == null) Targets = new List<ContinuousLoginTarget>();
        else Targets.Clear();

        if (FirstCycle)
        {
            if (targets != null)
            {
                foreach (ushort sid in targets)
                {
                    Targets.Add(Core.BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<ContinuousLoginTarget>(sid));
                }
            }
        }
        else
        {
            // In later cycles, target ids come from the packet, and each target is built with that
            // id and its 1-based position i + 1.
            int size = data.ReadUInt8();

            for (int i = 0; i < size; i++)
            {
                //一个循环
                Targets.Add(new ContinuousLoginTarget(data.ReadUInt16(), i + 1));
            }
        }

        // This must run after FirstDay, LastDay and Targets are all set, because it reads all
        // three.
        InitLoginState();

        Core.CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
        return this;
    }
}
