/*
 * Factory that BaseConfig pairs with BattleDisplaySoldier to build entries.
 */
using Core;

/// <summary>
/// BattleDisplaySoldier工厂
/// </summary>
public class BattleDisplaySoldierFactory : ConfigFactory<BattleDisplaySoldierFactory>
{
	public BattleDisplaySoldierFactory()
	{
	}
}
