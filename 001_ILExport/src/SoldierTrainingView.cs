/*
 * Shows a soldier's attributes and runs the recruit controls for one battalion building, switching
 * between two layouts according to whether that building's RecruitInfo is training. In the setup
 * layout the count moves between the slider, the input field and the plus and minus buttons. Every
 * route ends in SliderChangedHandler, which writes the count, time, resource costs and coin price
 * into recruitInfo and onto the screen. In the training layout the view registers for ServerTime
 * and refreshes progress, remaining time and acceleration cost on each tick until the recruit
 * completes. Show must be called before any handler, since all of them read soldier and
 * recruitInfo.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Core;



public class SoldierTrainingView : CmdComponent
{
	[Header("未开始训练Layout")]
	[SerializeField]
	protected GameObject m_trainLayout = null;

	[Header("正在训练Layout")]
	[SerializeField]
	protected GameObject m_onTrainingLayout = null;

	[Header("属性文本列表")]
	[SerializeField]
	protected List<Text> m_attributeTexts = null;
	
	[SerializeField]
	protected Buttongroup m_sourceBtnGroup = null;

	[SerializeField]
	protected UIButton m_CoinButton = null;

	[SerializeField]
	protected UIText m_CoinText = null;

	[SerializeField]
	protected UIButton m_Button = null;

	[Header("下面是未开始训练的UI")]
	[SerializeField]
	protected List<Text> m_sourceTxt = null;

	[SerializeField]
	protected Slider m_slider = null;

	[SerializeField]
	protected InputField m_countTxt = null;

	[SerializeField]
	protected Text m_timeTxt = null;
	
	[SerializeField]
	protected Button m_reduceBtn = null;

	[SerializeField]
	protected Button m_addBtn = null;

	[Header("下面是正在训练的UI")]
	[SerializeField]
	protected ProgressBar m_timrProgress = null;

	[SerializeField]
	protected Text m_progressText = null;

	[SerializeField]
	protected UIText m_levelTxt = null;

	[SerializeField]
	protected Button m_cancelBtn = null;

	private BattalionBuilding buildingData;
	
	private Soldier soldier;

	private RecruitInfo recruitInfo;

	/// <summary>
	/// The largest count the slider can reach. UpdateTrain sets it from the player's per-type
	/// recruit property plus RecruitAdd, and it is the divisor for every slider value.
	/// </summary>
	private int maxCount;

	/// <summary>
	/// Set when a coin recruit request is sent. On the next Show with no recruit in progress, the
	/// count chosen before that request is restored into the new RecruitInfo.
	/// </summary>
	private bool isUseCoin = false;
	private int recordCount = 0;

	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("Building_BuildComplete");
		this.RegistCmd("Building_BuildCompleteByCoin");
		this.RegistCmd("Player_SourceChanged");
		m_sourceBtnGroup.listener += SourceClick;
		m_countTxt.onEndEdit.AddListener(InputTextEndEditor);
		m_slider.onValueChanged.AddListener(SliderChangedHandler);
		m_reduceBtn.onClick.AddListener(ReduceBtnClick);
		m_addBtn.onClick.AddListener(AddBtnClick);
		m_cancelBtn.onClick.AddListener(CancelBtnClick);
		m_CoinButton.onClick.AddListener(CoinBtnClick);
		m_Button.onClick.AddListener(NormalBtnClick);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show(Soldier soldier, BattalionBuilding building)
	{
		gameObject.SetActive(true);

		buildingData = building;

		this.soldier = soldier;

		recruitInfo = building.GetRecruitInfo();

		// With no recruit on the building, a fresh RecruitInfo for this soldier is built here. Its
		// Count stays below 1 unless restored, so UpdateTrain fills in a default.
		if(recruitInfo == null)
		{
			recruitInfo = new RecruitInfo()
			{
				SoldierSid = soldier.Sid,
				BuildingId = buildingData.Id,
				TotalTime = soldier.time
			};

			if(isUseCoin)
			{
				isUseCoin = false;
				recruitInfo.Count = recordCount;
			}
		}
		UpdateUI();
	}

	private void UpdateUI()
	{
		m_attributeTexts[0].text = Language.Trans("##1148", soldier.Attack);
		m_attributeTexts[1].text = Language.Trans("##1149", soldier.Defenses);
		m_attributeTexts[2].text = Language.Trans("##1150", soldier.Blood);
		m_attributeTexts[3].text = Language.Trans("##1151", soldier.Damage);
		m_attributeTexts[4].text = Language.Trans("##1152", soldier.Morale);

		// Picks the layout from the recruit state. UpdateOnTraining registers for ServerTime and
		// UpdateTrain unregisters it, so ticks arrive only while training is shown.
		if(recruitInfo.IsTraining())
		{
			UpdateOnTraining();
		}
		else
		{
			UpdateTrain();
		}
	}

	private void UpdateTrain()
	{
		this.UnRegistCmd("ServerTime");

		m_Button.Text = Language.Trans("##1154");
		m_CoinButton.Text = Language.Trans("##1523");

		m_levelTxt.text = "";

		m_trainLayout.SetActive(true);
		m_onTrainingLayout.SetActive(false);

		// Building types outside these three cases leave maxCount unchanged from before.
		switch((BuildingType)buildingData.Sid)
		{
		case BuildingType.BuBingYing:
			maxCount = (int)Player.Instance.Property.GetValue(StatusPropertyType.M_Recruit);
			break;

		case BuildingType.QiBingYing:
			maxCount = (int)Player.Instance.Property.GetValue(StatusPropertyType.C_Recruit);
			break;

		case BuildingType.PaoBingYing:
			maxCount = (int)Player.Instance.Property.GetValue(StatusPropertyType.A_Recruit);
			break;
		}

		maxCount += (int)Player.Instance.Property.GetValue(StatusPropertyType.RecruitAdd);

		// A count below 1 means none has been chosen yet. It defaults to the recruit condition's
		// maximum, capped at maxCount.
		if(recruitInfo.Count < 1)
		{
			recruitInfo.Count = soldier.GetRecruitCondition().GetMaxCount();
			recruitInfo.Count = recruitInfo.Count > maxCount ? maxCount : recruitInfo.Count;
		}
		// A count of 1 puts the slider at 0. Any other count maps to its share of maxCount, so 25
		// of 100 gives 0.25.
		float value = recruitInfo.Count == 1 ? 0f: (float)recruitInfo.Count / (float)maxCount;

		// Assigning a Slider the value it already has raises no onValueChanged, so the handler is
		// called directly to fill in the texts.
		if(m_slider.value == value)
		{
			SliderChangedHandler(value);
		}
		else
		{
			m_slider.value = value;
		}
	}

	private void UpdateOnTraining()
	{
		this.RegistCmd("ServerTime");

		m_Button.Text = Language.Trans("##1134");
		m_CoinButton.Text = Language.Trans("##1524");

		m_levelTxt.text = Language.Trans("##8052", BaseConfig<Soldier, SoldierFactory>.GetConfig(recruitInfo.SoldierSid).t_level);

		m_trainLayout.SetActive(false);
		m_onTrainingLayout.SetActive(true);

		// Progress is the finished share of the total. A total of 600 with 150 remaining gives
		// 0.75.
		m_timrProgress.Percent = 1f - (float)recruitInfo.GetRemainingtime() / (float)recruitInfo.TotalTime;
		m_progressText.text = Number2StringUtils.Number2Time(recruitInfo.GetRemainingtime());
		m_CoinText.text = recruitInfo.GetAccelerateCoin().ToString("N0");
	}

	private void UpdateSourceText()
	{
		Player player = Player.Instance;
		for (int i = 0; i < m_sourceTxt.Count; i++)
		{
			// Resource indices start at 1 for both recruitInfo and player, so text slot i shows
			// resource i + 1.
			int cost = recruitInfo[i+1];
			// A resource this recruit does not cost hides its button and clears its text.
			if(cost == 0)
			{
				m_sourceTxt[i].text = "";
				m_sourceBtnGroup.buttons[i].gameObject.SetActive(false);
			}
			else
			{
				m_sourceBtnGroup.buttons[i].gameObject.SetActive(true);
				// Text ##1130 is used when the player holds less than the cost, and ##1129 when
				// the player holds enough.
				if(cost > player[i+1])
				{
					m_sourceTxt[i].text = Language.Trans("##1130", Number2StringUtils.Number2String(player[i+1],false) , Number2StringUtils.Number2String(cost,false));
				}
				else
				{
					m_sourceTxt[i].text = Language.Trans("##1129", Number2StringUtils.Number2String(player[i+1], false), Number2StringUtils.Number2String(cost, false));
				}
			}
		}
	}

	private void SourceClick(RadioButton btn)
	{
		if(btn == null)
		{
			return;
		}
		// Clears the selection so the group keeps no chosen button after the window opens.
		m_sourceBtnGroup.UnSelectBtn ();
		// When the player is short of this resource, the window also gets the amount the recruit
		// needs.
		if(recruitInfo[btn.Index] > Player.Instance[btn.Index])
		{
			UIManager.Instance.ShowWindow(WINDOW_DEF.SourcePropWindow,btn.Index,recruitInfo[btn.Index]);
		}
		else
		{
			UIManager.Instance.ShowWindow (WINDOW_DEF.SourcePropWindow,btn.Index);
		}
	}

	private void InputTextEndEditor(string text)
	{
		// An empty field only resets the text to 1. The slider and recruitInfo.Count keep their
		// values.
		if(string.IsNullOrEmpty(text))
		{
			m_countTxt.text = 1.ToString();
		}
		else
		{
			int count = Convert.ToInt32(text);
			
			// Counts above the limit are clamped and written back to the field before the slider
			// is moved.
			if(count > maxCount)
			{
				count = maxCount;
				m_countTxt.text = count.ToString();
			}

			// Values below 1 reset the text, the slider and the count to 1.
			if(count < 1)
			{
				m_countTxt.text = 1.ToString();
				m_slider.value = 0f;
				SliderChangedHandler(0f);
				return;
			}
			else
			m_slider.value = count == 1 ? 0f: (float)count / (float)(maxCount);
		}
	}

	private void SliderChangedHandler(float value)
	{
		// Rounds the slider position to the nearest whole count and raises it to at least 1. For
		// value 0.25 and maxCount 100, 25.5 truncates to 25. Value 0 gives 0, which becomes 1.
		int count = (int)(value * (float)maxCount + 0.5f);
		count = count < 1 ? 1 : count;

		m_countTxt.text = count.ToString();
		
		recruitInfo.Count = count;
		// Total time follows the new count, and so does the shown duration.
		recruitInfo.TotalTime = soldier.GetRecruitTime(recruitInfo.Count);

		m_timeTxt.text = Number2StringUtils.Number2Time(recruitInfo.TotalTime);
		
		UpdateSourceText();
		m_CoinText.text = recruitInfo.GetImmediateCoin().ToString("N0");
	}

	private void ReduceBtnClick()
	{
		if(recruitInfo.Count > 1)
		{
			recruitInfo.Count--;
			// Moving the slider triggers SliderChangedHandler, which turns the position back into
			// the count and refreshes every cost. For count 3 of 7, 3/7 × 7 + 0.5 truncates back
			// to 3.
			m_slider.value = (float)recruitInfo.Count / (float)maxCount;
		}
	}

	private void AddBtnClick()
	{
		if(recruitInfo.Count < maxCount)
		{
			recruitInfo.Count++;
			m_slider.value = (float)recruitInfo.Count / (float)maxCount;
		}
	}

	private void CancelBtnClick()
	{
		PromtInfo info = new PromtInfo();
		info.text =  Language.Trans("##1162", soldier.Name);
		// The cancel request is sent only after the player confirms, using recruitInfo as it is
		// when OK is pressed.
		info.callback = delegate(PromptResult result)
		{
			if(result == PromptResult.OK)
			{
				new RqtCancelRecruitSoldier(recruitInfo).Exec();
			}
		};
		PromptPop.Show(info);
	}

	private void CoinBtnClick()
	{
		int coin = 0;
		if(recruitInfo.IsTraining())
		{
			coin = recruitInfo.GetAccelerateCoin();
			if(PrompTools.CheckCoin(coin))
			{
				new RqtCoinAccelerateRecruitSoldier(recruitInfo).Exec();
			}
		}
		else
		{
			coin = recruitInfo.GetImmediateCoin();
			if(PrompTools.CheckCoin(coin))
			{
				// The chosen count is saved before the request, so the next Show can restore it
				// once the recruit is gone.
				recordCount = recruitInfo.Count;
				isUseCoin = true;
				new RqtCoinRecruitSoldier(recruitInfo).Exec();
			}
		}
	}

	private void NormalBtnClick()
	{
		if(recruitInfo.IsTraining())
		{
			UIManager.Instance.ShowWindow (WINDOW_DEF.AcceleratePropWindow, recruitInfo);
		}
		else
		{
			// Starts a normal recruit only when SourceReached is true. Otherwise it shows the same
			// tip as the lock view.
			if(recruitInfo.SourceReached())
			{
				new RqtRecruitSoldier(recruitInfo).Exec();
			}
			else
			{
				TipsCoontrol.Show(Language.Trans("##1161"), TipType.TWO);
			}
		}
	}

	public override void HandlerCmd (string cmd, params object[] args)
	{
		if(cmd == "ServerTime")
		{
			// On completion all windows are closed, and the acceleration guide step is completed
			// if it is the current step.
			if(recruitInfo.ISComplete())
			{
				UIManager.Instance.CloseAllWindows();
				if(GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_ACC_RECRUIT))
					GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_ACC_RECRUIT);

			}
			else
			{
				m_timrProgress.Percent = 1f - (float)recruitInfo.GetRemainingtime() / (float)recruitInfo.TotalTime;
				
				m_progressText.text = Number2StringUtils.Number2Time(recruitInfo.GetRemainingtime());
				m_CoinText.text = recruitInfo.GetAccelerateCoin().ToString("N0");
			}
		}
		// 资源变化
		else if(cmd == "Player_SourceChanged")
		{
			UpdateSourceText();
			if(!recruitInfo.IsTraining())
			{
				m_CoinText.text = recruitInfo.GetImmediateCoin().ToString("N0");
			}
		}
		else if(cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
		{
			// The recruit limits are re-read after a building completes, but only in the setup
			// layout, because the training layout does not use them.
			if(!recruitInfo.IsTraining())
			{
				UpdateTrain();
			}
		}
	}
}
