/*
 * Confirmation prompt with yes/no toggles and a countdown that starts at INTERVAL and drops by one
 * on each ServerTime command. The prompt closes when the count reaches zero or the confirm button
 * is pressed, and it sends RqtOutLegion if the yes toggle is on.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public   class LegionOutPrompt : UIPrompt
{
	const int INTERVAL = 10;

	[SerializeField]
	private UIButton closeBtn = null;
	[SerializeField]
	private BMPFont_S bmpfont_S = null;
	[SerializeField]
	private ToggleGroup group = null;
	[SerializeField]
	private UIToggle noToggle = null;
	[SerializeField]
	private UIToggle yesToggle = null;
	[SerializeField]
	private UIButton sureBtn = null;

	int m_endTime = 0;

	protected override void Awake()
	{
		base.Awake ();
	}

	void Start()
	{
		this.RegistCmd("ServerTime");
		this.closeBtn.onClick.AddListener(Close);
		this.sureBtn.onClick.AddListener(Onclick_Sure);
		// Both toggles share one ToggleGroup, so turning one on turns the other off.
		noToggle.group = group;
		yesToggle.group = group;
		bmpfont_S.Text = INTERVAL.ToString ();
		m_endTime = INTERVAL;
	}

	void Onclick_Sure()
	{
		Close ();
		if (noToggle.isOn) {
			Close ();
		}
		if (yesToggle.isOn) {
			new RqtOutLegion ().Exec ();
		}
	}

	void UpdateTime()
	{
		m_endTime--;
		// At zero the prompt acts as if confirm were pressed, so the current toggle choice decides
		// the outcome.
		if (m_endTime <= 0) {
			Onclick_Sure ();
		}
		bmpfont_S.Text = m_endTime.ToString ();
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd (cmd, args);
		if (cmd == "ServerTime") {
			UpdateTime ();
		}
	}

	public static void Show()
	{
		UIPrompt.Show("UPrefabs/Window/Legion/LegionOutPrompt.prefab");
	}
}
