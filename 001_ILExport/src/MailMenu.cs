/*
 * Menu entry for mail: clicking opens the mail window whatever page is asked for. A red dot on the
 * menu shows whether any new mail exists; it is set in Start and refreshed on each unread-count
 * command.
 */
using Core;
using UnityEngine;

public class MailMenu : BaseMenu
{
	protected override void Awake()
	{
		base.Awake();
		this.defaultPage = 0;
	}

	protected void Start()
	{
		this.RegistCmd("Mail_UnreadCountUpdate", false, CmdPriority.medium);

		RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, -5)).EnablePoint = Player.Instance.MailMgr.AnyNew();
	}

	public override void ChooseMenu(int page, params object[] args)
	{
		UIManager.Instance.ShowWindow(WINDOW_DEF.MailWindow);
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd == "Mail_UnreadCountUpdate")
			RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, -5)).EnablePoint = Player.Instance.MailMgr.AnyNew();
	}
}
