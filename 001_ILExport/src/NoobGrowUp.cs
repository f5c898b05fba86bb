/*
 * Models a paid growth fund whose targets become claimable once the fund is bought and the level
 * of building 1 reaches each target's value. Value mirrors that level, Buy records the purchase,
 * and UpdateState recomputes every target's state from the two. ReadByte, UpdatePay and the
 * build-complete handler in UpdateCmd each refresh one of these inputs before calling UpdateState.
 * GetTargets returns a display order, Recived marks a claim, and changes are announced through
 * Common_Activity_Update.
 */
using System;
using System.Collections.Generic;

/*
 * 成长基金
 * 2015.12.21
 */
public class NoobGrowUp:ActivityType
{
    protected readonly ushort[] targets  = null;
	/// <summary>
	/// 价格(美元)
	/// </summary>
	protected readonly double price = 0;
	/// <summary>
	/// 充值序列
	/// </summary>
	public readonly ushort rechargeSid = 0;
	public readonly int maxLevel = 0;
	/// <summary>
	/// 高级成长基金的充值项
	/// </summary>
	public PayModel BuyNoob
    {
        get
        {
			// Looks the pay model up by rechargeSid each time it is read; nothing is cached here.
			return Player.Instance.PayGroup.GetModelById(rechargeSid);
       }
    }

	/// <summary>
	/// 是否购买高级成长基金
	/// </summary>
	/// <value><c>true</c> if buy; otherwise, <c>false</c>.</value>
	public bool Buy
	{
		get;
		private set;
	}
	/// <summary>
	/// 城堡等级
	/// </summary>
	public int Value
	{
		get;
		private set;
	}
	/// <summary>
	/// 描述
	/// </summary>
	/// <value>The desc.</value>
	public string Desc
	{
		get
		{
			// The configured desc is prefixed with ## before being passed to Core.Language.Trans.
			return Core.Language.Trans("##"+desc);
		}
	}

    /// <summary>
    /// 成长基金可否领取
    /// </summary>
    /// <returns><c>true</c>, if CanRecived , <c>false</c> otherwise.</returns>
    public override bool CanRecived
    {
        get
        {
            // Nothing is claimable before purchase, even if a target holds CanRecived.
            if(!Buy)
				return false;
			foreach(var t in targetDict.Values)
			{
				if(t.State == ActivityItemState.CanRecived)
					return true;
			}
			return false;
        }
    }

    private Dictionary<ushort,NoobGrowUpTarget> targetDict = null;

    public void Recived(ushort sid)
    {
        NoobGrowUpTarget target = null;
        foreach(var value in targetDict.Values)
        {
            // Linear search by Sid; if no target matches, nothing is marked but the update is
            // still dispatched with a null target.
            if(value.Sid == sid)
            {
                target = value;
                break;
            }
        }
        if(target != null)
        {
            target.Recive();
        }
        Core.CMDCenter.DispatchCmd("Common_Activity_Update",this.Sid, this,target);
    }

    public override void Init ()
    {
        base.Init ();
        InitTargets();
    }

	/// <summary>
	/// 得到目标
	/// </summary>
	/// <returns>The targets.</returns>
	public List<NoobGrowUpTarget> GetTargets()
    {
        // Returns null rather than an empty list when no targets are configured; otherwise the map
        // is built on first use.
        if(targets == null || targets.Length < 1)
            return null;
        if(targetDict == null)
            InitTargets();
        var dataSource = new List<NoobGrowUpTarget>(targetDict.Values);
        dataSource.Sort((t1,t2)=>{
            // Claimable targets come first, then the rest, then claimed ones, each group by Sid:
            // Sid 3 CanRecived gives -65532, Sid 1 NoRecived gives 1, Sid 2 Recived gives 65537,
            // so the order is 3, 1, 2.
            int t1Order = t1.State == ActivityItemState.Recived ? 65535+t1.Sid : (t1.State == ActivityItemState.CanRecived?-65535+t1.Sid:t1.Sid);
            int t2Order = t2.State == ActivityItemState.Recived?65535+t2.Sid:(t2.State == ActivityItemState.CanRecived?-65535+t2.Sid:t2.Sid);
            return t1Order-t2Order;
        });
        return dataSource;
    }

    private void InitTargets()
    {
        // A new map is built on each call, so calling again drops any states read earlier.
        targetDict = new Dictionary<ushort, NoobGrowUpTarget>();
        foreach(var target in targets)
        {
            targetDict.Add(target,Core.BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<NoobGrowUpTarget>(target));
        }
    }

    public override void UpdateCmd (string cmd, params object[] args)
    {
        switch(cmd)
        {
            case "Building_BuildComplete":
            case "Building_BuildCompleteByCoin":
            // The level is re-read from the city on either build event, and states are recomputed
            // only when it differs from Value.
            var value = Player.Instance.City.GetBuildingBySid(1).Level;
            if(value != Value)
            {
                Value = value;
                UpdateState();
                Core.CMDCenter.DispatchCmd("Common_Activity_Update",Sid,this);
            }
            break;
        }
    }

    /// <summary>
    /// 更新付费信息
    /// </summary>
    /// <param name="payId">Pay identifier.</param>
    public override void UpdatePay (ushort payId)
    {
        // Purchases of other pay items are ignored.
        if(payId == rechargeSid)
        {
            Buy = true;
            UpdateState();
            Core.CMDCenter.DispatchCmd("Common_Activity_Update",Sid,this);
        }
    }

    public override ActivityType ReadByte (Core.ByteArray data)
    {
        // When the activity is closed no further fields are read, and Buy, Value and the targets
        // keep their previous values.
        open = data.ReadBoolean();
        if(open)
        {
            Buy = data.ReadBoolean();
            Value = Player.Instance.City.GetBuildingBySid(1).Level;
            // A signed byte count followed by one UInt8 sid per claimed target; each sid must be a
            // key in targetDict.
            var length = data.ReadInt8();
            for(var i=0; i<length; i++)
            {
                targetDict[data.ReadUInt8()].SetState(ActivityItemState.Recived);
            }
            // Sets every target not yet claimed from Buy and the level; the Recived states just
            // read are kept.
            UpdateState();
        }
        return this;
    }

    private void UpdateState()
    {
        foreach(var t in targetDict.Values)
        {
            // Claimed targets keep their state (SetState leaves a Recived target alone). Others
            // are claimable once bought and Value has reached the target's level; otherwise they
            // fall back to NoRecived.
            t.SetState((Buy && Value >= t.target)?ActivityItemState.CanRecived:ActivityItemState.NoRecived);
        }
    }

    public override ActivityTarget UpdateByte (Core.ByteArray data)
    {
        // Here Value is taken from the packet as a UInt8 instead of from the building.
        Value = data.ReadUInt8();
        UnityEngine.Debug.Log("更新成长基金任务："+Value);
        var count = data.ReadInt8();
        // Each listed sid is read so the buffer moves past the entries; none is applied to a
        // target.
        for(var i = 0; i<count; i++)
        {
            var sid = data.ReadUInt8();
        }
        
        // 成长基金只有一个等级任务了，所以直接返回null
        return null;
    }
}
