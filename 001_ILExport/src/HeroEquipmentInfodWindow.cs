/*
 * Detail window for one equipment item and the hero it belongs to or may be given to.
 * SetInitParams must set the equipment and hero before Start runs, because Start calls
 * UpdateDisplay right away. On that first pass isInit is false, so the quality pages are built;
 * later refreshes reuse them. The left button upgrades or recasts, the middle button takes off or
 * decomposes, and the right button wears, replaces or reopens the equipment list. Network replies
 * either close the window or redraw it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Core;


public class HeroEquipmentInfodWindow : UIWindow 
{
	[SerializeField]
	protected HeroEquipItem m_equipItem = null;

	[SerializeField]
	protected UIText m_nameTxt = null;
	[SerializeField]
	protected UIText m_levelTxt = null;
	[SerializeField]
	protected List<DescTextItem> m_propertyItems = null;

	[SerializeField]
	protected PageController m_pageView = null;

	[SerializeField]
	protected Buttongroup m_pagePointGroup = null;

	[SerializeField]
	protected RectTransform m_propGroup = null;
	[SerializeField]
	protected UIButton m_leftButton = null;
	[SerializeField]
	protected UIButton m_middleButton = null;
	[SerializeField]
	protected UIButton m_rightButton = null;
	[SerializeField]
	protected UIButton m_sliverButton = null;

	[SerializeField]
	protected GameObject m_maxTip = null;

	[SerializeField]
	protected GameObject m_qualityUIMode = null;

	/// <summary>
	/// False only during the first UpdateDisplay from Start. It decides whether quality pages and
	/// page dots are created or reused.
	/// </summary>
	bool isInit = false;

	private HeroEquip m_equip;
	private Hero m_hero;


	protected override void Start ()
	{
		this.RegistCmd ("PlayerLogin");
		this.RegistCmd ("Prop_Update");
		this.RegistCmd ("Prop_UpdateBatch");
		this.RegistCmd ("Player_SourceChanged");
		titleText.text = Language.Trans ("##10051");
		m_leftButton.onClick.AddListener (LeftButtonClick);
		m_middleButton.onClick.AddListener (MiddleButtonClick);
		m_rightButton.onClick.AddListener (RightButtonClick);
		m_sliverButton.onClick.AddListener (SilverButtonClick);
		m_pageView.Listener += this.PageViewEventHandler;
		UpdateDisplay ();
		isInit = true;
	}

	/// <summary>
	/// Condition rows for the current upgrade or recast cost, kept so that prop updates can refresh
	/// them. Stays null when the item is maxed and cannot be recast.
	/// </summary>
	List<ConditionPropItem> m_items = null;

	private void UpdateDisplay()
	{
		m_items = null;
		UpdateButtonStatus ();
		m_nameTxt.text = m_equip.Name;
		m_levelTxt.text = Language.Trans ("##10012",m_equip.Level);
		m_equipItem.EquipData = m_equip;
		List<Pair<string, string> > descs = m_equip.GetEquipProperty().GetAllDescriptions();
		List<Pair<string, string> > maxDescs = null;
		if(m_equip.EnableRecast())
		{
			maxDescs = m_equip.GetMaxEquipProperty().GetAllDescriptions ();
		}
		for(int i=0; i< descs.Count; ++i)
		{
			Pair<string, string> pair = descs [i];
			string key = pair.Key;
			// Same rewrite as in the list row: the max value is found by the raw key, and without
			// recast the value text is cleared.
			pair.Key = Language.Trans ("##1380", pair.Key, pair.Value);
			if(maxDescs != null)
			{
				for (int j = 0;j < maxDescs.Count;++j) 
				{
					if (maxDescs [j].Key == key) 
					{
						pair.Value = Language.Trans ("##1381", maxDescs [j].Value);
						break;
					}
				}
			}
			else
			{
				pair.Value = "";
			}
		}
		for(int i=0; i< m_propertyItems.Count; ++i)
		{
			if (i < descs.Count) 
			{
				m_propertyItems [i].gameObject.SetActive (true);
				m_propertyItems [i].SetDesc (descs [i]);
			} 
			else 
			{
				m_propertyItems [i].gameObject.SetActive (false);
			}
		}
		// One page per quality property; each page has five child rows, one for each quality step.
		List<StatusProperty> qualityList = m_equip.GetQualityPropertyList ();
		for(int i=0; i< qualityList.Count; ++i)
		{
			StatusProperty property = qualityList [i];
			RectTransform qualityPage = null;
			// Pages are created only on the first pass; later passes rewrite page i that was
			// created then.
			if (isInit) {
				qualityPage = m_pageView.GetPage (i);
			} else {
				qualityPage = GameObject.Instantiate (m_qualityUIMode).transform as RectTransform;
				m_pageView.AddPage (qualityPage);
			}
			int equipQuality = m_equip.GetMaxQuality ();
			// Rows 1 up to the max quality are filled and higher rows are hidden. Example with
			// current quality 2 and max 4: rows 3 and 4 get ##1383 with 30 and 40, row 2 is marked
			// with ##1382, row 1 gets no value, and row 5 is hidden.
			for (int j = 1; j <= 5; ++j) {
				if (j <= equipQuality) {
					Pair<string, string> pair = property.SetIndex ((short)j).GetDescription ();
					pair.Key = Language.Trans ("##1380", pair.Key, pair.Value);
					if (m_equip.GetQuality () < j) {
						pair.Value = Language.Trans ("##1383", j * 10);
					} else if (m_equip.GetQuality () == j) {
						pair.Value = "";
						pair.Key = Language.Trans ("##1382", pair.Key);
					} else {
						pair.Value = "";
					}
					qualityPage.GetChild (j - 1).GetComponent<DescTextItem> ().SetDesc (pair);
				} else {
					qualityPage.GetChild (j - 1).gameObject.SetActive (false);
				}
			}
		}
		// On the first pass with more than one page, a copy of the first dot is added with index
		// 1, and the dot for the current page is selected.
		if (!isInit && qualityList.Count > 1) {
			m_pagePointGroup.gameObject.SetActive (true);
			GameObject obj = GameObject.Instantiate<GameObject> (m_pagePointGroup.buttons [0].gameObject);
			obj.GetComponent<RadioButton> ().Index = 1;
			obj.transform.SetParent (m_pagePointGroup.gameObject.transform, false);
			m_pagePointGroup.AddButton (obj.GetComponent<RadioButton> ());
			m_pagePointGroup.SetSelectBtn (m_pageView.CurrentPage);
		}
		List<ConditionCell> conditions = null;
		ConditionCell silverCondition = null;
		// Cost rows are rebuilt each time. The recast cost applies when recast is possible,
		// otherwise the upgrade cost. A maxed item that cannot be recast shows the max tip instead
		// and stops here.
		UIUtils.ClearAll (m_propGroup);
		if (m_equip.EnableRecast ()) 
		{
			conditions = m_equip.GetRecastCondition().ParseCondition ();
		} 
		else 
		{
			if (m_equip.IsMax ()) 
			{
				m_maxTip.SetActive (true);
				m_sliverButton.gameObject.SetActive (false);
				return;
			}
			conditions = m_equip.GetLevelCondition().ParseCondition ();
		}
		m_items = new List<ConditionPropItem>();
		// Prop conditions become rows; any other condition is taken as the silver cost, and the
		// last one wins. The silver label turns red when the player holds less than that cost.
		for(int i=0;i < conditions.Count;++i)
		{
			if(conditions [i].Type == ConditionType.Prop)
			{
				ConditionPropItem propItem = ConditionPropItem.Create (m_propGroup);
				propItem.ConditionCell = conditions [i];
				m_items.Add (propItem);
			} 
			else 
			{
				silverCondition = conditions [i];
			}
		}
		m_sliverButton.Text = Number2StringUtils.NumberFormatByChar(silverCondition.Value,',');
		if (Player.Instance.Silver < silverCondition.Value) 
		{
			m_sliverButton.uiText.color = ColorCC.RED;
		}
		else
		{
			m_sliverButton.uiText.color = ColorCC.whiteColor;
		}
	}

	/// <summary>
	/// Sets the labels and enabled state of the three action buttons from recast availability, max
	/// level, and whether the hero's slot is filled or holds this very item.
	/// </summary>
	private void UpdateButtonStatus()
	{
		if(m_equip.EnableRecast())
		{
			m_leftButton.Text = Language.Trans ("##1386");
		}
		else
		{
			m_leftButton.Text = Language.Trans ("##1385");
			if(m_equip.IsMax())
			{
				m_leftButton.SetGray (true);
				m_leftButton.enabled = false;
			}
		}
		// The middle button starts disabled and is only enabled when the hero wears this item,
		// which then reads as take off.
		m_middleButton.SetGray (true);
		m_middleButton.enabled = false;
		if(m_hero == null)
		{
			m_middleButton.Text = Language.Trans ("##1387");
			m_rightButton.Text = Language.Trans ("##1390");
			m_rightButton.SetGray (true);
			m_rightButton.enabled = false;
		}
		else
		{
			// If the slot is filled by any item, the right button takes the ##1389 label and its
			// enabled state is left unchanged. If the slot is empty, it takes ##1390 and is
			// enabled.
			if (m_hero.GetHeroEquip (m_equip.t_type) != null) 
			{
				if (m_hero.IsWearEquip (m_equip))
				{
					m_middleButton.Text = Language.Trans ("##1388");
					m_middleButton.SetGray (false);
					m_middleButton.enabled = true;
				}
				else
				{
					m_middleButton.Text = Language.Trans ("##1387");
				}
				m_rightButton.Text = Language.Trans ("##1389");
			}
			else
			{
				m_middleButton.Text = Language.Trans ("##1387");
				m_rightButton.Text = Language.Trans ("##1390");
				m_rightButton.SetGray (false);
				m_rightButton.enabled = true;
			}
		}
	}

	private void LeftButtonClick()
	{
		// Both upgrade and recast are refused while the hero is in battle. The condition is
		// checked locally before any request is sent.
		if(m_hero != null && m_hero.IsBattle())
		{
			TipsCoontrol.Show (Language.Trans ("##1393"));
			return;
		}
		if(m_equip.EnableRecast())
		{
			if (m_equip.GetRecastCondition().IsSatisfy ()) 
			{
				new RqtEquipRecast (m_equip, m_hero).Exec ();
			} 
			else 
			{
				TipsCoontrol.Show (Language.Trans ("##1391"));
			}
		}
		else
		{
			if (m_equip.GetLevelCondition().IsSatisfy ()) 
			{
				new RqtHeroEquipUpgrad (m_equip, m_hero).Exec ();
			} 
			else 
			{
				TipsCoontrol.Show (Language.Trans ("##1392"));
			}
		}
	}
	private void MiddleButtonClick()
	{
		if( m_hero != null && m_hero.IsBattle())
		{
			TipsCoontrol.Show (Language.Trans ("##1393"));
			return;
		}
		// Takes the item off when the hero wears it; otherwise decomposes it.
		if (m_hero != null && m_hero.IsWearEquip (m_equip)) 
		{
			new RqtHeroEquipUnload (m_hero, m_equip).Exec ();
		} 
		else 
		{
			new RqtEquipDecompose (m_equip).Exec ();
		}
	}
	private void RightButtonClick()
	{
		if(m_hero.IsBattle())
		{
			TipsCoontrol.Show (Language.Trans ("##1393"));
			return;
		}
		// Empty slot: wear. Same item already in the slot: close and open the equipment list for
		// this slot. Another item: replace.
		HeroEquip heroEquip = m_hero.GetHeroEquip (m_equip.t_type);
		if(heroEquip == null)
		{
			new RqtHeroEquipWear (m_hero, m_equip).Exec ();
		}
		else
		{
			if(heroEquip.ID == m_equip.ID)
			{
				Close ();
				UIManager.Instance.ShowWindow (WINDOW_DEF.HeroEquipmentWindow, m_equip.t_type, m_hero);
			}
			else
			{
				new RqtHeroEquipReplace(m_hero, m_equip).Exec ();
			}
		}
	}
	private void SilverButtonClick()
	{
		UIManager.Instance.ShowWindow (WINDOW_DEF.SourcePropWindow,SourcePropWindow.PageIndex.Silver);
	}

	/// <summary>
	/// Keeps the page dots in step with the page view once a swipe ends.
	/// </summary>
	private void PageViewEventHandler(PageEvent p, int pageIndex)
	{
		if (p == PageEvent.PageEnded) {
			m_pagePointGroup.SetSelectBtn (pageIndex);
		}
	}

	public override void SetInitParams (params object[] args)
	{
		base.SetInitParams (args);
		// Callers pass the equipment first and then the hero, which may be null.
		m_equip = args [0] as HeroEquip;
		m_hero = args [1] as Hero;
	}

	public override void HandlerCmd (string cmd, params object[] args)
	{
		base.HandlerCmd (cmd, args);
		if (cmd == "PlayerLogin") 
		{
			if (m_hero != null) 
			{
				// After login, the hero and equipment objects are fetched again by id. The worn
				// item comes from the hero, otherwise from the equipment manager.
				m_hero = Player.Instance.HeroMgr.GetHero (m_hero.Sid);
			}
			if (m_hero != null && m_hero.IsWearEquip (m_equip)) 
			{
				m_equip = m_hero.GetHeroEquip (m_equip.t_type);
			} 
			else 
			{
				m_equip = Player.Instance.EquipMgr.GetEquip (m_equip.ID);
			}
			UpdateDisplay ();
		} 
		else 
		{
			if (cmd == "Prop_Update" || cmd == "Prop_UpdateBatch") 
			{
				if(m_items != null)
				{
					for (int i = 0; i < m_items.Count; ++i) {
						m_items [i].UpdateConditionCell ();
					}
				}
			}
			else if (cmd == "Player_SourceChanged") 
			{
				// A silver change updates only the silver label and its color, using the same
				// recast-or-upgrade choice as UpdateDisplay.
				Condition condition = null;
				if (m_equip.EnableRecast ()) {
					condition = m_equip.GetRecastCondition ();
				} else {
					condition = m_equip.GetLevelCondition ();
				}
				m_sliverButton.Text = Number2StringUtils.NumberFormatByChar (condition.silver, ',');
				if (Player.Instance.Silver < condition.silver) {
					m_sliverButton.uiText.color = ColorCC.RED;
				} else {
					m_sliverButton.uiText.color = ColorCC.WHITE;
				}
			}
		}
	}

	public override void HandlerNetWorkCmd (MyNetRequester requester, INetResponse response)
	{
		base.HandlerNetWorkCmd (requester, response);
		// Wear, replace, take off and decompose close the window only on a zero code. Upgrade and
		// recast redraw it whatever the code.
		if( (requester is RqtEquipDecompose || requester is RqtHeroEquipReplace||
			requester is RqtHeroEquipUnload || requester is RqtHeroEquipWear) && 
			requester.Code == 0)
		{
			Close ();
		}
		else if ( requester is RqtHeroEquipUpgrad || requester is RqtEquipRecast) {
			UpdateDisplay ();
		}
	}
}
