/*
 * Ranking window with two tab pages, each built by RankTypePanel.Create for its index. It requests
 * total-rank data whenever the rank manager allows a refresh, and the _refreshing flag blocks
 * further requests until a Rank_Refresh command arrives.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class RankWindow : BasePageWindow {

	public enum OpenSource
	{
		Building,Menu
	};

	protected OpenSource _openSource;


	protected override void Awake()
	{
		base.Awake ();
		titleText.text = Language.Trans("##8300");
		btngroup.buttons [0].GetComponentInChildren<Text> ().text = Language.Trans ("##8311");
		btngroup.buttons [1].GetComponentInChildren<Text> ().text = Language.Trans ("##8312");
		if (Player.Instance.RankMgr.CanRefresh) {
			Refresh ();
		}
	}

	public override void SetInitParams (params object[] args)
	{
		base.SetInitParams (args);
		if(args.Length > 0){
			_openSource = (OpenSource)args[0];
		}else{
			_openSource = OpenSource.Menu;
		}
	}

	bool _refreshing = false;


	/// <summary>
	/// ServerTime ticks call this repeatedly; the flag keeps at most one RqtTotalRank request
	/// outstanding at a time.
	/// </summary>
	public void Refresh(){
		if (_refreshing) {
			return;
		}
		new RqtTotalRank().Exec ();

		_refreshing = true;

	}


	protected override GameObject InitCreatePage (int index)
	{
		return RankTypePanel.Create (transform, index);

	}


	public override void HandlerCmd (string cmd, params object[] args)
	{
		base.HandlerCmd (cmd, args);
		if ("ServerTime" == cmd) {//刷新时间
			if (Player.Instance.RankMgr.CanRefresh) {
				Refresh ();
			}
		} else if ("Rank_Refresh" == cmd) {//刷新数据
			_refreshing = false;
		}

	}

	public override void RealyClose ()
	{
		base.RealyClose ();
		// Only windows opened from a building report back to the main scene on close.
		if (_openSource == OpenSource.Building) {
			CMDCenter.DispatchCmd ("MainScene_BackFromBuildingWindow", this);
		}
	}


}
