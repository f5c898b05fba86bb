/*
 * Factory type that HeroEquip passes to BaseConfig; it adds nothing to ConfigFactory.
 */
using Core;

public class HeroEquipFactory : ConfigFactory<HeroEquipFactory>
{
}
