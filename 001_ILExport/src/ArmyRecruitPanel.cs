/*
 * Shows one battalion building's soldiers as pages, one picture per soldier, and keeps the lock
 * view and the training view in step with the current page. SetBuildingData must run before Start,
 * because Start builds the pages from that building's soldier list and chooses the first page to
 * show. On any page change, and on the unlock, build, recruit and login commands it registers for,
 * UpdateUI re-reads the current soldier's unlock state. It then shows either SoldierLockView or
 * SoldierTrainingView for that soldier.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

using Core;

public class ArmyRecruitPanel : CmdComponent
{
	[SerializeField]
	protected PageController m_pageview = null;

	[SerializeField]
	protected Button m_forwarPageBtn = null;

	[SerializeField]
	protected Button m_nextPageBtn = null;

	[SerializeField]
	protected SoldierLockView m_lockView = null;

	[SerializeField]
	protected SoldierTrainingView m_trainingView = null;

	/// <summary>
	/// Set by SetBuildingData before Start. On PlayerLogin it is replaced by the building with the
	/// same Id fetched from the player's city.
	/// </summary>
	private BattalionBuilding buildingData;

	/// <summary>
	/// Stays false until Start runs, so PageEvent.Changed events raised before then do not refresh
	/// the views.
	/// </summary>
	private bool m_isinit;

	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("Recurit_PageTarget");
		this.RegistCmd("Recruit_UnlockSoldier");
		this.RegistCmd("Building_BuildComplete");
		this.RegistCmd("Building_BuildCompleteByCoin");
		this.RegistCmd("Recruit_Complete");
		this.RegistCmd("Recruit_Began");
		this.RegistCmd("PlayerLogin");
		m_forwarPageBtn.onClick.AddListener(m_pageview.PageForward);
		m_nextPageBtn.onClick.AddListener(m_pageview.PageNext);
		// Page changes reach PageViewEventHandler, which refreshes the views when a page finishes,
		// or on a change once the panel is set up.
		m_pageview.Listener += PageViewEventHandler;
	}

	void Start()
	{
		m_isinit = true;
		List<Soldier> soldiers = buildingData.Soldiers;
		RecruitInfo info = buildingData.GetRecruitInfo();
		int index = -1;
		for (int i = 0; i < soldiers.Count; i++)
		{
			SoldierPicItem item = SoldierPicItem.CreateInstant();
			item.SetSoldier(soldiers[i]);
			m_pageview.AddPage(item.transform as RectTransform);

			// Remembers the page of the soldier this building is recruiting now, if there is a
			// recruit.
			if(info != null && info.SoldierSid == soldiers[i].Sid)
			{
				index = i;
			}
		}
		
		// With no recruit in progress, index moves to the last soldier in the leading run of
		// unlocked soldiers. For unlock states [yes, yes, no, yes] the loop stops at the third
		// soldier and index is 1.
		if(index < 0)
		{
			for (int i = 0; i < soldiers.Count; i++)
			{
				if(Player.Instance.BattalionMgr.IsUnlock(soldiers[i].Sid))
				{
					index = i;
				}
				else
				{
					break;
				}
			}
		}
		
		// Falls back to the first page when no soldier matched, so SetPage always gets an index of
		// 0 or more.
		index = index < 0 ? 0 : index;
		m_pageview.SetPage(index);
		// For page 0 the handler is called directly, so the first page's views are filled in.
		if(index == 0)
			PageViewEventHandler(PageEvent.Changed, 0);
	}

	private void PageViewEventHandler(PageEvent e,int pageIndex)
	{
		Soldier soldier = buildingData.Soldiers[pageIndex];
		if (e == PageEvent.PageEnded)
		{
			UpdateUI();
		}
		else if(e == PageEvent.Changed && m_isinit)
		{
			UpdateUI();
		}
	}

	private void UpdateUI()
	{
		// CurrentPage is used as an index into Soldiers, so the pages must stay in the same order
		// as the soldier list that built them.
		Soldier soldier = buildingData.Soldiers[m_pageview.CurrentPage];
		m_forwarPageBtn.gameObject.SetActive(!m_pageview.IsFirstPage);
		m_nextPageBtn.gameObject.SetActive(!m_pageview.IsEndPage);
		if(Player.Instance.BattalionMgr.IsUnlock(soldier.Sid))
		{
			m_lockView.Hide();
			m_trainingView.Show(soldier, buildingData);
		}
		else
		{
			m_lockView.Show(soldier);
			m_trainingView.Hide();
		}
	}

	public void SetBuildingData(BattalionBuilding data)
	{
		buildingData = data;
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if(cmd == "Recurit_PageTarget")
		{
			// args[0] must be a page index boxed as int.
			m_pageview.PageTo((int)args[0]);
		}
		else if(cmd == "Recruit_UnlockSoldier" || cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
		{
			UpdateUI();
		}
		else if(cmd == "Recruit_Began" || cmd == "Recruit_Complete")
		{
			// Recruit events from other buildings are ignored. args[0] must be a RecruitInfo.
			if((args[0] as RecruitInfo).BuildingId == buildingData.Id)
			{
				UpdateUI();
			}
		}
		else if(cmd == "PlayerLogin")
		{
			buildingData = Player.Instance.City.GetBuilding(buildingData.Id) as BattalionBuilding;
			UpdateUI();
		}
	}

	public static GameObject ShowGameObject(Transform parent)
	{
		GameObject panel;
		
		// Loads the panel prefab synchronously. SetParent with false keeps its local layout, and
		// SetAsFirstSibling places it before the parent's other children.
		panel = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/RecruitPanel.prefab", null, false);
		panel.transform.SetParent(parent, false);
		panel.transform.SetAsFirstSibling();

		return panel;
	}
}
