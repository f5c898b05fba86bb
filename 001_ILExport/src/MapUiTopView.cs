/*
 * Fills the map's top bar once in Start with the player's wood, iron, silver, gold, prosperity and
 * action points against the configured maximum, and wires its clickable areas to handlers. Update
 * is empty, so the labels keep their Start values.
 */
using Core;
using UnityEngine;

public class MapUiTopView : MonoBehaviour 
{
	[SerializeField] private UnityEngine.UI.Text value_MuTou = null;
	[SerializeField] private UnityEngine.UI.Text value_TiKuang = null;
	[SerializeField] private UnityEngine.UI.Text value_YinKuang = null;
	[SerializeField] private UnityEngine.UI.Text value_JinBi = null;
	[SerializeField] private UnityEngine.UI.Text value_Action = null;
	[SerializeField] private UnityEngine.UI.Text value_Prosperity = null;
	[SerializeField] private ProgressBar actionBar = null;
	[SerializeField] private Clickable click = null;
	[SerializeField] private Clickable gold = null;
	[SerializeField] private Clickable prosperity = null;

	void Awake()
	{
	}
	void Start () 
	{
		value_MuTou.text = Number2StringUtils.Number2String(Player.Instance.Wood);
		value_TiKuang.text = Number2StringUtils.Number2String (Player.Instance.Iron);
		value_YinKuang.text = Number2StringUtils.Number2String(Player.Instance.Silver);
		value_JinBi.text = Number2StringUtils.Number2String (Player.Instance.Gold);

		// The maximum is the first entry of the MAX_ACTION_POINTS config and feeds both the label
		// and the bar.
		int max = CommonConfig.GetConfig(CommonCfgType.MAX_ACTION_POINTS).Datas[0];
		value_Action.text = Language.Trans("##10113", Player.Instance.ActionPoints, max);
		value_Prosperity.text = Player.Instance.Prosperity.ToString();
		// Example: 30 points with a maximum of 120 sets the bar to 0.25.
		actionBar.Percent = (float)Player.Instance.ActionPoints / (float)max;

		// The resource area opens the resource details window.
		click.OnClick.AddListener (OnClickRes);
		gold.OnClick.AddListener(OnClickGold);
		prosperity.OnClick.AddListener(OnClickProsperity);
	}
	void Update ()
	{
	}

	private void OnClickRes()
	{
		UIManager.Instance.ShowWindow (WINDOW_DEF.ResourceDetailsWindow);
	}

	private void OnClickGold()
	{
		TipsCoontrol.Show ("点击金币,此功能尚未实现！", 24);
	}

	private void OnClickProsperity()
	{
		TipsCoontrol.Show("点击战力,此功能尚未实现！", 24);
	}

	public void OnClickBag() {
		TipsCoontrol.Show("未开放", 24);
	}

	public void OnClickWorld() {
        // Opens the small map centred on the world scene's current centre grid point.
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapSmallMapWindow, new Vector2Int(MapWorldScene.Instance.CenterGP.X, MapWorldScene.Instance.CenterGP.Y));
    }

}
