/*
 * List row for one equipment item inside a loop list. SetLoopItemData receives a HeroEquipData,
 * stores the hero and assigns the equipment, and the equipment setter redraws the row.
 * UpdateDisplay shows stars up to the rating, the name with level, and each current property with
 * its max value when recast is possible. Tapping wears or replaces the item on the stored hero, or
 * opens the preview window when there is no hero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;

public class HeroEquipmentIDetailtem : MonoBehaviour,ILoopIItem 
{
	Hero hero;
	HeroEquip m_heroEquip;
	public HeroEquip HeroEquip
	{ 
		set 
		{ 
			m_heroEquip = value;
			UpdateDisplay ();
		} 
		get{ return m_heroEquip; }
	}
	[SerializeField]
	HeroEquipItem m_item = null;

	[SerializeField]
	Text m_nameTxt = null;
	[SerializeField]
	DescTextItem[] m_descs = null;
	[SerializeField]
	List<Image> stars = null;

	public  void InfoButtonClick()
	{
		UIManager.Instance.ShowWindow(WINDOW_DEF.EquipPreviewWindow,HeroEquip,hero);
	}
	public void TouchHandler()
	{
		if (hero != null) 
		{
			if (hero.IsBattle ()) 
			{
				TipsCoontrol.Show (Language.Trans ("##1393"));
			} 
			else if (hero.GetHeroEquip (HeroEquip.t_type) != null) 
			{
				new RqtHeroEquipReplace (hero, HeroEquip).Exec ();
			} 
			else 
			{
				new RqtHeroEquipWear(hero, HeroEquip).Exec ();
			}
		} 
		else 
		{
			UIManager.Instance.ShowWindow (WINDOW_DEF.EquipPreviewWindow, HeroEquip, hero);
		}
	}

	public void UpdateDisplay()
	{
		m_item.EquipData = HeroEquip;
		// Star i is shown only when i is below the rating: a rating of 3 with 5 star images shows
		// the first three.
		for(int i=0;i<stars.Count;i++)
		{
			stars[i].gameObject.SetActive(i < HeroEquip.t_rating);
		}
		m_nameTxt.text = Language.Trans("##1363", HeroEquip.Name, HeroEquip.Level);
		List<Pair<string, string> > descs = HeroEquip.GetEquipProperty().GetAllDescriptions();
		List<Pair<string, string> > maxDescs = null;
		if(HeroEquip.EnableRecast())
		{
			maxDescs = HeroEquip.GetMaxEquipProperty().GetAllDescriptions ();
		}
		for(int i=0; i< descs.Count; ++i)
		{
			Pair<string, string> pair = descs [i];
			string key = pair.Key;
			// The raw name is kept in key so it can still be matched against maxDescs after the
			// pair is rewritten in place. Afterwards descs holds display text.
			pair.Key = Language.Trans ("##1380", pair.Key, pair.Value);
			if (maxDescs != null) {
				for (int j = 0; j < maxDescs.Count; ++j) {
					if (maxDescs [j].Key == key) {
						pair.Value = Language.Trans ("##1381", maxDescs [j].Value);
						break;
					}
				}
			} else {
				pair.Value = "";
			}
		}
		for(int i=0; i< m_descs.Length; ++i)
		{
			if (i < descs.Count) 
			{
				m_descs [i].gameObject.SetActive (true);
				m_descs [i].SetDesc (descs [i]);
			} 
			else 
			{
				m_descs [i].gameObject.SetActive (false);
			}
		}
	}

	public RectTransform GetMyRectTransform()
	{
		return transform as RectTransform;
	}

	public void SetLoopItemData(object data)
	{
		HeroEquipData equipData = data as HeroEquipData;
		hero = equipData.Hero;
		HeroEquip = equipData.HeroEquip;
	}
}
