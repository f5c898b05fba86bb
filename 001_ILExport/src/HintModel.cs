/*
 * Two city guide triggers. CityFreeGuideTrigger scrolls to a building location when it is
 * launched, but a Hint_Start command sets block, which swallows one launch or clears itself after
 * a delay. CityGuideTrigger masks the UI and scrolls first. Then it sets realDo, dispatches the
 * scroll-disable command and reruns UpdateState to show its guide UI. ShutDownTrigger reverses the
 * dispatch.
 */
using Core;
using UnityEngine;

public class CityFreeGuideTrigger : GuideTrigger
{
	protected bool block = false;
	protected override void Start()
	{
		base.Start();

		this.RegistCmd("Hint_Start");
	}

	public override void LaunchTrigger()
	{
		if(isLaunch)
			return;

		// A blocked launch is consumed, and block is reset, without scrolling or launching.
		if (block)
			block = false;
		else
		{
			base.LaunchTrigger();
			GetComponent<BuildingLocationHint>().ScrollToForce(null);
		}
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if(cmd == "Hint_Start")
		{
			block = true;
			// Clears block after the delay even if no launch has come, so one Hint_Start never
			// suppresses launches indefinitely.
			DelayTime(1, delegate(float interval) {
				block = false;
			});
		}
	}
}

/// <summary>
/// 游戏引导
/// </summary>
public class CityGuideTrigger : GuideTrigger
{
	bool realDo;
	public override void UpdateState()
	{
		if (isLaunch)
		{
			if (isPause)
			{
				if(guideUI != null)
					SetGuideUIEnabled(false);
			}
			else
			{
				if(realDo)
				{
					if(guideUI == null && !isShowingDialogue)
						ShowGuideUI();
					else if(guideUI != null)
						SetGuideUIEnabled(true);
				}
				else
				{
					UIManager.Instance.ShowMask();
					// The scroll starts from a DelayTime callback with a zero delay, while the
					// mask blocks input.
					DelayTime(0, t =>
					{
						GetComponent<BuildingLocationHint>().ScrollToForce(() =>
						{
							UIManager.Instance.HideMask();
							// realDo is set before UpdateState runs again, so the second pass
							// shows the guide UI instead of scrolling again.
							realDo = true;
							CMDCenter.DispatchCmd("NewGuide_Disabled_Scroll", true);
							UpdateState();
						});
					});
				}
			}
		}
		else
		{
			DestoryGuideUI();
		}
	}

	public override void ShutDownTrigger()
	{
		base.ShutDownTrigger();
		// Sends false only when this trigger earlier sent true.
		if (realDo)
		{
			CMDCenter.DispatchCmd("NewGuide_Disabled_Scroll", false);
			realDo = false;
		}
	}
}
