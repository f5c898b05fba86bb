/*
 * Shows the player's VIP level on the menu and greys the menu image, the icon and the level text
 * while VIP is not active. It draws once in Start and redraws on the level-up, activation and
 * disable commands.
 */
using System;
using Core;
using UnityEngine;

public class VIPMenu : BaseMenu
{
	[SerializeField]
	private BMPFont_S m_vipLevel = null;
	[SerializeField]
	private UIImage _uiVipIcon;
	
	private void Start()
	{
		UpdateVip();
		this.RegistCmd("VIP_LEVELUP", false, CmdPriority.medium);
		this.RegistCmd("VIP_ACTIVING", false, CmdPriority.medium);
		this.RegistCmd("VIP_DISABLE", false, CmdPriority.medium);
	}

	public override void ChooseMenu(int page, params object[] args)
	{

		UIManager.Instance.ShowWindow(WINDOW_DEF.VIPWindow);
	}

	private void UpdateVip()
	{
		// One flag drives all three graphics, so they always grey or light up together.
		bool gray = !Player.Instance.VIPMgr.IsActiving();
		this.GetComponent<UIImage>().SetGray(gray);
		_uiVipIcon.SetGray(gray);
		m_vipLevel.SetGray(gray);
		m_vipLevel.Text = Player.Instance.VIPLevel.ToString();
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd.Equals("VIP_LEVELUP") || cmd.Equals("VIP_ACTIVING") || cmd.Equals("VIP_DISABLE"))
		{
			UpdateVip();
		}
	}
}
