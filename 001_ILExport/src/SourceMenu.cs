/*
 * Shows the player's wood, iron and silver totals and opens the resource window on a page for each
 * resource. UpdateSource reads the totals from the player, can spawn floating number effects for
 * any increase over the cached values, then caches the new totals and writes them formatted into
 * the labels. The Player_SourceChanged command triggers a refresh.
 */
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SourceMenu : BaseMenu
{
	[SerializeField, Header("资源菜单-木材")]
	private Text woodSource = null;
	[SerializeField, Header("资源菜单-铁矿")]
	private Text ironSource = null;
	[SerializeField, Header("资源菜单-银币")]
	private Text silverSource = null;
	[SerializeField]
	protected SourceCollectNumberEff numberEffTemplate;
	[SerializeField, Header("按钮-木材")]
	private Clickable woodClick = null;
	[SerializeField, Header("按钮-铁矿")]
	private Clickable ironClick = null;
	[SerializeField, Header("按钮-银币")]
	private Clickable silverClick = null;

	[Header("资源图标-木材")]
	[SerializeField]
	protected Image woodIcon;
	[Header("资源图标-铁矿")]
	[SerializeField]
	protected Image ironIcon;
	[Header("资源图标-银币")]
	[SerializeField]
	protected Image silverIcon;

	/// <summary>
	/// Last totals shown; the effect branch compares new totals against these to get the increase.
	/// </summary>
	protected int currentWood;
	protected int currentIron;
	protected int currentSilver;
	
	protected override void Awake()
	{
		this.defaultPage = 1;
		base.Awake();
		this.RegistCmd("Player_SourceChanged", false, CmdPriority.medium);
		// Pages 1, 2 and 3 select wood, iron and silver in the resource window.
		woodClick.OnClick.AddListener(() => { this.ChooseMenu(1); });
		ironClick.OnClick.AddListener(() => { this.ChooseMenu(2); });
		silverClick.OnClick.AddListener(() => { this.ChooseMenu(3); });
	}

	private void Start()
	{
		UpdateSource();
	}

	//update resource value
	private void UpdateSource(bool isShowEffect = false)
	{
		var p = Player.Instance;
		if(isShowEffect)
		{
			// Only increases make an effect: wood going from 1000 to 1200 shows 200 beside the
			// wood icon, while a decrease just updates the label.
			if(p.Wood > currentWood)
			{
				ShowEffect(woodIcon.transform.position, (int)(p.Wood - currentWood));
			}
			if(p.Iron > currentIron)
			{
				ShowEffect(ironIcon.transform.position, (int)(p.Iron - currentIron));
			}
			if(p.Silver > currentSilver)
			{
				ShowEffect(silverIcon.transform.position, (int)(p.Silver - currentSilver));
			}
		}
		currentWood = p.Wood;
		currentIron = p.Iron;
		currentSilver = p.Silver;

		woodSource.text = Number2StringUtils.Number2String(currentWood);
		ironSource.text = Number2StringUtils.Number2String(currentIron);
		silverSource.text = Number2StringUtils.Number2String(currentSilver);
	}
	
	protected void ShowEffect(Vector3 desPosition, int incrValue)
	{
		var eff = GameObject.Instantiate(numberEffTemplate, transform, false);
		eff.SetNumber(incrValue);
		// The effect sits 80 units along x from the icon's world position.
		eff.transform.position = desPosition + new Vector3(80, 0, 0);
	}

	public override void ChooseMenu(int page, params object[] args)
	{
		UIManager.Instance.ShowWindow(WINDOW_DEF.SourcePropWindow, page);
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if(cmd == "Player_SourceChanged")
		{
			// Called without the effect flag, so this refresh updates only the cached values and
			// labels.
			UpdateSource();
		}
	}
}
