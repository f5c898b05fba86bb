/*
 * Tracks one saving activity in which the player deposits gold into one of several configured
 * targets and later claims it back. Init builds a target map keyed by the configured sids, and
 * ReadByte restores the bought flag and the current deposit from server data. SaveGold and
 * RecivedGold move between the saved and cleared states through CurrentSave, where 0 means nothing
 * is deposited. Command handlers react to a main-state change and to server time ticks, and each
 * change is announced with a Common_Activity_Update dispatch.
 */
using System.Linq;
using System.Collections.Generic;
using Core;
/*
 * 全民理财
 * 2015.12.21
 */
public class ManageGold:ActivityType,Core.ICmdReceiver {
    
    /// <summary>
    /// 购买情况
    /// </summary>
    /// <returns></returns>
    public bool Buy
    {
        get;
        private set;
    }
    /// <summary>
    /// 是否存钱了
    /// </summary>
    public bool HavaSave
    {
        get
        {
            return CurrentSave != 0;
        }
    }

    /// <summary>
    /// 存钱的档次
    /// </summary>
    public ushort CurrentSave
    {
        get;private set;
    }
    private readonly ushort[] targets = null;
    private Dictionary<ushort,ManageGoldTarget> Targets;
    /// <summary>
    /// 是否可以领取礼品
    /// </summary>
    /// <returns></returns>
    public override bool CanRecived
    {
        get
        {
            // Claimable only while a deposit exists and its target reports the RECIVE state;
            // CurrentSave is used as a key, so a nonzero value must be one of the configured sids.
            if(CurrentSave != 0 && Targets[CurrentSave].State == ManageGoldTarget.RECIVE)
                return true;
            return false;
        }
    }

    public override void Init ()
    {
        base.Init ();
        if(Targets == null)
        {
            Targets = new Dictionary<ushort, ManageGoldTarget>();
        }
        else
        {
            // Clearing instead of reallocating lets Init run again without stale entries;
            // Dictionary.Add throws if the configured sids contain a duplicate.
            Targets.Clear();
        }
        foreach(var sid in targets)
        {
            Targets.Add(sid,ManageGoldTarget.CreateEntity<ManageGoldTarget>(sid));
        }
    }

    /// <summary>
    /// 获取累计存钱目标信息
    /// </summary>
    /// <returns>The targets.</returns>
    public List<ManageGoldTarget> GetTargets()
    {
        var targets = Targets.Values.ToList();
        // Ascending by saveTime: for saveTime 7 and 30 the comparator gives -23, so the 7 entry
        // comes first.
        targets.Sort((t1,t2)=>{
            return t1.saveTime-t2.saveTime;
        });
        return targets;
    }
    /// <summary>
    /// 存钱
    /// </summary>
    /// <returns>The gold.</returns>
    /// <param name="sid">Sid.</param>
    public void SaveGold(ushort sid,int gold,Core.ByteArray data)
    {
        Targets[sid].Save(gold);
       Targets[sid].ReadByte(data);
        CurrentSave = sid;
        // Only the first argument is negative, so only that resource goes down, by the deposited
        // amount.
        Player.Instance.UpdateSource(-gold,0,0,0);
        Core.CMDCenter.DispatchCmd("Common_Activity_Update", Sid,this);
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="sid">Sid.</param>
    public void RecivedGold(ushort sid)
    {
        Targets[sid].Recive();
        // Resetting to 0 makes HavaSave and CanRecived false until the next SaveGold.
        CurrentSave = 0;
        Core.CMDCenter.DispatchCmd("Common_Activity_Update", Sid,this,Targets[sid]);
    }

    
    public override ActivityType ReadByte (Core.ByteArray data)
    {
        Buy = Player.Instance.MainState.GetState(144)>0;
        if(!Buy)
        {
            // Until state 144 is set, MainStateUpdate is listened for; HandlerCmd removes the
            // listener once it sees that state.
            this.RegistCmd("MainStateUpdate",false,Core.CmdPriority.Low);
        }
        CurrentSave = data.ReadUInt8();
        // Only a nonzero level has target data after it in the buffer, so the target reads its
        // part only in that case.
        if(CurrentSave != 0)
        {
            var target_value = Targets[CurrentSave].ReadByte(data);
        }
        this.RegistCmd("ServerTime",false,Core.CmdPriority.Low);
        return this;
    }
    /// <summary>
    /// 完成
    /// </summary>
    public void Complete()
    {
        Core.CMDCenter.DispatchCmd("Common_Activity_Update", this.Sid,this);
    }
    public void HandlerCmd (string cmd, params object[] args)
    {
        if(cmd == "MainStateUpdate" && (int)args[0] == 144)
        {
            Buy = true;
            Core.CMDCenter.DispatchCmd("Common_Activity_Update", this.Sid,this);
            this.UnRegistCmd("MainStateUpdate");
        }
        else if(cmd == "ServerTime")
        {
            if(CurrentSave != 0)
            {
                // This runs on every ServerTime tick, so the update is dispatched again on each
                // tick while the saved target stays completed.
                if(Targets[CurrentSave].IsCompleted)
                {
                    Core.CMDCenter.DispatchCmd("Common_Activity_Update", this.Sid,this);
                }
            }
          
        }
    }

    public override void Destroy ()
    {
        base.Destroy ();
        this.UnRegistAllCmd();
    }
}
