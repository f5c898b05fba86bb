/*
 * Holds a set of purchasable cards keyed by their configured sids and reports whether any can be
 * claimed. Init creates one MonthCardTarget per configured sid, and ReadByte fills the listed
 * cards from a server snapshot. UpdateByte, BuyCard and RecivedCard hand later server data to a
 * single card, and the last two also dispatch Common_Activity_Update with that card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
/*
 * 额外VIP，7+30特权卡
 * 2015.12.25
 */
public class MonthCard:ActivityType {
    private readonly ushort[] targets = null;
    private Dictionary<ushort,MonthCardTarget> targetDict; 
    /// <summary>
    /// 是否有可领取的月卡
    /// </summary>
    /// <returns><c>true</c>, if a card can be recived, <c>false</c> otherwise.</returns>
    public override bool CanRecived
    {
        get
        {
            // True as soon as one card is claimable; an empty map yields false.
            foreach(var card in targetDict.Values)
            {
                if(card.CanRecived)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 月卡数据
    /// </summary>
    /// <value>The cards.</value>
    public List<MonthCardTarget> Targets
    {
        get 
        { 
            var targets = targetDict.Values.ToList();
            targets.Sort((t1,t2)=>{
              
             int t1Order = t1.CanRecived ? -65535+t1.Sid : (t1.Recommend?t1.Sid:65535+t1.Sid);
                int t2Order = t2.CanRecived?(-65535+t2.Sid):(t2.Recommend?t2.Sid:65535+t2.Sid);
                // The returned order is by Sid ascending: for Sids 5 and 2 the comparison gives 3,
                // so 2 comes first.
                return t1.Sid-t2.Sid;
            });
            return targets; 
        }
    }

    public override void Init ()
    {
        base.Init ();
        targetDict = new Dictionary<ushort, MonthCardTarget>();
        // With no configured sids the map stays empty, so CanRecived is false and Targets is an
        // empty list.
        if(targets != null)
        {
            foreach(var target in targets)
            {
                targetDict.Add(target,Core.BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<MonthCardTarget>(target));
            }
        }
    }

    public override ActivityType ReadByte (Core.ByteArray data)
    {
        // The count is a signed byte, so zero or below reads no cards; each entry is a UInt16 sid
        // followed by that card's data, and an sid missing from the map throws
        // KeyNotFoundException.
        int length = data.ReadInt8();
        for(int i=0; i<length; i++)
        {
            var sid = data.ReadUInt16();
            targetDict[sid].ReadByte(data);
           
        }
        return this;
    }

    public override ActivityTarget UpdateByte (Core.ByteArray data)
    {
        var sid = data.ReadUInt16();
        targetDict[sid].Buy(data);
        return targetDict[sid];
    }

    public void RecivedCard(ushort sid,Core.ByteArray data)
    {
        targetDict[sid].Recived(data);
        Core.CMDCenter.DispatchCmd("Common_Activity_Update", this.Sid,this,targetDict[sid]);
    }

    public void BuyCard(ushort sid,Core.ByteArray data)
    {
        targetDict[sid].Buy(data);
        Core.CMDCenter.DispatchCmd("Common_Activity_Update", this.Sid,this,targetDict[sid]);
    }
}
