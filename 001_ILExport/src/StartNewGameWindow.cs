/*
 * Window whose start button stays grey and unclickable while a repeating timer counts down from
 * WAIT_TIME. At zero it stops the timer, re-enables the button and sets its label. setp, set
 * through SetInitParams, picks the click result: at 0 it reopens this window with step 1, where
 * UpdateInfo colours the text red; above 0 it clears the saved user info and loads the login
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// 开始新的游戏窗口
/// </summary>
public class StartNewGameWindow : UIWindow
{
	[SerializeField]
	private UIButton start = null;
	[SerializeField]
	private UIButton binding = null;
	[SerializeField]
	private Text content_Text = null;
	private const byte WAIT_TIME = 5;
	private byte time;
	private int time_handler;
	private int setp = 0;

	protected override void Awake()
	{
		base.Awake();
		this.backButton.onClick.AddListener(Close);

		this.start.onClick.AddListener(OnClickStartGame);
		this.binding.onClick.AddListener(OnClickBinding);

		this.start.SetGray(true, true);
		this.start.GetComponent<UIImage>().raycastTarget = false;
		time = WAIT_TIME;
	}

	protected override void Start()
	{
		UpdateInfo();
		start.Text = WAIT_TIME.ToString();
		time_handler = UpdateTime(1, (float temp) =>
				{
					time--;
					start.Text = time.ToString();
					if (time <= 0)
					{
						StopTime(time_handler);
						start.SetGray(false, true);
						start.GetComponent<UIImage>().raycastTarget = true;
						start.Text = Language.Trans("##10625");
					}
				});
	}

	void UpdateInfo()
	{
		if(setp > 0)
		{
			content_Text.color = ColorCC.RED;
		}
	}

	/// <summary>
	/// 点击开始游戏
	/// </summary>
	private void OnClickStartGame()
	{
		if(setp == 0)
		{
			Close();
			UIManager.Instance.ShowWindow(WINDOW_DEF.StartNewGameWindow, 1);
			return;
		}

		Cookie.GetUserInfo().Set("", 0, "", 0);
		Cookie.Save();
		UIManager.Instance.GotoScene(SCENE_DEF.LoginScene);
	}

	public override void SetInitParams(params object[] args)
	{
		if (args.Length > 0)
		{
			// args[0] must be a boxed int, since the unboxing cast throws for any other type.
			setp = (int)args[0];
		}
		else
		{
			setp = 0;
		}
	}

	private void OnClickBinding()
	{
		Close();
	}
}
