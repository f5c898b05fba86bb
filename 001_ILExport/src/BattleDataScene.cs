/*
 * Runs a turn-based battle between an attacking and a defending army, all read from one serialized
 * ByteArray. The constructor reads a random seed, the recorded winner, and both armies. After
 * that, each FightRun call plays one round in a fixed order: roll morale, move close-range troops,
 * attack, then apply attrition. It returns per-camp event records until one side has no surviving
 * troops. Every random roll comes from one seeded RandomCustom, so any change to how many rolls
 * are made, or in what order, changes every later result. FightMoraleModel and BattleTroopEvent
 * are small mutable holders for per-troop morale and damage results.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗数据实体
/// </summary>
public class BattleDataScene
{

    /// <summary>
    /// Damage multipliers are in per-mille, with 1000 as neutral. Each point of attack above
    /// defense adds DAMAGE_INCR, capped at DAMAGE_INCR_LIMIT (4x). Each point below subtracts
    /// DAMAGE_DECR, floored at DAMAGE_DECR_LIMIT (0.2x). The morale values are percentages applied
    /// when morale is Up or Down.
    /// </summary>
    private const int DAMAGE_INCR = 4;
    private const int DAMAGE_DECR = 2;
    private const int DAMAGE_INCR_LIMIT = 4000;
    private const int DAMAGE_DECR_LIMIT = 200;
    private const int RISE_MORALE_VALUE = 110;
    private const int LOW_MORALE_VALUE = 90;
    /// <summary>
    /// 战斗死亡事件
    /// </summary>
    public const string FIGHTDATASCENE_EVENT_DEATH = "FIGHTDATASCENE_EVENT_DEATH";
    /// <summary>
    /// 战斗双方信息
    /// </summary>
    private Dictionary<BattleEnumManager.CampEnum, BattleArmyData> armyDy;
    /// <summary>
    /// 战斗是否结束
    /// </summary>
    private bool isOver = false;
    /// <summary>
    /// 战斗回合
    /// </summary>
    private int round = 0;
    /// <summary>
    /// 获胜方
    /// </summary>
    private BattleEnumManager.CampEnum winnerCamp;
    /// <summary>
    /// 随机数
    /// </summary>
    private RandomCustom random;

    /// <summary>
    /// The fixed order in which each army's troops act, both in the attack phase and in the
    /// attrition phase.
    /// </summary>
    private BattleEnumManager.TroopEnum[] FightSort;


    /// <summary>
    /// The reads must stay in this order, because they consume the same stream: seed, winner byte,
    /// attacker army, then defender army.
    /// </summary>
    public BattleDataScene(ByteArray data)
    {
        int randomNumber = data.ReadInt32();
        random = new RandomCustom(randomNumber);
        byte winnerNum = data.ReadUInt8();
        Debug.LogFormat("winnerNum--------------------------------------------{0}",winnerNum);
        // Only a byte of 1 means the attacker won; any other value makes the defender the winner.
        // This outcome comes from the data and not from the rounds simulated here.
        winnerCamp = winnerNum == 1 ? BattleEnumManager.CampEnum.Attacker : BattleEnumManager.CampEnum.Defender;
        armyDy = new Dictionary<BattleEnumManager.CampEnum, BattleArmyData>();
        armyDy.Add(BattleEnumManager.CampEnum.Attacker, new BattleArmyData(BattleEnumManager.CampEnum.Attacker, data));
        armyDy.Add(BattleEnumManager.CampEnum.Defender, new BattleArmyData(BattleEnumManager.CampEnum.Defender, data));
        FightSort = new BattleEnumManager.TroopEnum[3] {
            BattleEnumManager.TroopEnum.FireLock,
            BattleEnumManager.TroopEnum.Cavalry,
            BattleEnumManager.TroopEnum.Cannon
        };

    }

    /// <summary>
    /// Returns null once the battle is over. Otherwise it advances the round and returns one event
    /// per camp for this round.
    /// </summary>
    public Dictionary<BattleEnumManager.CampEnum, BattleArmyEvent> FightRun()
    {
        if (isOver)
        {
            return null;
        }
        round++;

        Dictionary<BattleEnumManager.CampEnum, BattleArmyEvent> eventDy = new Dictionary<BattleEnumManager.CampEnum, BattleArmyEvent>();
        eventDy.Add(BattleEnumManager.CampEnum.Attacker, new BattleArmyEvent());
        eventDy.Add(BattleEnumManager.CampEnum.Defender, new BattleArmyEvent());

        Debug.Log(string.Format("{0} 回合", round));

        // Morale states are rolled before anything else, so every damage roll this round uses the
        // freshly rolled state.
        CalculateMorale();
        //1.先移动兵种
        foreach (var itemDy in armyDy.Values)
        {
            // Both armies finish moving before either attacks, so targets are chosen from the
            // updated positions.
            CheckLocaltion(itemDy);
        }
        //2.兵种攻击
        foreach (var itemDy in armyDy.Values)
        {
            for (int i = 0; i < FightSort.Length; i++)
            {
                BattleEnumManager.TroopEnum type = FightSort[i];
                BattleTroopData troopData = itemDy.GetTroopByType(type);
                // Assumes GetTroopByType returns a troop for every type in FightSort; there is no
                // null check here.
                if (!troopData.IsAlive())
                {
                    continue;
                }
                // The opposing camp, whose event record receives the damage this troop deals.
                BattleEnumManager.CampEnum vs = (byte)itemDy.Camp == (byte)BattleEnumManager.CampEnum.Attacker ? BattleEnumManager.CampEnum.Defender : BattleEnumManager.CampEnum.Attacker;

                // Every range type other than AllRange hits at most one target. AllRange splits
                // its damage across every target in the enemy's cannon-target list.
                if (troopData.RangeType != BattleEnumManager.RangeEnum.AllRange)
                { //单体攻击
                    BattleTroopData otherTroopData = GetTarget(itemDy.Camp, troopData);
                    if (otherTroopData != null)
                    {
                        int damage = GetDamage(troopData, otherTroopData, 1);
                        float percentDamage = otherTroopData.AddSuffertDamage(damage);
                        // Damage is recorded on the victim side's event, keyed by both the
                        // attacking troop type and the target troop type.
                        eventDy[vs].SetDamagePercent(troopData.TroopType, otherTroopData.TroopType, percentDamage);
                        Debug.Log(string.Format("{0} 方攻击,{1}对{2}造成{3}点伤害,伤害造成死亡百分比{4}", itemDy.Camp, troopData.TroopType, otherTroopData.TroopType.ToString(), damage, percentDamage));
                    }
                    else
                    {
                        Debug.Log(string.Format("{0} 方攻击,{1}没有目标", itemDy.Camp, troopData.TroopType));
                    }
                }
                else
                {//全体攻击
                    BattleArmyData otherArmyData = GetHostileArmy(itemDy.Camp);
                    List<BattleTroopData> cannonTargets = otherArmyData.GetCannonAttackTarget();
                    for (int j = 0; j < cannonTargets.Count; j++)
                    {
                        // Passing the target count divides the base damage. For example, with
                        // three targets, each one takes roughly a third of what a single target
                        // would.
                        int damage = GetDamage(troopData, cannonTargets[j], cannonTargets.Count);
                        float percentDamage = cannonTargets[j].AddSuffertDamage(damage);
                        eventDy[vs].SetDamagePercent(troopData.TroopType, cannonTargets[j].TroopType, percentDamage);
                        Debug.Log(string.Format("{0} 方攻击,炮兵对敌方{1}造成{2}点伤害,伤害造成死亡百分比{3}%", itemDy.Camp, cannonTargets[j].TroopType, damage, percentDamage));
                    }
                }
            }
        }


        //3.消耗兵力和死亡
        foreach (var itemDy in armyDy.Values)
        {
            for (int i = 0; i < FightSort.Length; i++)
            {
                BattleEnumManager.TroopEnum type = FightSort[i];
                BattleTroopData troopData = itemDy.GetTroopByType(type);


                if (!troopData.IsAlive())
                {
                    continue;
                }
                // Attrition runs only after both armies have attacked, so damage dealt by the
                // second army this round still counts.
                troopData.Attrition();
                float surplusPercent = troopData.GetPercent();
                eventDy[itemDy.Camp].SetSurPlusPercent(type, surplusPercent);
                if (!troopData.IsAlive())
                {
                    Debug.Log(string.Format("{0}方 {1}部队全体阵亡", itemDy.Camp.ToString(), troopData.TroopType.ToString()));
                    // Wiping out a troop moves 20 morale: its own army loses it and the hostile
                    // army gains it.
                    itemDy.TroopsDecrMorale(20);
                    GetHostileArmy(itemDy.Camp).TroopsAddMorale(20);
                }
            }
            // Both armies are still processed in the same round, so the round that ends the battle
            // still returns its events. The next call returns null.
            if (itemDy.GetSurviveTroops().Count == 0)
            { //全部死亡，战斗结束
                isOver = true;
                Debug.Log(string.Format("{0}方,所有部队已经全体阵亡", itemDy.Camp.ToString()));
            }
        }

        PlaySurplus();

        return eventDy;
    }
    /// <summary>
    /// Logs remaining soldiers for every TroopEnum value, skipping types for which the army returns
    /// null.
    /// </summary>
    private void PlaySurplus()
    {
        foreach (var itemDy in armyDy.Values)
        {

            foreach (BattleEnumManager.TroopEnum type in System.Enum.GetValues(typeof(BattleEnumManager.TroopEnum)))
            {
                BattleTroopData troopData = itemDy.GetTroopByType(type);
                if (troopData != null)
                    Debug.Log(string.Format("{0}方{1}部队剩余{2}人", itemDy.Camp, troopData.TroopType.ToString(), troopData.SoldierCount));
            }
        }
    }

    /// <summary>
    /// 获取攻击目标
    /// </summary>
    /// <param name="camp"></param>
    /// <param name="troopData"></param>
    /// <returns></returns>
    private BattleTroopData GetTarget(BattleEnumManager.CampEnum camp, BattleTroopData troopData)
    {
        // Returns the first enemy troop that matches the attacker's OrderList and is alive.
        // Close-range troops may only pick enemies at their own location. Remote troops pick from
        // the whole enemy army. Any other range type gets null.
        BattleArmyData vsArmyData = GetHostileArmy(camp);

        BattleTroopData target = null;
        if (troopData.RangeType == BattleEnumManager.RangeEnum.CloseRange)
        { //近战
            List<BattleTroopData> vsList = vsArmyData.GetTroopsByLocation(troopData.GetLocation());
            if (vsList.Count == 0)
            {
                return null;
            }
            else if (vsList.Count == 1)
            {
                // A lone enemy at the location is taken without checking IsAlive.
                target = vsList[0];
            }
            else
            {
                for (int i = 0; i < troopData.OrderList.Length; i++)
                {
                    BattleEnumManager.TroopEnum orderType = troopData.OrderList[i];
                    target = vsList.Find(t => t.TroopType == orderType && t.IsAlive());
                    if (target != null)
                    {
                        break;
                    }
                }
            }
        }
        else if (troopData.RangeType == BattleEnumManager.RangeEnum.RemoteRange)
        { //远程
            for (int i = 0; i < troopData.OrderList.Length; i++)
            {
                target = vsArmyData.GetTroopByType(troopData.OrderList[i]);
                if (target.IsAlive())
                {
                    break;
                }
            }
        }

        return target;
    }
    /// <summary>
    /// 检测是否向前一步
    /// </summary>
    private void CheckLocaltion(BattleArmyData armyData)
    {
        // For each close-range troop with no enemy at its location, calls GoAhead to advance it
        // one step.
        BattleArmyData vsArmyData = GetHostileArmy(armyData.Camp);
        List<BattleTroopData> closeList = armyData.GetTroopsByRange(BattleEnumManager.RangeEnum.CloseRange);
        for (int i = 0; i < closeList.Count; i++)
        {
            List<BattleTroopData> vsList = vsArmyData.GetTroopsByLocation(closeList[i].GetLocation());
            if (vsList.Count == 0)
            {
                closeList[i].GoAhead();
                Debug.Log(string.Format("{0} 方,向前移动", armyData.Camp.ToString()));
            }
        }
    }

    /// <summary>
    /// 计算伤害
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="defender"></param>
    /// <param name="number">伤害分担总数，一般都是1，炮兵全体伤害时，此值为对方兵种个数</param>
    private int GetDamage(BattleTroopData attack, BattleTroopData defender, int number)
    {
        // Base range is per-unit damage times soldier count, shared among the number of targets.
        // For example, DamageLower 10, DamageUpper 20 and 100 soldiers against one target give a
        // range of 1000 to 2000.
        long tempDamageMinPer = (attack.DamageLower * attack.SoldierCount) / number;
        long tempDamageMaxPer = (attack.DamageUpper * attack.SoldierCount) / number;

        //-------------兵种相性影响伤害
        int realDamage = 1000;
        if (attack.Attack > defender.Defense)
        {
            // Continuing the example, attack 50 against defense 30 gives 1000 + 20 * 4 = 1080.
            realDamage = 1000 + (attack.Attack - defender.Defense) * DAMAGE_INCR;
            realDamage = realDamage > DAMAGE_INCR_LIMIT ? DAMAGE_INCR_LIMIT : realDamage;
        }
        else if (attack.Attack < defender.Defense)
        {
            realDamage = 1000 - (defender.Defense - attack.Attack) * DAMAGE_DECR;
            realDamage = realDamage < DAMAGE_DECR_LIMIT ? DAMAGE_DECR_LIMIT : realDamage;
        }

        //-------------士气状态影响伤害
        int moraleValue = 100;
        if (attack.MoraleState == BattleEnumManager.MoraleEnum.Up)
        {
            moraleValue = moraleValue * RISE_MORALE_VALUE / 100;
        }
        else if (attack.MoraleState == BattleEnumManager.MoraleEnum.Down)
        {
            moraleValue = moraleValue * LOW_MORALE_VALUE / 100;
        }

        // Integer arithmetic runs left to right, so truncation happens after each division. With
        // Up morale (110), 1000 * 1080 / 1000 * 110 / 100 = 1188, and the maximum becomes 2376.
        long finalDamageMin = tempDamageMinPer * realDamage / 1000 * moraleValue / 100;
        long finalDamageMax = tempDamageMaxPer * realDamage / 1000 * moraleValue / 100;

        long value = 0;
        //-------------幸运值，会锁定伤害为最高值
        if (attack.Luck > 0 && random.RandomValue(0, 1000) < attack.Luck)
        {
            value = finalDamageMax;
        }
        else
        {
            // The +1 lets finalDamageMax itself be drawn if RandomValue's upper bound is
            // exclusive.
            value = random.RandomValue((int)finalDamageMin, (int)finalDamageMax + 1);
        }
        //-------------暴击伤害
        if (attack.Crit > 0 && random.RandomValue(0, 1000) < attack.Crit)
        {
            // A critical hit multiplies damage by 1.5, truncated.
            value = value * 15 / 10;
        }
        //-------------额外伤害
        if (attack.DamageAddition > 0)
        {
            // DamageAddition is per-mille bonus damage. For example, 200 turns 1000 into 1200.
            value = value * (1000 + attack.DamageAddition) / 1000;
        }


        return (int)value;
    }
    /// <summary>
    /// 计算士气加成
    /// </summary>
    private void CalculateMorale()
    {
        // Rerolls each living troop's MoraleState every round from its current Morale value. Dead
        // troops keep their previous state.
        foreach (var itemDy in armyDy.Values)
        {
            for (int i = 0; i < FightSort.Length; i++)
            {
                BattleEnumManager.TroopEnum type = FightSort[i];
                BattleTroopData troopData = itemDy.GetTroopByType(type);

                if (troopData.IsAlive())
                {
                    troopData.MoraleState = GetMoraleStatus(troopData.Morale);
                    Debug.LogFormat("{0} 方 {1}部队的士气状态是 {2},士气的具体数值是{3}", itemDy.Camp, type, troopData.MoraleState, troopData.Morale);
                }
            }
        }

    }
    /// <summary>
    /// 取得士气状态
    /// </summary>
    private BattleEnumManager.MoraleEnum GetMoraleStatus(int morale)
    {
        // Morale above 100 gives Up with a chance of about (morale - 100) percent. For example,
        // 130 is Up on rolls below 30. Morale below 100 gives Down in the same way, and exactly
        // 100 is always Normal without consuming a roll.
        if (morale > 100)
        {
            if ((morale - 100) > random.RandomValue(0, 100))
            {
                return BattleEnumManager.MoraleEnum.Up;
            }
            else
            {
                return BattleEnumManager.MoraleEnum.Normal;
            }
        }
        else if (morale < 100)
        {
            if ((100 - morale) > random.RandomValue(0, 100))
            {
                return BattleEnumManager.MoraleEnum.Down;
            }
            else
            {
                return BattleEnumManager.MoraleEnum.Normal;
            }
        }
        else
        {
            return BattleEnumManager.MoraleEnum.Normal;
        }
    }

    /// <summary>
    /// 取得敌对方
    /// </summary>
    /// <param name="camp"></param>
    /// <returns></returns>
    private BattleArmyData GetHostileArmy(BattleEnumManager.CampEnum camp)
    {
        BattleArmyData armyData;
        // Any camp other than Attacker maps to the attacker's army.
        if (camp == BattleEnumManager.CampEnum.Attacker)
        {
            armyData = armyDy[BattleEnumManager.CampEnum.Defender];
        }
        else
        {
            armyData = armyDy[BattleEnumManager.CampEnum.Attacker];
        }
        return armyData;
    }

    public int Round { get { return round; } }
    public bool IsOver { get { return isOver; } }
    public BattleEnumManager.CampEnum WinnerCamp { get { return winnerCamp; } }

    /// <summary>
    /// True when the recorded winner is the attacker, regardless of how the simulated rounds went.
    /// </summary>
    public bool IsVictory { get { return winnerCamp == BattleEnumManager.CampEnum.Attacker; } }

    public int GetTroopSid(BattleEnumManager.CampEnum camp, BattleEnumManager.TroopEnum troopEnum)
    {
        BattleArmyData armyData = armyDy[camp];
        BattleTroopData troopData = armyData.GetTroopByType(troopEnum);
        return troopData.Sid;
    }
    public int GetTroopCount(BattleEnumManager.CampEnum camp, BattleEnumManager.TroopEnum troopEnum)
    {
        BattleArmyData armyData = armyDy[camp];
        BattleTroopData troopData = armyData.GetTroopByType(troopEnum);
        // Returns the troop's total count, not the current SoldierCount reduced by battle.
        return troopData.TotalSoldierCount;
    }
    public string GetArmyName(BattleEnumManager.CampEnum camp)
    {
        return armyDy[camp].ArmyName;
    }

    public Hero GetArmyHero(BattleEnumManager.CampEnum camp)
    {
        // Builds a Hero from the army's HeroSid through Hero.CreateEntity on every call.
        return Hero.CreateEntity(armyDy[camp].HeroSid);
    }
}

/// <summary>
/// Plain holder pairing a camp and troop type with a morale state, which defaults to Normal.
/// </summary>
public class FightMoraleModel
{
    private BattleEnumManager.CampEnum camp;
    private BattleEnumManager.TroopEnum troop;
    private BattleEnumManager.MoraleEnum moraleState = BattleEnumManager.MoraleEnum.Normal;

    public FightMoraleModel(BattleEnumManager.CampEnum camp, BattleEnumManager.TroopEnum troop, BattleEnumManager.MoraleEnum moraleState)
    {
        this.camp = camp;
        this.troop = troop;
        this.moraleState = moraleState;
    }
    public FightMoraleModel()
    {

    }

    public BattleEnumManager.CampEnum Camp
    {
        get
        {
            return camp;
        }

        set
        {
            camp = value;
        }
    }

    public BattleEnumManager.TroopEnum Troop
    {
        get
        {
            return troop;
        }

        set
        {
            troop = value;
        }
    }

    public BattleEnumManager.MoraleEnum MoraleState
    {
        get
        {
            return moraleState;
        }

        set
        {
            moraleState = value;
        }
    }
}

/// <summary>
/// Per-troop result holder: morale state, remaining percent, and death percent caused by each
/// attacking troop type.
/// </summary>
public class BattleTroopEvent
{
    private BattleEnumManager.MoraleEnum moraleState = BattleEnumManager.MoraleEnum.Normal;
    private Dictionary<BattleEnumManager.TroopEnum, float> diePercentDy = new Dictionary<BattleEnumManager.TroopEnum, float>();
    private float surplusPercent = 0;

    public void SetTroopDiePercent(BattleEnumManager.TroopEnum attackTroop, float percent)
    {
        // Uses Dictionary.Add, so recording the same attacking troop type twice throws
        // ArgumentException.
        diePercentDy.Add(attackTroop, percent);
    }
    public float SurplusPercent { get { return surplusPercent; } set { surplusPercent = value; } }

    public BattleEnumManager.MoraleEnum MoraleState { get { return moraleState; } set { moraleState = value; } }

    public Dictionary<BattleEnumManager.TroopEnum, float> DiePercentDy { get { return diePercentDy; } }
}
