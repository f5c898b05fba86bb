/*
 * Opens the mission window on a chosen tab and shows a red dot on the menu when mission rewards
 * can be collected. Mission refresh commands recompute the dot from the mission manager, while
 * server time ticks check only the timed pages and can only turn it on.
 */
using System;
using UnityEngine;
using Core;

public class TaskMenu : BaseMenu 
{
	/// <summary>
	/// Tab indices passed to the mission window.
	/// </summary>
	public const int MAIN = 0;//主线
	public const int DAY = 1;//日常
	public const int LEGION = 2;//军团
	public const int VIP = 3;//贵族特权
	protected override void Awake()
	{
		this.defaultPage = MAIN;
		base.Awake();
		this.RegistCmd("TimeMissionRefresh", false, CmdPriority.medium);
		this.RegistCmd("MissionRecived", false, CmdPriority.medium);
		this.RegistCmd("MissionRefresh", false, CmdPriority.medium);
		this.RegistCmd("ServerTime", false, CmdPriority.medium);
		// show is still false here, so the dot starts hidden until a mission command arrives.
		this.UpdatePoint();
	}
	public override void ChooseMenu(int page, params object[] args)
	{
		switch (page)
		{
			case MAIN:
			case DAY:
			case LEGION:
			case VIP:
				UIManager.Instance.ShowWindow(WINDOW_DEF.MissionWindow, page);
				break;
			// Any page outside 0 to 3 opens the default main tab.
			default:
				UIManager.Instance.ShowWindow(WINDOW_DEF.MissionWindow, defaultPage);
				break;
		}
	}
	
	private bool show = false;
	public void UpdatePoint(){
		RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, -5)).EnablePoint = show;
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if(cmd.Equals("TimeMissionRefresh")||cmd.Equals("MissionRecived")||cmd.Equals("MissionRefresh"))
		{
			show = Player.Instance.MissionMgr.CanRecived;
			UpdatePoint();
			return;
		}
		if(cmd.Equals("ServerTime"))
		{
			if(!show)
			{
				// Checks timed pages 1 to 3 and stops at the first one with collectable rewards.
				for(byte i=1;i<=3;i++)
				{
					if(Player.Instance.MissionMgr.GetTimePage(i).CanRecived)
					{
						show = true;
						UpdatePoint();
						break;
					}
				}
			}
		}
	}
}
