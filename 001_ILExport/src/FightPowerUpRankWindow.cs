/*
 * Shows the ranking of score type 1 together with the player's own row. Start reads the cached
 * page from RankMgr: it requests new data if there is no page or the page can refresh, and
 * otherwise draws at once. Each ServerTime tick asks again when the page can refresh, and the rqt
 * flag blocks a second request while one is pending. TypeRank_Refresh for this type clears the
 * flag and draws the page it carries.
 */
using UnityEngine;
using Core;

public class FightPowerUpRankWindow : UIWindow
{
	/// <summary>
	/// 底部类型(ScoreType)
	/// </summary>
	private const byte type = 1;


	[SerializeField]
	[Header("循环列表")]
	private LoopListController loopList;
	[Header("提示")]
	[SerializeField]
	private GameObject tipObj;
	[Header("自己的排名")]
	[SerializeField]
	private RankPopItem ownRank;

	private RankDataPage page;
	private bool rqt = false;

	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("TypeRank_Refresh");
		this.RegistCmd("ServerTime");
	}

	protected override void Start()
	{
		base.Start();
		page = Player.Instance.RankMgr.GetPage(type);
		if (page == null || page.CanRefresh)
		{
			RqtData();
		}
		else
		{
			SetData();
		}
	}

	private void SetData()
	{
		tipObj.SetActive(page.Ranks == null || page.Ranks.Length == 0);
		loopList.SetDatas(page.Ranks);
		int myRank = page.MyRank;
		// A rank of 0 or less, or one beyond the list, falls back to Player.Prosperity; otherwise
		// the value is read from the list. For example, MyRank 3 reads Ranks[2].Value.
		int myValue = (myRank <= 0 || page.Ranks.Length < myRank) ? Player.Instance.Prosperity : page.Ranks[myRank - 1].Value;
		ownRank.UpdateDisplay(Player.Instance.UserID, page.MyRank, Player.Instance.Name, Player.Instance.HeadPhoto, myValue, 100);
	}


	private void RqtData()
	{
		new RqtRankByType(type).Exec();
		rqt = true;
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);

		switch (cmd)
		{
			case "ServerTime":
				if (!rqt && page != null && page.CanRefresh)
				{
					RqtData();
				}
				break;
			case "TypeRank_Refresh":
				// args[0] must be a boxed ushort; a different boxed type throws on unboxing.
				if (type == (ushort)args[0])
				{
					// The pending flag is cleared even when the page is null, so a later tick can
					// request again.
					rqt = false;
					page = args[1] as RankDataPage;
					if(page!=null)
					{
						SetData();
					}
				}
				break;
		}
	}
}
