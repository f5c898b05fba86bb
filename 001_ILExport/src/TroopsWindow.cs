/*
 * Lets the player pick a troop for one of three modes set by SetInitParams: Select assigns a
 * defending troop, Battle marches on a map target, and Chapter starts a campaign battle. Start
 * lays out the window for the mode, adds one NormalizeTroopsItem per troop and, outside Select,
 * preselects the first usable troop. Item clicks go to TroopsItemClickHandler, and the confirm
 * button goes to ConfirmBtnClick, which sends the request and closes. Registered commands refresh
 * items and march time and, for a pending world boss, a countdown on the confirm button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using Core;

/// <summary>
/// 出征窗口
/// </summary>
public class TroopsWindow : UIWindow
{
	/// <summary>
	/// 配兵
	/// </summary>
	public const byte Select = 0;
	/// <summary>
	/// 出征
	/// </summary>
	public const byte Battle = 1;
	/// <summary>
	/// 战役出征
	/// </summary>
	public const byte Chapter = 2;
	#region INSPECTOR
	[SerializeField]
	protected ScrollRect m_scrollView = null;
	[SerializeField]
	protected UIButton m_enemyBtn = null;
	[SerializeField]
	protected UIImage m_selectIcon = null;
	[SerializeField]
	protected GameObject m_bottomLayout = null;
	[SerializeField]
	protected UIButton m_confirmBtn = null;
	[SerializeField]
	protected UIText m_infoText = null;
	#endregion

	private List<NormalizeTroopsItem> m_items = null;
	/// <summary>
	/// Mode and target come from SetInitParams and must be set before Start runs, since Start reads
	/// both.
	/// </summary>
	private byte type;
	/// <summary>
	/// A MapDataBase in Battle mode, a ChapterBattleData in Chapter mode, and left unset in Select.
	/// </summary>
	private object subData;
	private NormalizeTroopsItem selectItem;

	protected override void Start()
	{
		base.Start();
		this.RegistCmd("Troops_Update");
		this.RegistCmd("PlayerLogin");
		this.RegistCmd("Building_BuildComplete");
		this.RegistCmd("Building_BuildCompleteByCoin");

		backButton.onClick.AddListener(Close);
		m_confirmBtn.onClick.AddListener(ConfirmBtnClick);
		m_infoText.text = "";

		switch (type)
		{
			case Select:
				titleText.text = Language.Trans("##1698");//配兵
				m_enemyBtn.gameObject.SetActive(false);
				m_bottomLayout.SetActive(false);
				m_selectIcon.enabled = false;
				(m_scrollView.transform as RectTransform).offsetMax = new Vector2(0, -80);
				(m_scrollView.transform as RectTransform).offsetMin = new Vector2(0, 5);
				break;
			case Battle:
				MapDataBase data = subData as MapDataBase;
				// A world-boss NPC gets the world-boss label and countdown. Other targets show
				// their name, plus the level when it is not 0.
				if (data.DataType == MapDataBase.MapDataType.NPC && (data as MapDataNpc)!=null && (data as MapDataNpc).IsWorldBoss())
				{
					WorldBossHandle();
				}
				else
				{
					if (data.Level == 0)
					{
						m_enemyBtn.Text = Language.Trans("##1501", data.Name);
					}
					else
					{
						m_enemyBtn.Text = Language.Trans("##1496", data.Name, data.Level);//向{0}LV{1}出征
					}
				}
				break;
			case Chapter:
				m_enemyBtn.gameObject.SetActive(false);
				(m_scrollView.transform as RectTransform).offsetMax = new Vector2(0, -80);
				(m_scrollView.transform as RectTransform).offsetMin = new Vector2(0, 5);
				m_confirmBtn.Text = Language.Trans("##8075");//出 征
				break;
		}

		m_items = new List<NormalizeTroopsItem>();
		List<NormalizeTroops> list = Player.Instance.BattalionMgr.GetNormalizeTroopsList();
		// Reports the guide step with 0 when the first troop is empty, 1 when it is not enabled,
		// and 2 otherwise. The list must not be empty here.
		if (GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_ENTER_CHAPTER))
		{
			if (list[0].IsNull())
			{
				GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_ENTER_CHAPTER, 0);
			}
			else if (!list[0].IsEnable())
			{
				GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_ENTER_CHAPTER, 1);
			}
			else
			{
				GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_ENTER_CHAPTER, 2);
			}
		}
		for (int i = 0; i < list.Count; i++)
		{
			NormalizeTroopsItem item = NormalizeTroopsItem.Create(list[i]);
			item.transform.SetParent(m_scrollView.content, false);
			item.Listener += TroopsItemClickHandler;
			m_items.Add(item);

			// Picks the first troop that is enabled and not already in battle.
			if (type != Select && selectItem == null)
			{
				if (list[i].IsEnable() && !list[i].IsBattle())
				{
					selectItem = item;
				}
			}
			
			// While the max-power guide step is unfinished, the first item gets the guide trigger
			// and vertical scrolling is turned off.
			if (i==0 && !GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_TROOPS_MAX_POWER))
			{
				item.AddGuideTrggle();
				m_scrollView.vertical = false;
			}
		}

		if (type != Select)
		{
			if (selectItem != null)
			{
				// Routes the preselection through the click handler so the select icon and, in
				// Battle mode, the march time are shown.
				TroopsItemClickHandler(Battle, selectItem);
			}
			else
			{
				m_selectIcon.enabled = false;
			}
		}
	}

	/// <summary>
	/// 部队选择事件
	/// </summary>
	private void TroopsItemClickHandler(byte tp, NormalizeTroopsItem item)
	{
		if (type != Select)
		{
			//出征窗口
			if (type == Battle && item.Troops.IsBattle())
			{
				TipsCoontrol.Show(Language.Trans("##1474"), ColorCC.RED);
			}
			else if (!item.Troops.IsEnable())
			{
				UIWindow win = null;
				if (type == Battle)
				{
					win = UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, (byte)3, item.Troops, subData);
				}
				else
				{
					Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.FormationClick);
					win = UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, (byte)2, item.Troops);
				}
				(win as TroopsSettingWindow).Listener += (troops) =>
				{
					// The settings window's result is accepted only if the troop is now enabled
					// and TroopsLargeHalf holds. In Battle mode it then confirms immediately.
					if (troops.IsEnable() && troops.TroopsLargeHalf())
					{
						selectItem = item;
						m_selectIcon.enabled = true;
						m_selectIcon.transform.SetParent(item.transform, false);
						(m_selectIcon.transform as RectTransform).anchoredPosition = new Vector2(-130, 90);
						if (type == Battle)
						{
							ConfirmBtnClick();
						}
					}
				};
			}
			else
			{
				selectItem = item;
				m_selectIcon.enabled = true;
				m_selectIcon.transform.SetParent(item.transform, false);
				(m_selectIcon.transform as RectTransform).anchoredPosition = new Vector2(-130, 90);
				if (type == Battle && item.Troops.IsEnable())
				{
					m_infoText.text = Number2StringUtils.Number2Time(item.Troops.GetMarchTime(subData as MapDataBase));
				}
			}
		}
		else
		{
			// In Select mode an enabled troop is sent as the defense setting at once and the
			// window closes; otherwise its settings window opens.
			if (item.Troops.IsEnable())
			{
				new RqtDefenseSetting(item.Troops.ID).Exec();
				Close();
			}
			else
			{
				UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, (byte)2, item.Troops);
			}
		}
	}

	/// <summary>
	/// 确定按钮
	/// </summary>
	private void ConfirmBtnClick()
	{
		// Checks run in order: nothing chosen, troop not enabled, TroopsLargeHalf false. The first
		// failing check shows its tip and nothing is sent.
		if (selectItem == null)
		{
			TipsCoontrol.Show(Language.Trans("##1473"), ColorCC.RED);
		}
		else if (!selectItem.Troops.IsEnable())
		{
			TipsCoontrol.Show(Language.Trans("##1475"), ColorCC.RED);
		}
		else if (!selectItem.Troops.TroopsLargeHalf())
		{
			TipsCoontrol.Show(Language.Trans("##1476"), ColorCC.RED);
		}
		else
		{
			switch (type)
			{
				case Battle:
					// A world boss that is still waiting returns here without closing the window.
					if (!WorldBossState())
					{
						return;
					}
					new NetMapGoToFight(subData as MapDataBase, selectItem.Troops.ID).Exec();
					break;
				case Chapter:
					new RqtChapterGetBattle(selectItem.Troops.ID, subData as ChapterBattleData).Exec();
					break;
			}
			Close();
		}
	}

	#region 世界BOSS处理

	/// <summary>
	/// 世界BOSS处理
	/// </summary>
	private void WorldBossHandle()
	{
		MapDataBase data = subData as MapDataBase;
		m_enemyBtn.Text = Language.Trans("##1495", data.Name);
		// State 147 is compared with server UTC time. While it is later, the confirm button shows
		// a countdown that the ServerTime command keeps updating.
		int time = Player.Instance.MainState.GetState(147);
		if (time > ServerDateSync.Instance.ServerUTC)
		{
			this.RegistCmd("ServerTime");
			WorldBossTimeEvent();
		}
		else
		{
			m_confirmBtn.Text = Language.Trans("##8076");
		}

	}

	private void WorldBossTimeEvent()
	{
		if (type != Battle)
		{
			return;
		}
		int time = Player.Instance.MainState.GetState(147);
		if (time > ServerDateSync.Instance.ServerUTC)
		{
			// For example, a state of 1000 and a server time of 940 give 60, formatted by
			// StringFormat.TimeFormat.
			int lastTime = time - ServerDateSync.Instance.ServerUTC;
			m_confirmBtn.Text = StringFormat.TimeFormat(lastTime);
		}
		else
		{
			m_confirmBtn.Text = Language.Trans("##8076");
		}
	}


	/// <summary>
	/// 世界Boss状态
	/// </summary>
	private bool WorldBossState()
	{
		MapDataBase data = subData as MapDataBase;
		if (data.DataType == MapDataBase.MapDataType.NPC && (data as MapDataNpc)!=null && (data as MapDataNpc).IsWorldBoss())
		{
			int time = Player.Instance.MainState.GetState(147);
			if (time > ServerDateSync.Instance.ServerUTC)
			{
				TipsCoontrol.Show(Language.Trans("##3213"), ColorCC.RED);
				return false;
			}
		}
		return true;
	}

	#endregion


	public override void SetInitParams(params object[] args)
	{
		// These are unboxing casts, so args[0] must be a boxed byte, and outside Select args[1]
		// must exist.
		type = (byte)args[0];
		if (type != Select)
		{
			subData = args[1];
		}
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd == "Troops_Update")
		{
			// The troop ID arrives as a boxed byte. Only the matching item redraws, then in Battle
			// mode the selected troop's march time is refreshed.
			byte index = (byte)args[0];
			for (int i = 0; i < m_items.Count; i++)
			{
				if (m_items[i].Troops.ID == index)
				{
					m_items[i].UpdateDisplay();
					break;
				}
			}
			if (type == Battle)
			{
				if (selectItem != null && selectItem.Troops.IsEnable())
				{
					m_infoText.text = Number2StringUtils.Number2Time(selectItem.Troops.GetMarchTime(subData as MapDataBase));
				}
			}
		}
		else if (cmd == "PlayerLogin" || cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
		{
			List<NormalizeTroops> list = Player.Instance.BattalionMgr.GetNormalizeTroopsList();
			for (int i = 0; i < m_items.Count; i++)
			{
				// Troops are reassigned by position, so the fresh list needs at least as many
				// entries as m_items.
				m_items[i].Troops = list[i];
			}
		}
		else if (cmd == "ServerTime")
		{
			WorldBossTimeEvent();
		}
	}
}
