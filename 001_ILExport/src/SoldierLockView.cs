/*
 * Shows what a locked soldier needs before it can be unlocked. It lists condition items, resizes a
 * background to fit them and offers two buttons: unlock normally once the conditions are met, or
 * pay coins for the shortfall. Show must be called with a soldier before UpdateUI or the click
 * handlers use it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Core;

public class SoldierLockView : MonoBehaviour
{
	[SerializeField]
	protected RectTransform m_blackBackground = null;

	[SerializeField]
	protected RectTransform m_conditionLayout = null;

	[Header("动态排版UI列表")]
	[SerializeField]
	protected List<RelativeTrans> m_dynamicUI = null;

	[Header("金币解锁按钮")]
	[SerializeField]
	protected UIButton m_coinUnlockBtn = null;

	[SerializeField]
	protected UIImage m_coinIcon = null;

	[Header("解锁按钮")]
	[SerializeField]
	protected UIButton m_unLockBtn = null;

	private Soldier soldier;

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void Start()
	{
		m_coinUnlockBtn.onClick.AddListener(CoinUnlockBtnClick);
		m_unLockBtn.onClick.AddListener(UnlockBtnClick);
	}

	public void Show(Soldier soldier)
	{
		this.soldier = soldier;
		gameObject.SetActive(true);
		UpdateUI();
	}

	/// <summary>
	/// Greys out the button and disables the component together, so a disabled button both looks
	/// and acts inactive.
	/// </summary>
	private void EnableButton(UIButton target, bool b)
	{
		target.SetGray(!b);
		target.enabled = b;
	}

	private void UpdateUI()
	{
		SoldierCondition condition = soldier.GetUnlockCondition();
		float difCoin = condition.GetDifCoinCost();
		// A zero coin difference shows a text label with no coin icon. Any other value is
		// truncated to an int and raised to at least 1, so 0.4 shows 1 and 12.7 shows 12.
		if (difCoin == 0)
		{
			m_coinIcon.enabled = false;
			m_coinUnlockBtn.Text = Language.Trans("##1521");
		}
		else
		{
			m_coinIcon.enabled = true;
			int coin = (int)difCoin;
			coin = coin < 1 ? 1 : coin;
			m_coinUnlockBtn.Text = coin.ToString();
		}

		// Both buttons are disabled while the condition is not open, whatever the coin cost.
		bool isOpen = condition.IsOpen();

		EnableButton(m_coinUnlockBtn, isOpen);
		EnableButton(m_unLockBtn, isOpen);

		int count = m_conditionLayout.childCount;
		// Old condition items are removed from the end backwards and detached before Destroy.
		// Destroy only takes effect later in the frame, so the detached items no longer count in
		// the layout.
		for (int i = count - 1; i >= 0; --i)
		{
			Transform child = m_conditionLayout.GetChild(i);
			child.SetParent(null);
			GameObject.Destroy(child.gameObject);
		}

		
		List<ConditionCell> conditionCells = soldier.GetUnlockCondition().ParseCondition();
		for (int i = 0; i < conditionCells.Count; i++)
		{
			ConditionItem item = ConditionItem.CreateInstant(0);
			item.SetData(conditionCells[i]);
			item.transform.SetParent(m_conditionLayout, false);
		}

		// Each dynamic element is repositioned before the last one is measured, so the measurement
		// uses the updated layout.
		for (int i = 0; i < m_dynamicUI.Count; ++i)
			m_dynamicUI[i].UpdateRelative();

		var rectTransform = m_dynamicUI[m_dynamicUI.Count - 1].transform as RectTransform;
		// The background height runs from the last element's top edge plus a 50-unit margin. At y
		// 300, pivot 0.5 and height 100 that is 300 + 50 + 50 = 400.
		float height = rectTransform.anchoredPosition.y + (1 - rectTransform.pivot.y) * rectTransform.rect.height + 50;
		Vector2 toSize = m_blackBackground.sizeDelta;
		toSize.y = height;
		m_blackBackground.sizeDelta = toSize;
	}

	private void UnlockBtnClick()
	{
		SoldierCondition condition = soldier.GetUnlockCondition();
		// Sends the unlock request only when the conditions are met. Otherwise it shows a tip.
		if (condition.IsSatisfy())
		{
			new RqtUnlockSoldier(soldier, false).Exec();
		}
		else
		{
			TipsCoontrol.Show(Language.Trans("##1161"), TipType.TWO);
		}
	}

	private void CoinUnlockBtnClick()
	{
		SoldierCondition condition = soldier.GetUnlockCondition();
		float _difCoin = condition.GetDifCoinCost();
		Int32 difCoin = (Int32)_difCoin;
		// Uses the same rounding as the displayed price, so the coin check matches the label. A
		// zero difference stays 0.
		if (_difCoin != 0)
		{
			difCoin = difCoin < 1 ? 1 : difCoin;
		}
		if(PrompTools.CheckCoin(difCoin))
		{
			new RqtUnlockSoldier(soldier, true).Exec();
		}
	}
}
