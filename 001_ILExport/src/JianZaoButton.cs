/*
 * Drives one build-queue button chosen by index: Init reads that queue's build info, and the
 * setter redraws the button. While a build runs, each ServerTime command updates the countdown.
 * Once the remaining time drops to the player's free build time, the button switches to the free
 * state, where a click sends a coin acceleration request. With an empty queue, the button at index
 * 1 shows its builder visuals while base gain 4 is absent or expired. A click on an empty queue
 * either offers props, shows a tip or jumps to building.
 */
using UnityEngine;
using Core;

public class JianZaoButton : CmdComponent
{
	[SerializeField]
	private byte index = 0;
	[SerializeField]
	private GameObject bg1 = null;
	[SerializeField]
	private GameObject bg2 = null;
	[SerializeField]
	private GameObject icon1 = null;
	[SerializeField]
	private GameObject icon2 = null;
	[SerializeField]
	private GameObject freeObj = null;
	[SerializeField]
	private GameObject buildObj = null;
	[SerializeField]
	private GameObject freeParticle = null;
	[SerializeField]
	private Animator buildAnima = null;
	[SerializeField]
	private UIText tip;
	[SerializeField]
	private UIButton btn;

	private BuildingBuildInfo buildInfo = null;

	public BuildingBuildInfo BuildInfo
	{
		get
		{
			return buildInfo;
		}
		set
		{
			buildInfo = value;
			UpdateDisplay();
		}
	}

	void Start()
	{
		Init();
	}

	void Init()
	{
		// Dropping every registration first means ServerTime stays registered only while
		// UpdateDisplay finds a running build; Init also resets the free state so it can be
		// entered again.
		this.UnRegistAllCmd();
		this.RegistCmd("Building_BuildStart");
		this.RegistCmd("Building_BuildComplete");
		freeObj.SetActive(false);
		buildObj.SetActive(true);
		if (index == 1)
			this.RegistCmd("BaseGain_RefreshBuffTime");
		BuildInfo = Player.Instance.City.BuildInfosMgr.GetInfoByQueue(this.index);
	}

	void UpdateDisplay()
	{
		if (buildInfo != null)
		{
			bg1.SetActive(false);
			bg2.SetActive(true);
			icon1.SetActive(false);
			icon2.SetActive(true);
			this.RegistCmd("ServerTime");
			tip.transform.parent.gameObject.SetActive(true);
			Debug.Log("Init Sid = " + buildInfo.BuildingId);
			freeParticle.SetActive(false);
			buildAnima.StartPlayback();
			buildAnima.speed = 1f;
			UpdateTime();
		}
		else
		{
			tip.transform.parent.gameObject.SetActive(false);
			BaseGain bg = Player.Instance.BaseGainMgr.GetBaseGain(4);
			bool showBuilder = index == 1 && (bg == null || bg.CompleteTime <= ServerDateSync.Instance.ServerUTC);
			bg1.SetActive(showBuilder);
			bg2.SetActive(!showBuilder);
			icon1.SetActive(showBuilder);
			icon2.SetActive(!showBuilder);
			freeParticle.SetActive(!showBuilder);
			buildAnima.StartPlayback();
			buildAnima.speed = 0f;
		}
	}

	void UpdateTime()
	{
		int serverTime = ServerDateSync.Instance.ServerUTC;
		int offset = buildInfo.CompleteTime - serverTime;
		// The activeSelf check makes the switch happen once per Init. Example: completion 1000 and
		// server time 880 leave 120 seconds, and with a free time of 300 the free state is shown.
		if (!freeObj.activeSelf && offset <= Player.Instance.GetFreeBuildTime())
		{
			freeObj.SetActive(true);
			buildObj.SetActive(false);
			buildAnima.StartPlayback();
			buildAnima.speed = 0f;
		}
		tip.text = Number2StringUtils.Number2TimeSplitSpace(offset);
	}

	public void Click()
	{
		if (buildInfo != null)
		{
			CMDCenter.DispatchCmd("UI_Close_OverView");
			if (freeObj.activeSelf)
				(new RqtAccelerateBuildByCoin(buildInfo)).Exec();
			else
			{
				Building building = Player.Instance.City.GetBuilding(buildInfo.BuildingId);
				HintEmlent.Hint(building.Sid);
			}

		}
		else
		{
			// Index 1 with fewer than two queues opens the quick-use window with base gain 4's
			// preset props and stops there.
			if (index == 1 && Player.Instance.City.BuildInfosMgr.MaxCount < 2)
			{
				UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, 
					PropQuickUseWindow.PROPS,
					BaseConfig<BaseGain, BaseGainFactory>.GetConfig(4).GetPresetProps()
				);
				return;
			}
			if (index == 1)
			{
				BaseGain bg = Player.Instance.BaseGainMgr.GetBaseGain(4);
				string time = Number2StringUtils.Number2Time_Ex(bg == null ? 0 : (bg.CompleteTime - ServerDateSync.Instance.ServerUTC));
				TipsCoontrol.Show(Language.Trans("##8424", time), 24);
			}
			//跳转到游戏建造界面
			HintExtendManger.Instance.Hint(HintConst.GO_UPGRADE);
		}
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if (cmd == "Building_BuildComplete" || cmd == "Building_BuildStart" || cmd == "BaseGain_RefreshBuffTime")
		{
			Init();
		} 
		else if (cmd == "ServerTime")
		{
			UpdateTime();
		}
	}
}
