/*
 * Shows the player's prosperity value and opens the rank window when clicked. A status property
 * command carries an old and a new value, and the label counts from the old value to the new one
 * over one second.
 */
using System;
using Core;
using DG.Tweening;
using UnityEngine;

public class ProsperityMenu : BaseMenu
{
	[SerializeField, Header("繁荣度文本")]
	private BMPFont_S m_prosperityTxt = null;

	private Tweener tweener = null;

	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("Player_UpdateStatusProperty", false, CmdPriority.medium);
	}

	public void OnClickMenu()
	{
		// Four rank requests are sent before the window opens.
		new RqtGetMyRank(3).Exec();
		new RqtGetMyRank(5).Exec();
		new RqtGetMyRank(7).Exec();
		new RqtGetMyRank(9).Exec();
		UIManager.Instance.ShowWindow(WINDOW_DEF.RankWindow);
	}

	private void Start()
	{
		UpdateProsperity();
	}

	public override void ChooseMenu(int page, params object[] args)
	{
	}

	private void UpdateProsperity()
	{
		m_prosperityTxt.Text = Player.Instance.Prosperity.ToString("N0");
	}

	private void UpdateProsperity(int oldValue, int newValue)
	{
		// Each tween step writes x with comma separators; the tweener is kept so that OnDestroy
		// can kill it.
		tweener = DOTween.To(() => oldValue, x => {
			m_prosperityTxt.Text = Number2StringUtils.NumberFormatByChar(x,',');
		}, newValue, 1);
	}
	
	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		// args[0] is cast as the old value and args[1] as the new one.
		if (cmd.Equals("Player_UpdateStatusProperty"))
			UpdateProsperity((int)args[0], (int)args[1]);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (tweener != null)
			tweener.Kill();
	}
}
