/*
 * Models the first-recharge offer using two player main-state flags: one records that a recharge
 * happened, the other that its reward was claimed. Init builds the configured targets and sorts
 * them by TargetValue. ReadByte stores the received level and, only when it is 0, listens for
 * main-state changes. A change of the recharge flag then refreshes RecivedLevel from a building's
 * level and broadcasts an update. Claiming sets the claimed flag locally, so CanRecived turns
 * false at once.
 */
using Core;
using HotIL;
using System.Collections.Generic;

public class FirstRecharge : ActivityType, ICmdReceiver
{
    public const ushort ActivitySid = 10;
    private const int FirstRechargeState = 144;
    private const int FirstRechargeAwardRecivedState = 127;
    private readonly ushort[] targets;

    public bool Finish
    {
        get
        {
            // 144 and 127 are main-state ids; any nonzero value counts as set.
            return Player.Instance.MainState.GetState(FirstRechargeState) != 0;
        }
    }

    public bool Recived
    {
        get
        {
            return Player.Instance.MainState.GetState(FirstRechargeAwardRecivedState) != 0;
        }
    }

    public override bool CanRecived
    {
        get
        {
            return this.Finish && !this.Recived;
        }

        protected set
        {
            base.CanRecived = value;
        }
    }

    public string Desc
    {
        get
        {
            return Language.Trans("##" + this.desc);
        }
    }

    public FirstRechargeTarget CurrentTarget
    {
        get
        {
            // Sorts Targets in place, then returns the first target whose value is at least
            // RecivedLevel. With values 3, 5, 8 and RecivedLevel 4 the result is 5. It returns
            // null when every value is lower.
            Targets.Sort((t1, t2) => t1.TargetValue - t2.TargetValue);
            FirstRechargeTarget currentTarget = null;
            for (int i = 0; i < Targets.Count; i++)
            {
                if (Targets[i].TargetValue >= this.RecivedLevel)
                {
                    currentTarget = Targets[i];
                    break;
                }
            }

            return currentTarget;
        }
    }

    private int recivedLevel;
    public int RecivedLevel
    {
        get
        {
            return this.recivedLevel;
        }
        protected set
        {
            this.recivedLevel = value;
        }
    }

    public AwardData Award
    {
        get
        {
            // Picks the target with the largest TargetValue; on ties it keeps the earliest. Only
            // values above 0 can be picked.
            int targetValue = 0;
            FirstRechargeTarget target = null;
            foreach (var item in Targets)
            {
                if (item.TargetValue > targetValue)
                {
                    target = item;
                    targetValue = item.TargetValue;
                }
            }

            return target.Award;
        }
    }

    public void Recive(ushort sid)
    {
        foreach (var item in Targets)
        {
            if(item.Sid == sid)
            {
                item.Recive();
                break;
            }
        }

        // Sets the claimed flag on the client, so Recived and CanRecived change before any server
        // state arrives.
        Player.Instance.MainState.SetState(FirstRechargeAwardRecivedState, 1);
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
    }

    private List<FirstRechargeTarget> targetItems;
    public List<FirstRechargeTarget> Targets
    {
        get
        {
            return this.targetItems;
        }
        private set
        {
            this.targetItems = value;
        }
    }

    public int TargetValue
    {
        get
        {
            // Reads the second entry of the ascending list, so at least two targets must exist.
            return Targets[1].TargetValue;
        }
    }

    public override void Init()
    {
        base.Init();

        // The capacity matches the configured sid count; the sort below makes index order equal
        // ascending TargetValue.
        Targets = new List<FirstRechargeTarget>(targets.Length);
        foreach (var item in targets)
        {
            Targets.Add(BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<FirstRechargeTarget>(item));
        }

        Targets.Sort((t1, t2) => t1.TargetValue - t2.TargetValue);
    }

    private void UpdateState()
    {
        // After a recharge, RecivedLevel follows the current level of the ShiZhengTing building.
        RecivedLevel = Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).Level;
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
    }

    public override ActivityType ReadByte(ByteArray data)
    {
        this.RecivedLevel = data.ReadUInt8();
        // Clears earlier subscriptions first, so repeated reads never register twice. Once the
        // level is nonzero, no listener remains.
        this.UnRegistAllCmd();
        if (RecivedLevel == 0)
        {
            this.RegistCmd("MainStateUpdate", false, CmdPriority.Base);
        }
        return this;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "MainStateUpdate")
        {
            // args[0] must be a boxed int state id; other state changes are ignored.
            int state = (int)args[0];
            if(state == FirstRechargeState)
            {
                UpdateState();
            }
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        this.UnRegistAllCmd();
    }
}
