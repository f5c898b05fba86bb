/*
 * Shows the player's props for one group as a scrolling list of rows holding up to four props
 * each, and opens a detail tip row under the row where a prop is clicked. Selecting a button in
 * the button group rebuilds the rows from the prop manager. Each prop click inserts, moves,
 * retargets or removes the single tip row, tracked by m_tipItemIndex and m_selectIndex, then
 * scrolls the tip into view. Registered commands rebuild the list after props are removed or
 * updated, and redraw the visible items when a building with Sid 1 completes.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PropPanel : NetWorkCmdComponent
{
	private const int EQUIP_BUTTON = 4;

	[SerializeField]
	protected Buttongroup m_buttonGroup;

	[SerializeField]
	protected LoopListController m_loopView;

	/// <summary>
	/// Group index on display; ShowGameObject or SetCurrentIndex may set it before Start, which
	/// then applies it to the button group.
	/// </summary>
	private int currentIndex = 0;

	/// <summary>
	/// Data index of the inserted tip row, or -1 when none is shown; a tip always sits directly
	/// after the row that was clicked.
	/// </summary>
	private int m_tipItemIndex = -1;

	/// <summary>
	/// Slot of the selected prop within its row, or -1 when no tip is open.
	/// </summary>
	private int m_selectIndex = -1;

	private bool isInit = false;

	public void SetCurrentIndex(int index)
	{
		if (isInit)
		{
			m_buttonGroup.SetSelectBtn(index);
		}
		else
		{
			currentIndex = index;
		}
	}

	protected void Start()
	{
		this.RegistCmd("Prop_Remove");
		this.RegistCmd("Prop_UpdateBatch");
		this.RegistCmd("Building_BuildComplete");
		this.RegistCmd("Building_BuildCompleteByCoin");
		// The listener is attached before the initial selection is applied, and isInit is set only
		// afterwards, so later SetCurrentIndex calls go straight to the button group.
		m_buttonGroup.listener += new Action<RadioButton>(ButtonGroupHandler);
		m_buttonGroup.SetSelectBtn(currentIndex);
		isInit = true;
	}

	private void ButtonGroupHandler(RadioButton btn)
	{
		UpdateDisplay(btn.Index);
	}

	private void UpdateDisplay(int index)
	{
		// Replacing the data removes any tip row, so both tip indices are reset first.
		m_tipItemIndex = (m_selectIndex = -1);
		currentIndex = index;
		List<PropListData> list = new List<PropListData>();
		List<Prop> propsByGroup = Player.Instance.PropMgr.GetPropsByGroup((byte)index);
		PropListData propListData = null;
		for (int i = 0; i < propsByGroup.Count; i++)
		{
			// Chunks the props into rows of four: for example, 10 props give rows of 4, 4 and 2.
			if (i % 4 == 0)
			{
				propListData = new PropListData(0);
				list.Add(propListData);
			}
			propListData.content.Add(propsByGroup[i]);
		}
		m_loopView.SetDatas(list);
		// Listeners are attached again after SetDatas because the item components may be new or
		// reused.
		AddListItemListener();
	}

	private void AddListItemListener()
	{
		List<PropListItem> itemComponent = m_loopView.GetItemComponent<PropListItem>();
		for (int i = 0; i < itemComponent.Count; i++)
		{
			// Removing before adding keeps a reused item from holding PropClick twice.
			itemComponent[i].PropSelectListener -= PropClick;
			itemComponent[i].PropSelectListener += PropClick;
		}
	}

	private void PropClick(PropListData listData, IDataDisplayIcon data, int selectIndex)
	{
		// num is the slot right after the clicked row, where its tip belongs: a row at data index
		// 3 puts its tip at 4.
		int num = m_loopView.GetDataIndex(listData) + 1;
		if (m_tipItemIndex == num)
		{
			// Clicking the same prop again closes the tip, while another prop in the same row
			// rewrites the existing tip row in place.
			if (m_selectIndex == selectIndex)
			{
				m_loopView.RemoveData(num);
				PropPanel propPanel = this;
				int num3 = (m_selectIndex = -1);
				propPanel.m_tipItemIndex = num3;
			}
			else
			{
				m_loopView.GetItemByIndex<PropListItem>(m_tipItemIndex).SetLoopItemData(new PropListData(0)
				{
					select = data,
					index = selectIndex
				});
				m_tipItemIndex = num;
				m_selectIndex = selectIndex;
			}
		}
		else
		{
			// A tip is open under a different row, so it is removed first and num is recomputed,
			// since removal shifts later rows up: a tip at 2 with the clicked row at 5 leaves that
			// row at 4, and the new tip goes to 5.
			if (m_tipItemIndex > 0)
			{
				m_loopView.RemoveData(m_tipItemIndex);
				PropPanel propPanel2 = this;
				int num3 = (m_selectIndex = -1);
				propPanel2.m_tipItemIndex = num3;
				num = m_loopView.GetDataIndex(listData) + 1;
				m_loopView.InsertData(new PropListData(0)
				{
					select = data,
					index = selectIndex
				}, num);
			}
			else
			{
				m_loopView.InsertData(new PropListData(0)
				{
					select = data,
					index = selectIndex
				}, num);
			}
			m_tipItemIndex = num;
			m_selectIndex = selectIndex;
		}
		// Inserting or removing rows can bind fresh item components, so they need the click
		// listener again.
		AddListItemListener();
		TipScrollToScreen();
	}

	/// <summary>
	/// If the tip row's world y is below 77.5 or above the screen height minus 575.5, scrolls by
	/// the gap over 0.3 so the row lands on the nearer bound.
	/// </summary>
	private void TipScrollToScreen()
	{
		StopAllTime();
		if (m_tipItemIndex >= 0)
		{
			Vector3 position = m_loopView.GetItemByIndex<PropListItem>(m_tipItemIndex).transform.position;
			float num = UIManager.Instance.CurrentFloatResolution.y - 575.5f;
			if (position.y < 77.5f || position.y > num)
			{
				if (position.y < 77.5f)
				{
					m_loopView.ScrollOffset(77.5f - position.y, 0.3f);
				}
				else
				{
					m_loopView.ScrollOffset(num - position.y, 0.3f);
				}
			}
		}
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		// Rebuilds the rows the same way as UpdateDisplay but keeps the scroll position by saving
		// the offset, reusing the current DataIndex and restoring the offset afterwards.
		if (cmd == "Prop_Remove")
		{
			List<Prop> propsByGroup = Player.Instance.PropMgr.GetPropsByGroup((byte)currentIndex);
			List<PropListData> list = new List<PropListData>();
			PropListData propListData = null;
			for (int i = 0; i < propsByGroup.Count; i++)
			{
				if (i % 4 == 0)
				{
					propListData = new PropListData(0);
					list.Add(propListData);
				}
				propListData.content.Add(propsByGroup[i]);
			}
			float currentItemsOffset = m_loopView.GetCurrentItemsOffset();
			m_loopView.SetDatas(list, m_loopView.DataIndex);
			m_loopView.SetContentOffset(currentItemsOffset);
			m_tipItemIndex = (m_selectIndex = -1);
			AddListItemListener();
		}
		else if (cmd == "Prop_UpdateBatch")
		{
			UpdateDisplay(currentIndex);
		}
		else
		{
			// Any command other than the two build completions is ignored.
			if (!(cmd == "Building_BuildComplete") && !(cmd == "Building_BuildCompleteByCoin"))
			{
				return;
			}
			BuildingBuildInfo buildingBuildInfo = args[0] as BuildingBuildInfo;
			// Only a completed building with Sid 1 triggers a redraw, and the items redraw with
			// their current data.
			if (Player.Instance.City.GetBuilding(buildingBuildInfo.BuildingId).Sid == 1)
			{
				List<PropListItem> itemComponent = m_loopView.GetItemComponent<PropListItem>();
				for (int i = 0; i < itemComponent.Count; i++)
				{
					itemComponent[i].UpdateDisplay();
				}
			}
		}
	}

	public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
	{
	}

	/// <summary>
	/// Instantiates with no parent and then parents without keeping world position, so local layout
	/// is preserved; currentIndex is written directly because Start has not yet run.
	/// </summary>
	public static GameObject ShowGameObject(Transform parent, int index)
	{
		GameObject gameObject = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Market/PropPanel.prefab", (Transform)null, false);
		gameObject.transform.SetParent(parent, false);
		gameObject.GetComponent<PropPanel>().currentIndex = index;
		return gameObject;
	}
}
