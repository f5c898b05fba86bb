/*
 * List window of all owned equipment of one type for one hero. SetInitParams takes the type as a
 * byte and the hero, then UpdateInfo sorts the items by rating, highest first. It wraps each item
 * with the hero, hands the list to the loop list, and shows a tip when the list is empty. Login
 * rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;


public class HeroEquipmentWindow : UIWindow 
{
	[SerializeField]
	private LoopListController scrollRect = null;

	[SerializeField]
	private UIText tipTxt = null;
	private Hero hero;
	private byte equipType;

	protected override void Awake ()
	{
		base.Awake ();
		titleText.text = Language.Trans ("##10050");
		backButton.onClick.AddListener (Close);
		this.RegistCmd ("PlayerLogin");
	}

	private void UpdateInfo()
	{
		List<HeroEquip> equips = Player.Instance.EquipMgr.GetEquip (equipType);
		equips.Sort ((eq1,eq2)=>{return eq2.t_rating - eq1.t_rating;});
		List<HeroEquipData> heroEquips = new List<HeroEquipData>(equips.Count);
		for (int i = 0; i < equips.Count; ++i) 
		{
			// Type 0 gets no hero, so its rows open the preview window on tap instead of wearing.
			heroEquips.Add (new HeroEquipData (equipType == 0 ? null : hero, equips [i]));
		}
		scrollRect.SetDatas (heroEquips);
		if (equips.Count == 0) 
		{
			tipTxt.text = Language.Trans ("##1610");
		}
		else
		{
			tipTxt.text = "";
		}
	}

	public override void SetInitParams (params object[] args)
	{
		base.SetInitParams (args);
		equipType = (byte)args [0];
		hero = args [1] as Hero;
		UpdateInfo ();
	}

	public override void HandlerCmd (string cmd, params object[] args)
	{
		base.HandlerCmd (cmd, args);
		if (cmd == "PlayerLogin") {
			UpdateInfo ();
		}
	}

	public override void HandlerNetWorkCmd (MyNetRequester requester, INetResponse response)
	{
		base.HandlerNetWorkCmd (requester, response);
		// Wear or replace closes the list; upgrade or recast only redraws the row components the
		// loop list has created.
		if (requester is RqtHeroEquipReplace || requester is RqtHeroEquipWear) {
			Close ();
		} else if (requester is RqtHeroEquipUpgrad || requester is RqtEquipRecast) {
			List<HeroEquipmentIDetailtem> items = scrollRect.GetItemComponent<HeroEquipmentIDetailtem> ();
			for (int i = 0; i < items.Count; ++i) {
				items [i].UpdateDisplay ();
			}
		}
	}
}
