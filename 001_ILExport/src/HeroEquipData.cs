/*
 * Simple holder that pairs a hero, which may be null, with one equipment item; it is the data for
 * each list row.
 */
using UnityEngine;

public class HeroEquipData
{
	Hero hero;
	public Hero Hero
	{
		set
		{
			hero = value;
		}
		get
		{ 
			return hero;
		}
	}
	HeroEquip heroEquip;
	public HeroEquip HeroEquip
	{
		set
		{
			heroEquip = value;
		}
		get
		{ 
			return heroEquip;
		}
	}
	public HeroEquipData(Hero hero, HeroEquip heroEquip)
	{
		Hero = hero;
		HeroEquip = heroEquip;
	}
}
