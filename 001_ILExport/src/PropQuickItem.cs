/*
 * A list item for quick prop use, fed by a looping list through SetLoopItemData. A prop in stock
 * shows its count and a use button. A prop with count 0 and a coin price shows a buy button
 * labelled with the price instead. Both buttons go through ButtonClick, and "Prop_Update" or
 * "Prop_Remove" commands with a matching Sid replace the shown Prop and redraw.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 快捷使用道具的Item
/// </summary>
public class PropQuickItem : CmdComponent, ILoopIItem
{
	[SerializeField] protected PropIcon m_icon = null;
	[SerializeField] protected Text m_nameTxt = null;
	[SerializeField] protected Text m_descTxt = null;
	[SerializeField] protected Text m_countTxt = null;
	[SerializeField] protected Button m_button = null;
	[SerializeField] protected UIButton m_buyButotn = null;

	private Action<Prop> m_onClick;
	public Action<Prop> OnClick
	{
		get { return m_onClick; }
		set
		{
			m_onClick -= value;
			m_onClick += value;
		}
	}

	private Prop m_propData = null;
	public Prop Prop
	{
		set
		{
			if (m_propData == value) return;
			m_propData = value;
			UpdateDisplay();
		}
		get { return m_propData; }
	}

	protected override void Awake()
	{
		base.Awake();
		m_button.onClick.AddListener(ButtonClick);
		m_buyButotn.onClick.AddListener(ButtonClick);
		this.RegistCmd("Prop_Update", false);
		this.RegistCmd("Prop_Remove", false);
	}


	public void ButtonClick()
	{
		// This is the buying path: with none in stock, PrompTools.CheckCoin decides on the price,
		// and a false result drops the click.
		if (m_propData.Count == 0)
		{
			if (!PrompTools.CheckCoin(m_propData.coin))
                return;
		}
		OnClick?.Invoke(m_propData);
	}

	private void UpdateDisplay()
	{
		m_icon.Prop = m_propData;
		m_nameTxt.text = m_propData.Name;
		m_descTxt.text = m_propData.Desc;

		m_button.gameObject.SetActive(m_propData.Count != 0);
		// A count of 0 together with a coin price of 0 hides both buttons.
		m_buyButotn.gameObject.SetActive(m_propData.Count == 0 && m_propData.coin != 0);
		if (m_propData.Count == 0)
		{
			m_countTxt.text = "";
			// N0 adds group separators and no decimals, e.g. 12500 becomes "12,500" under an
			// English culture.
			m_buyButotn.Text = string.Format("{0:N0}", m_propData.coin);
		}
		else
		{
			m_countTxt.text = m_propData.Count.ToString();
		}
	}


	/// <summary>
	/// 获取自身Transform
	/// </summary>
	/// <returns></returns>
	public RectTransform GetMyRectTransform()
	{
		return transform as RectTransform;
	}

	public void SetLoopItemData(object data)
	{
		Prop = data as Prop;
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if (cmd == "Prop_Update" || cmd == "Prop_Remove")
		{
			if (m_propData == null)
			{
				return;
			}

			if ((args[0] as Prop).Sid == m_propData.Sid)
			{
				m_propData = (args[0] as Prop);
				UpdateDisplay();
				return;
			}

		}
	}
}
