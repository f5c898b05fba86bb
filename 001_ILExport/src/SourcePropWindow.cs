/*
 * A paged window that lists preset props for wood, iron or silver, with an optional tip showing
 * how much of a resource is still missing. SetInitParams picks the starting page and, when a
 * target amount is given, uses that page index as the expected resource type. Start then shows the
 * shortfall and listens for resource changes. Clicking a prop buys one with coin when none are
 * held, and otherwise opens PropUsingWindow in use mode with a suggested count.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SourcePropWindow : BasePageWindow
{
	public enum PageIndex
	{
		Wood = 1,
		IRON,
		Silver
	}

	[SerializeField]
	protected RectTransform m_content = null;

	[SerializeField]
	protected LoopListController m_loopScroll = null;

	[SerializeField]
	protected UIText m_tipText = null;

	private int m_expectType = 0;

	private int m_expectValue = 0;

	protected override void Start()
	{
		if (m_expectValue > 0)
		{
			((Component)((Component)m_tipText).transform.parent).gameObject.SetActive(true);
			m_content.sizeDelta = new Vector2(620f, 690f);
			// The shortfall is the target minus the current amount, floored at 0; the text key is
			// offset by the expected type.
			int num = m_expectValue - Player.Instance[m_expectType];
			num = ((num >= 0) ? num : 0);
			m_tipText.text = Language.Trans("##" + (1450 + m_expectType), num.ToString("N0"));
			this.RegistCmd("Player_SourceChanged");
		}
		this.RegistCmd("Prop_Remove");
		base.Start();
	}

	/// <summary>
	/// All pages share one loop scroll that is refilled here, so no page object is returned.
	/// </summary>
	protected override GameObject InitCreatePage(int index)
	{
		CommonCfgType type;
		switch ((PageIndex)index)
		{
		case PageIndex.Wood:
			type = CommonCfgType.PROP_WOOD_PRESET;
			break;
		case PageIndex.IRON:
			type = CommonCfgType.PROP_IRON_PRESET;
			break;
		default:
			type = CommonCfgType.PROP_SILVER_PRESET;
			break;
		}
		m_loopScroll.SetDatas(Player.Instance.PropMgr.GetPresetProps(type, true));
		InitAddListener();
		return null;
	}

	private void InitAddListener()
	{
		List<PropQuickItem> itemComponent = m_loopScroll.GetItemComponent<PropQuickItem>();
		for (int i = 0; i < itemComponent.Count; i++)
		{
			itemComponent[i].OnClick = UsingButtonClick;
		}
	}

	private void UsingButtonClick(Prop p)
	{
		// When the prop's type matches the expected type, the suggested count is ceil(shortfall /
		// value): a shortfall of 2500 at 1000 per prop gives 3. Otherwise it stays 1, and a
		// shortfall of zero or less is raised to 1 by PropUsingWindow's clamp.
		float num = m_expectValue - Player.Instance[m_expectType];
		int arg = 1;
		switch (p.type)
		{
		case 1:
			if (m_expectType == 1)
			{
				arg = Mathf.CeilToInt(num / (float)p.value);
			}
			break;
		case 2:
			if (m_expectType == 2)
			{
				arg = Mathf.CeilToInt(num / (float)p.value);
			}
			break;
		case 3:
			if (m_expectType == 3)
			{
				arg = Mathf.CeilToInt(num / (float)p.value);
			}
			break;
		}
		// With no copies held, one is bought and used by coin at once instead of opening the
		// quantity window.
		if (p.Count == 0)
		{
			new RqtUsePropByCoin(p, 1).Exec();
			return;
		}
		UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)0, p, arg);
	}

	public override void SetInitParams(params object[] args)
	{
		// With null args, the window opens on the wood page and shows no tip.
		if (args == null)
		{
			currentIndex = 1;
			return;
		}
		currentIndex = (int)args[0];
		if (args.Length > 1)
		{
			m_expectValue = (int)args[1];
			m_expectType = currentIndex;
		}
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd == "Player_SourceChanged" && m_expectValue > 0)
		{
			int num = m_expectValue - Player.Instance[m_expectType];
			num = ((num >= 0) ? num : 0);
			m_tipText.text = Language.Trans("##" + (1450 + m_expectType), num.ToString("N0"));
		}
		else if (cmd == "Prop_Remove")
		{
			// After a prop removal, the current page is refilled so held counts and list entries
			// match the prop manager.
			InitCreatePage(this.btngroup.SelectButton.Index);
		}
	}
}
