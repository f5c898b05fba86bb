/*
 * Shows the detail panel for one chapter battle: its name, description, action points, enemy
 * troops, rewards and star rating, plus buttons that either start an attack or sweep a fully
 * starred stage. Callers pass the ChapterBattleData through SetInitParams or the Data setter, and
 * either one fills every section at once through UpdateState. Start wires the buttons and
 * subscribes to server-time and chapter-update commands. HandlerCmd then refreshes only the
 * countdown, action points or attempt rows as those events arrive. All three click handlers share
 * one rule: when GetMaxSweep is below 1, they open the action recovery window instead of acting.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ChapterInfoWindow : UIWindow
{
	[SerializeField]
	protected Core.UIText         m_Title = null;
	[SerializeField]
	protected Core.UIButton       m_CloseButton = null;
	[SerializeField]
	protected List<Core.UIImage>  m_StartList = null;
	[SerializeField]
	protected Core.UIText         m_SterengthCount = null;
	[SerializeField]
	protected GameObject          m_ChallengeObj = null;
	[SerializeField]
	protected Core.UIText         m_ChallengeCount = null;
	[SerializeField]
	protected GameObject          m_TimeObj = null;
	[SerializeField]
	protected Core.UIText         m_TimeCount = null;
	[SerializeField]
	protected Core.UIText         m_Desc = null;
	[SerializeField]
	protected RectTransform       troop_panel = null;
	[SerializeField]
	protected ScrollRect          scrollView = null;
	[SerializeField]
	protected Core.UIButton       m_CheckButton = null;
	[SerializeField]
	protected Core.UIButton       m_AtkButton = null;
	[SerializeField]
	protected GameObject          m_AtkBtnObj = null;
	[SerializeField]
	protected RichText            m_AtkRichText = null;
	[SerializeField]
	protected Core.UIButton       m_SweepButton = null;
	[SerializeField]
	protected GameObject          m_SweepBtnObj = null;
	[SerializeField]
	protected Core.UIText         m_SweepButtonText = null;
	[SerializeField]
	protected Core.UIButton       m_MultipleSweepButton = null;
	[SerializeField]
	protected Core.UIText         m_MultipleSweepButtonText = null;
	
	/// <summary>
	/// Star count at which a stage counts as complete; once StarLevel reaches it, SetTimes replaces
	/// the attack button with the sweep buttons.
	/// </summary>
	public const int MAX_STAR_LEVEL = 3;
	
	private ChapterBattleData m_data;
	
	#region init
	
	protected override void Awake()
	{
		base.Awake();
		
		m_CloseButton.onClick.AddListener(Close);
	}
	
	protected override void Start()
	{
		base.Start();
		
		this.RegistCmd("ServerTime", false);
		this.RegistCmd("ChapterUpdate", false);
		this.m_CheckButton.onClick.AddListener(Onclick_Check);
		this.m_AtkButton.onClick.AddListener(Onclick_Atk);
		this.m_SweepButton.onClick.AddListener(Onclick_Sweep);
		this.m_MultipleSweepButton.onClick.AddListener(Onclick_MultipleSweep);
	}
	
	/// <summary>
	/// Assigning a value repaints every section at once through UpdateState, so the value must not
	/// be null.
	/// </summary>
	public ChapterBattleData Data
	{
		set
		{
			m_data = value;
			UpdateState();
		}
		get
		{
			return m_data;
		}
	}
	
	protected void UpdateState()
	{
		this.m_Title.text = m_data.Name;
		this.m_Desc.text = m_data.BattleDesc;
		// The single-sweep label is always built with the fixed count 1, matching Onclick_Sweep,
		// which requests one sweep.
		this.m_SweepButtonText.text = Core.Language.Trans("##14360", 1);
		SetStrength();
		// SetSolidiersData and SetPropData instantiate new children on each call, so they add to
		// whatever troop_panel and scrollView.content already hold.
		SetSolidiersData();
		SetPropData();
		SetTimes();
	}
	
	private void SetStrength()
	{
		ChapterBattleManager cbm = Player.Instance.ChapterBattleMgr;
		
		// Shows current over maximum action points, using the same two-argument text key that
		// SetTimes uses for attempts.
		this.m_SterengthCount.text = Core.Language.Trans("##14279", cbm.ActionCount, cbm.MaxActionCount);
	}
	
	private void SetTimes()
	{
		// Only stages with Type 1 and Difficulty 2 show the attempt counter and the countdown; for
		// every other stage both rows are hidden.
		bool isCesi = m_data.Type == 1 && m_data.Difficulty == 2;
		m_ChallengeObj.SetActive(isCesi);
		m_TimeObj.SetActive(isCesi);
		if (isCesi)
		{
			// Remaining attempts are AllTimes minus Times; for example, AllTimes 5 and Times 2
			// display 3 of 5.
			this.m_ChallengeCount.text = Core.Language.Trans("##14279", (m_data.AllTimes - m_data.Times), m_data.AllTimes);
			// Time2Zero is truncated to int before formatting; HandlerCmd rewrites this same text
			// on each ServerTime command.
			this.m_TimeCount.text = Number2StringUtils.Number2Time((int)ServerDateSync.Instance.Time2Zero);
		}
		
		for (int i = 0; i < m_StartList.Count; i++)
		{
			// Star images below index StarLevel stay coloured and the rest turn gray; with
			// StarLevel 2 and three images, indexes 0 and 1 are lit and index 2 is gray.
			bool isGray = i >= m_data.StarLevel;
			m_StartList[i].SetGray(isGray);
		}
		
		bool isMax = m_data.StarLevel >= MAX_STAR_LEVEL;
		m_AtkBtnObj.SetActive(!isMax);
		m_SweepBtnObj.SetActive(isMax);
		if (isMax)
		{
			// Times equal to AllTimes disables both sweep buttons. The multi-sweep label shows 0
			// in that case, or when ActionCount is below Power, and shows GetMaxSweep otherwise.
			// For example, ActionCount 10 with Power 12 shows 0, but the buttons stay clickable.
			bool isMaxTimes = m_data.Times == m_data.AllTimes;
			bool isEnough = Player.Instance.ChapterBattleMgr.ActionCount < m_data.Power;
			this.m_MultipleSweepButtonText.text = Core.Language.Trans("##14360", (isMaxTimes | isEnough) ? 0 : m_data.GetMaxSweep());
			m_MultipleSweepButton.SetGray(isMaxTimes);
			m_MultipleSweepButton.interactable = !isMaxTimes;
			m_SweepButton.SetGray(isMaxTimes);
			m_SweepButton.interactable = !isMaxTimes;
		}
		else
		{
			// Below max stars, the attack button is grayed and disabled while the stage state is
			// Show, and its rich text shows the Power cost.
			bool isShow = m_data.State == ChapterBattleData.OpenState.Show;
			m_AtkButton.SetGray(isShow);
			m_AtkButton.interactable = !isShow;
			this.m_AtkRichText.text = Core.Language.Trans("##14359", m_data.Power);
		}
	}

	/// <summary>
	/// Opens the action recovery window, which every click handler falls back to when GetMaxSweep
	/// is below 1.
	/// </summary>
	private void OnUseActionProp()
	{
		UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterActionRecoveryWindow);
	}
	
	private void SetSolidiersData()
	{
		// Soldiers holds pipe-separated "id,count" entries. The loop reads exactly three of them,
		// so fewer entries make the indexing throw, and non-numeric parts make Parse throw.
		string[] solidiersArr = m_data.Soldiers.Split('|');
		for (int i = 0; i < 3; i++)
		{
			string[] solidier = solidiersArr[i].Split(',');
			// Each entry gets a fresh item, parented to troop_panel with worldPositionStays false
			// so it takes the panel's local layout.
			GameObject realUIprefab = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapNpcArmsItem.prefab");
			MapNpcArmsItem mapNpcArmsItem = realUIprefab.GetComponent<MapNpcArmsItem>();
			mapNpcArmsItem.UpdateData(ushort.Parse(solidier[0]), int.Parse(solidier[1]));
			realUIprefab.transform.SetParent(this.troop_panel, false);
		}
	}
	
	private void SetPropData()
	{
		// The Reward id resolves to an AwardData config entity, and each of its awards becomes an
		// icon at 0.7 scale in the scroll view content.
		AwardData awardData = Core.BaseConfig<AwardData, AwardFactory>.CreateEntity(m_data.Reward);
		List<IDataDisplayIcon> list = awardData.GetAllAward();
		for (int i = 0; i < list.Count; i++)
		{
			ActivityAwardIcon.Create(this.scrollView.content, list[i], 0.7f, false, true);
		}
	}
	
	#endregion
	
	#region logic
	
	private void Onclick_Check()
	{		
		ChapterStarInfoPrompt.Show(m_data.Sid);
	}
	
	private void Onclick_Atk()
	{
		// Attack uses the same GetMaxSweep gate as the sweep buttons. Below 1 it opens recovery;
		// otherwise this window closes and TroopsWindow opens in chapter mode with this stage's
		// data.
		if (m_data.GetMaxSweep() < 1)
		{
			OnUseActionProp();
		}
		else
		{
			Close();
			Player.Instance.GuideCensusManager.SendCensus(20);
			UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsWindow, TroopsWindow.Chapter, this.m_data);
		}
	}
	
	private void Onclick_Sweep()
	{
		if (m_data.GetMaxSweep() < 1)
		{
			OnUseActionProp();
		}
		else
		{
			new RqtChapterGetSweepAward(m_data, 1).Exec();
		}
	}
	
	private void Onclick_MultipleSweep()
	{
		if (m_data.GetMaxSweep() < 1)
		{
			OnUseActionProp();
		}
		else
		{
			// The count is cast to byte, so the request carries GetMaxSweep truncated to the 0–255
			// range.
			new RqtChapterGetSweepAward(m_data, (byte)m_data.GetMaxSweep()).Exec();
		}
	}
	
	#endregion

	#region delegate
	
	/// <summary>
	/// ServerTime updates only the countdown text. A ChapterUpdate with ActionChange refreshes
	/// action points and the whole star and button block. EliteChange refreshes SetTimes only for
	/// Difficulty 2 stages, and other change types or empty args are ignored.
	/// </summary>
	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		
		if (cmd == "ServerTime")
		{
			this.m_TimeCount.text = Number2StringUtils.Number2Time((int)ServerDateSync.Instance.Time2Zero);
		}
		else if (cmd == "ChapterUpdate")
		{
			if (args.Length > 0)
			{
				// args[0] is unboxed as ChapterBattleManager.ChangeType, so any other type in that
				// slot throws.
				switch ((ChapterBattleManager.ChangeType)args[0])
				{
					case ChapterBattleManager.ChangeType.ActionChange:
					{
						SetStrength();
						SetTimes();
					}
					break;
					case ChapterBattleManager.ChangeType.EliteChange:
					{
						if (m_data.Difficulty == 2)
						{
							SetTimes();
						}
					}
					break;
				}
			}
		}
	}
	
	#endregion

	public override void Close()
	{
		base.Close();
		this.RegistCmd("ServerTime", false);
	}
	
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        // Only the first init argument is used; if it is not a ChapterBattleData, the as cast
        // yields null, which is then passed to the Data setter.
        if (args.Length > 0)
        {
            Data = args[0] as ChapterBattleData;
        }
    }
}
