/*
 * Shows one leaderboard page chosen by a numeric type. Setting Type, through SetInitParams,
 * rebuilds the list from the rank manager's cached page. It sends a rank request when no page is
 * cached or when the page allows a refresh. The "TypeRank_Refresh" command, registered in Awake,
 * re-runs UpdateDisplay when its ushort argument matches the current Type, so data that arrives
 * later redraws the window. Odd types are ranked by player and even types by legion, which decides
 * both the header texts and how the viewer's own row is found.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class RankListWindow : UIWindow {

	[SerializeField] Transform content = null;
	[SerializeField] Core.UIText headName = null;
	[SerializeField] Core.UIText titleName = null;
	[SerializeField] Core.UIText propertyTitle = null;
	[SerializeField] GameObject tipObj = null;
	[SerializeField] Core.UIText tip = null;
	[SerializeField] Core.UIText legionTip;
	[SerializeField] RankItem myRankItem = null;
	[SerializeField] GameObject rank100PlusText = null;

	ushort _type = 0;
	RankDataPage page;

	/// <summary>
	/// The setter redraws at once, so assigning the same value again still triggers a full rebuild
	/// and possibly a new request.
	/// </summary>
	public ushort Type { get { return _type; } private set { _type = value; this.UpdateDisplay(); } }

	protected override void Awake() {
        base.Awake();

		this.backButton.onClick.AddListener(base.Close);

		this.RegistCmd("TypeRank_Refresh");
	}

	public void UpdateDisplay() {
        this.ClearAll();

        this.page = Player.Instance.RankMgr.GetPage(this.Type);

		RankType type = RankType.GetConfig(this.Type);
		this.titleText.text = type.Name;
		// Odd types take the first key of each pair: for Type 3 the keys are "##8303", "##8305"
		// and "##8308", and for Type 4 they are "##8304", "##8306" and "##8309".
		this.headName.text = Language.Trans("##" + ((this.Type & 1) == 1 ? 8303 : 8304));
		this.titleName.text = Language.Trans("##" + ((this.Type & 1) == 1 ? 8305 : 8306));
		this.propertyTitle.text = type.PName;
        this.tip.text = Language.Trans((this.Type & 1) == 1 ? "##8308" : "##8309");

        // With no cached page nothing is listed yet; the refresh command redraws the window once
        // the request's data arrives.
        if (this.page == null) new RqtRankByType((byte)this.Type).Exec();
        else {

			this.tipObj.SetActive(this.page.Count < 1);
		
			foreach( RankData data in this.page.Ranks) {
				RankItem.Create(this.content, data, true);
			}
			if( this.page.CanRefresh) {
				new RqtRankByType((byte)this.Type).Exec();
			}
			if( this.page != null) {
				if( this.page.Ranks.Length == 0)
					this.myRankItem.gameObject.SetActive(false);
				// The own-row scan stops at the first row whose id matches the viewer, or the
				// viewer's legion for even types. Each non-matching row before it sets rank 101,
				// so when nothing matches the own row ends up showing rank 101.
				foreach (RankData data in this.page.Ranks) {
					if (this.Type % 2 != 0) {
						if (data.Id == Player.Instance.UserID) {
							myRankItem.HandlerHeadIcon(this.Type, data.Rank, page.MyValue);
							break;
						} else {
							myRankItem.HandlerHeadIcon(this.Type, 101, page.MyValue);
						}
					} else {
                        if (Player.Instance.LegionMgr.Self != null)
                        {
                            if (data.Id == Player.Instance.LegionMgr.Self.Id)
                            {
                                myRankItem.HandlerHeadIcon(this.Type, data.Rank, page.MyValue);
                                break;
                            }
                            else
                            {
                                myRankItem.HandlerHeadIcon(this.Type, 101, page.MyValue);
                            }
                        }
                        else
                        {
                            // Without a legion, even types hide the own row and show the legion
                            // tip instead.
                            this.myRankItem.gameObject.SetActive(false);
                            this.legionTip.gameObject.SetActive(true);
                        }
                    }
				}
			}
		}
	}
	
	void ClearAll() {

		int cCount = this.content.childCount;
		// The loop stops at index 1, so child 0 survives; with 5 children, indexes 4, 3, 2 and 1
		// are destroyed in that order.
		for (int i = cCount - 1; i >= 1; i--) {
			UnityEngine.Object.Destroy( this.content.GetChild(i).gameObject);
		}
	}

	void Test(params BaseGain[] bojs) {
	}

	public override void HandlerCmd(string cmd, params object[] args) {
		base.HandlerCmd(cmd, args);
		if(cmd== "TypeRank_Refresh") {
			// args[0] must be a boxed ushort, because unboxing any other type throws
			// InvalidCastException.
			if((ushort)args[0] == this.Type)
				this.UpdateDisplay();
		}
	}

	public override void SetInitParams(params object[] args) {
		this.Type = (ushort)args[0];
	}

}
