/*
 * Holds one BattleTroopEvent per troop type for one army. The setters fill in per-attacker damage
 * percentages, the remaining percentage and the morale state, which are read back through
 * GetTroopEvent.
 */
using System.Collections.Generic;

public class BattleArmyEvent
{
    /// <summary>
    /// One round's event per troop type of the army.
    /// </summary>
    private Dictionary<BattleEnumManager.TroopEnum, BattleTroopEvent> armyEventDy;

    public BattleArmyEvent()
    {
        armyEventDy = new Dictionary<BattleEnumManager.TroopEnum, BattleTroopEvent>();
        // An entry is created for every TroopEnum value, so indexing by any defined type in the
        // methods below finds a key.
        foreach (BattleEnumManager.TroopEnum type in System.Enum.GetValues(typeof(BattleEnumManager.TroopEnum)))
        {
            armyEventDy.Add(type, new BattleTroopEvent());
        }
    }


    public void SetDamagePercent(BattleEnumManager.TroopEnum attackTroop, BattleEnumManager.TroopEnum troop, float percent)
    {
        // The percent is stored on the event of the troop that was hit and is keyed by the
        // attacking troop type.
        armyEventDy[troop].SetTroopDiePercent(attackTroop, percent);
    }


    public void SetSurPlusPercent(BattleEnumManager.TroopEnum troop, float percent)
    {
        armyEventDy[troop].SurplusPercent = percent;
    }

    public BattleTroopEvent GetTroopEvent(BattleEnumManager.TroopEnum troop)
    {
        return armyEventDy[troop];
    }

    public void SetMoraleState(BattleEnumManager.TroopEnum troop, BattleEnumManager.MoraleEnum moraleEnum)
    {
        armyEventDy[troop].MoraleState = moraleEnum;
    }
}
