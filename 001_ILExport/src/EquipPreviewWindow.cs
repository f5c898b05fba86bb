/*
 * Read-only preview window for one equipment item. SetInitParams unpacks an equipment and an
 * optional hero from the window arguments. SetData stores the equipment, and SetPropertys fills
 * the icon, stars, part, name with max level, prosperity value and per-level groups under
 * m_content. A null equipment leaves the window untouched. The hero argument is accepted but not
 * read when filling the view.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class EquipPreviewWindow : UIWindow 
{
	[SerializeField]
	[Header("属性容器")]
	private Transform m_content = null;
	[SerializeField]
	[Header("装备名字")]
	private UIText m_name = null;
	[SerializeField]
	[Header("装备图标")]
	private AwardIcon m_icon = null;
	[SerializeField]
	[Header("装备部位")]
	private UIText m_part = null;
	[SerializeField]
	[Header("装备繁荣")]
	private BMPFont_S m_prosperity = null;
	[SerializeField]
	[Header("装备星级")]
	private StarLevelComponent m_stars = null;

	private HeroEquip equip = null;

	public void SetData(HeroEquip equip, Hero hero)
	{
		if(equip == null)
			return;
		this.equip = equip;
		SetPropertys(equip);
	}

	void SetPropertys(HeroEquip equip)
	{
		m_icon.Award = equip;
		m_stars.Count = equip.t_rating;
		m_part.text = HeroEquip.GetPartDesc (equip);
		m_name.text = Language.Trans("##8666", equip.Name, equip.t_maxLevel);
		// Prosperity is read from the equipment's maximum property set and cast to int before
		// formatting.
		m_prosperity.Text = Number2StringUtils.NumberFormatByChar((int)equip.GetMaxEquipProperty().GetValue(StatusPropertyType.Prosperity),',');
		EquipPreviewGroup.CreateLevelGroup (m_content, equip);
	}

	void SetWear(HeroEquip equip, Hero hero)
	{

	}

	void SetUnitized(HeroEquip equip, int count)
	{
	}

	public override void SetInitParams (params object[] args)
	{
		base.SetInitParams(args);
		HeroEquip equip = null;
		Hero hero = null;
		// A missing argument stays null. A first argument that is not a HeroEquip also becomes
		// null, and SetData then returns early.
		if(args.Length > 0)
		{
			equip = args[0] as HeroEquip;
		}
		if(args.Length > 1)
		{
			hero = args[1] as Hero;
		}
		SetData(equip, hero);
	}
}
