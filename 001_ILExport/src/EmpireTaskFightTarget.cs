/*
 * Target met by growth in the player's Prosperity since a starting value passed to ReadBytes.
 * While unfinished it listens for "Player_UpdateStatusProperty". Each such command rechecks
 * progress through CheckProsperity, which dispatches "Common_Activity_Update" when State changes.
 * Recive and Destroy both end by removing all of its command registrations.
 */
using Core;
public class EmpireTaskFightTarget : EmpireTaskTarget, ICmdReceiver
{
	private int startFight;

	private static object __fix_get_Value__;

	private static object __fix_ReadBytes__;

	private static object __fix_Recive__;

	private static object __fix_CheckProsperity__;

	private static object __fix_HandlerCmd__;

	private static object __fix_Destroy__;

	private static object __c_fix_ctor__;

	public override int Value
	{
		get
		{
			if (__fix_get_Value__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Value__, this);
			}
			// Growth capped at TargetValue. With TargetValue 500 and start 1000, Prosperity 1200
			// gives 200 and Prosperity 1700 gives 500.
			return (TargetValue < Player.Instance.Prosperity - startFight) ? TargetValue : (Player.Instance.Prosperity - startFight);
		}
	}
	public override EmpireTaskTarget ReadBytes(ByteArray data, int startFight)
	{
		if (__fix_ReadBytes__ != null)
		{
			return (EmpireTaskTarget)HotIL.Generated.FixerEx.__FixFunction_19__((HotIL.Fixer)__fix_ReadBytes__, this, data, startFight);
		}
		// This Int32 is read only to move past it in the stream.
		data.ReadInt32();
		Finish = data.ReadBoolean();
		if (!Finish)
		{
			this.RegistCmd("Player_UpdateStatusProperty");
		}
		// Stored before SetState, because Value depends on it.
		this.startFight = startFight;
		SetState((!Finish) ? ((Value >= TargetValue) ? ActivityItemState.CanRecived : ActivityItemState.NoRecived) : ActivityItemState.Recived);
		return this;
	}
	public override void Recive()
	{
		if (__fix_Recive__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Recive__, this);
			return;
		}
		base.Recive();
		// Drops all registrations, so later prosperity updates no longer reach HandlerCmd.
		this.UnRegistAllCmd();
	}
	private void CheckProsperity()
	{
		if (__fix_CheckProsperity__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_CheckProsperity__, this);
			return;
		}
		// State is written directly. The update is dispatched only when State switched to
		// CanRecived or to NoRecived; otherwise the method returns early.
		bool flag = Value >= TargetValue;
		if (flag && State != ActivityItemState.CanRecived)
		{
			State = ActivityItemState.CanRecived;
		}
		else
		{
			if (flag || State == ActivityItemState.NoRecived)
			{
				return;
			}
			State = ActivityItemState.NoRecived;
		}
		CMDCenter.DispatchCmd("Common_Activity_Update", activitySid, Player.Instance.CommonActivityMgr.GetActivity<EmpireTask>(activitySid), this);
	}
	public void HandlerCmd(string cmd, params object[] args)
	{
		if (__fix_HandlerCmd__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_20__((HotIL.Fixer)__fix_HandlerCmd__, this, cmd, args);
			return;
		}
		if (cmd == "Player_UpdateStatusProperty")
		{
			CheckProsperity();
		}
	}
	public override void Destroy()
	{
		if (__fix_Destroy__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Destroy__, this);
			return;
		}
		base.Destroy();
		this.UnRegistAllCmd();
	}

	public EmpireTaskFightTarget()
	{
		startFight = 0;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}
