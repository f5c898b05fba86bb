/*
 * Runs one side's troop of fighters in a round-based battle, where deaths follow scripted quotas
 * instead of simulated damage. SetRoundEvent turns a round's survivor percentage and per-attacker
 * percentages into kill quotas in dieCountDy. The FighterDeath overloads and FighterExplodedDeath
 * spend those quotas as hits land, and each death sets a fighter to Die and removes it from
 * gameObjectList. CleanRoundEvent then applies any quota still left, so the number of survivors
 * matches the event. Init must run first, because it sets camp, troop type, display data and
 * starting strength.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BattleBaseFormation : BattleCampType
{
    /// <summary>
    /// Fighters still alive; each death path removes its entry, so Count is the number of
    /// survivors.
    /// </summary>
    protected List<BattleScript> gameObjectList;
    /// <summary>
    /// Starting strength taken from displayData.Count; round percentages are applied to this value,
    /// not to the current list size.
    /// </summary>
    private int soldierCount = 0;
    private SpriteRenderer flag;
    //忠诚度变化
    private BattleEnumManager.MoraleEnum lastMoraleState = BattleEnumManager.MoraleEnum.Normal;
    private BattleEnumManager.MoraleEnum moraleState = BattleEnumManager.MoraleEnum.Normal;

    /// <summary>
    /// Set last in Init so Update does nothing until soldiers exist.
    /// </summary>
    private bool isStart = false;

    //杀死战士的记录
    private Dictionary<BattleEnumManager.TroopEnum, int> dieCountDy = null;

    //爆炸杀死的部队数量
    private int singleExplodeDieCount = 0;

    //回合结束后剩余的人数
    private int roundSurPlusCount;

    //资源文件提供的数据
    protected BattleDisplaySoldier displayData;

    /// <summary>
    /// 攻击
    /// </summary>
    public abstract void Fire();

    private void Awake()
    {
        gameObjectList = new List<BattleScript>();
        dieCountDy = new Dictionary<BattleEnumManager.TroopEnum, int>();
        // Every TroopEnum value starts at 0, so the quota methods can index dieCountDy by any
        // attacker type without a missing-key exception.
        foreach (BattleEnumManager.TroopEnum type in Enum.GetValues(typeof(BattleEnumManager.TroopEnum)))
        {
            dieCountDy.Add(type, 0);
        }
    }

    protected virtual void Update()
    {
        if (isStart == false) return;
        UpdateFlagPosition();
    }

    public void Init(BattleEnumManager.CampEnum camp, BattleEnumManager.TroopEnum troopEnum,BattleDisplaySoldier displayData)
    {
        CreateFlag();

        // The Camp setter also calls the virtual InitCamp.
        Camp = camp;
        FightType = troopEnum;
        this.displayData = displayData;
        // displayData and soldierCount are set before CreateSoldier so overrides can read them.
        soldierCount = displayData.Count;
        CreateSoldier();
        isStart = true;
    }

    /// <summary>
    /// 创建数装备
    /// </summary>
    protected virtual void CreateSoldier()
    {
    }

    /// <summary>
    /// 设置一个回合死亡人数
    /// </summary>
    public void SetRoundEvent(BattleTroopEvent troopEvent)
    {
        moraleState = troopEvent.MoraleState;

        //计算人数分配
        int surplusSoldierCount = Mathf.CeilToInt(soldierCount * troopEvent.SurplusPercent);
        roundSurPlusCount = surplusSoldierCount;
        // Example: soldierCount 10 and SurplusPercent 0.5 give 5 survivors; with 10 fighters
        // alive, 5 must die this round.
        int dieTotalCount = gameObjectList.Count - surplusSoldierCount;
        // Only keys in the event's DiePercentDy are assigned here; other troop types keep their
        // earlier quota, which CleanRoundEvent resets to 0.
        int i = 0;

        Debug.Log(string.Format("{0}方{1}部队,回合结束后剩余{2}人,死亡{3}人,{4}", Camp.ToString(), FightType.ToString(), surplusSoldierCount, dieTotalCount, UnityEngine.Random.Range(0,9999)));

        //回合杀死人数分配
        foreach (BattleEnumManager.TroopEnum type in troopEvent.DiePercentDy.Keys)
        {
            i++;
            // The last key takes whatever shortfall remains and ignores its own percentage, so the
            // quotas sum exactly to dieTotalCount; e.g. with the 5 deaths above and a first key at
            // 0.25, that key gets floor(2.5)=2 and the last key gets 3.
            if (i == troopEvent.DiePercentDy.Keys.Count)
            {
                // Negative when fewer fighters are alive than the expected survivors, so it is
                // clamped to 0.
                dieTotalCount = dieTotalCount < 0 ? 0 : dieTotalCount;
                dieCountDy[type] = dieTotalCount;
            }
            else
            {
                int dieCount = Mathf.FloorToInt(soldierCount * troopEvent.DiePercentDy[type]);
                // Capped at what remains, so earlier keys cannot push the total past
                // dieTotalCount.
                dieCount = dieCount > dieTotalCount ? dieTotalCount : dieCount;
                dieCountDy[type] = dieCount;
                dieTotalCount -= dieCount;
            }

            Debug.Log(string.Format("{0}部队,杀死{1}人", type.ToString(), dieCountDy[type]));
        }
    }

    /// <summary>
    /// 死亡处理
    /// </summary>
    public bool FighterDeath(BattleScript fighter, BattleEnumManager.TroopEnum attackTroop)
    {
        //死亡判断
        if (dieCountDy[attackTroop] > 0)
        { 
            // Spends one kill from the attacking troop's quota; assigning Die runs the fighter's
            // death effects. When the quota is 0 the hit is not lethal and false is returned.
            dieCountDy[attackTroop]--;
            fighter.ActionState = BattleEnumManager.ActionEnum.Die;
            gameObjectList.Remove(fighter);
            return true;
        }
        else
        {
            return false;
        }
    }


    //指定单位死亡
    public void FighterDeath(BattleEnumManager.TroopEnum attackTroop, int count)
    {
        // Clamped to the remaining quota, e.g. quota 3 and count 5 kill 3 random fighters.
        int realCount = count > dieCountDy[attackTroop] ? dieCountDy[attackTroop] : count;
        if (realCount > 0)
        {
            dieCountDy[attackTroop] -= realCount;
            FighterDeath(realCount);
        }
    }

    /// <summary>
    /// 爆炸单位的死亡
    /// </summary>
    public void FighterExplodedDeath()
    {
        if(singleExplodeDieCount > 0 && dieCountDy[BattleEnumManager.TroopEnum.Cannon] > 0)
        {
            // Each explosion kills singleExplodeDieCount random fighters, capped at the remaining
            // Cannon quota.
            int realCount = singleExplodeDieCount > dieCountDy[BattleEnumManager.TroopEnum.Cannon] ? dieCountDy[BattleEnumManager.TroopEnum.Cannon] : singleExplodeDieCount;
            dieCountDy[BattleEnumManager.TroopEnum.Cannon] -= realCount;
            FighterDeath(realCount);
        }
    }

    /// <summary>
    /// 清除一个回合杀死的数据
    /// </summary>
    public void CleanRoundEvent()
    {
        // The keys are copied so the loop can write dieCountDy[type] without enumerating a
        // dictionary it is changing.
        List<BattleEnumManager.TroopEnum> keys = new List<BattleEnumManager.TroopEnum>(dieCountDy.Keys);
        for (int i = 0; i < keys.Count;i++)
        {
            BattleEnumManager.TroopEnum type = keys[i];
            int count = dieCountDy[type];
            // Kills the unspent quota at random; a count of 0 does nothing.
            FighterDeath(count);
            dieCountDy[type] = 0;
        }

        // After all quotas are applied, survivors should equal roundSurPlusCount; a mismatch is
        // only logged.
        if (roundSurPlusCount != gameObjectList.Count)
        {
            Debug.Log("数据出问题啦--------------------------------------------------");
        }

        // Reset so each round needs a new SetExplodedCount call.
        singleExplodeDieCount = 0;
    }

    /// <summary>
    /// 单方死亡总人数
    /// </summary>
    public void SetExplodedCount(int count)
    {
        // Integer division before rounding, e.g. 7 cannon-shell deaths over 2 gives 3; count 0 throws
        // DivideByZeroException.
        singleExplodeDieCount = Mathf.CeilToInt(dieCountDy[BattleEnumManager.TroopEnum.Cannon] / count);
    }
  
    /// <summary>
    /// 死亡总人数
    /// </summary>
    public int GetDieCount()
    {
        int count = 0;
        // Sums the remaining quotas, which are kills still owed this round, not deaths already
        // applied.
        foreach(int value in dieCountDy.Values)
        {
            count += value;
        }

        return count;
    }



    public bool IsRoundOver()
    {
        // The round is over once every troop type's quota is spent.
        foreach (int count in dieCountDy.Values)
        {
            if (count > 0) return false;
        }

        return true;

    }

    //指定战斗种类死亡数
    public int GetDieCount(BattleEnumManager.TroopEnum troop)
    {
        return dieCountDy[troop];
    }

    /// <summary>
    /// 通过目标单位获取防守方
    /// </summary>
    public BattleScript GetFighterByTarget(BattleEnumManager.TroopEnum troop)
    {
        for (int i = 0; i < gameObjectList.Count; i++)
        {
            // Returns the first fighter whose current target is of the given troop type, or null.
            if (gameObjectList[i].TargetFighter != null && gameObjectList[i].TargetFighter.FightType == troop)
                return gameObjectList[i];
        }

        return null;
    }

    /// <summary>
    /// 查找攻击目标
    /// </summary>
    public BattleScript FindTarget()
    {
        // Random.Range with ints excludes the upper bound, so any live index can be picked; an
        // empty list gives index 0, and indexing it throws, so callers need a non-empty formation.
        int index = UnityEngine.Random.Range(0, gameObjectList.Count);
        return gameObjectList[index];
    }

    /// <summary>
    /// 查找距离目标位置最近的目标
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public BattleScript FindTarget(Vector3 value)
    {
        int count = gameObjectList.Count;
        BattleScript findFighter = null;
        float distance = 0;
        for (int i = 0; i < count; i++)
        {
            BattleScript fighter = gameObjectList[i];
            float dy = Vector3.Distance(value, fighter.transform.position);
            // The first fighter seeds the distance; strict < keeps the earlier fighter on ties;
            // null for an empty list.
            if (findFighter == null || dy < distance)
            {
                findFighter = fighter;
                distance = dy;
            }
        }

        return findFighter;
    }

    /// <summary>
    /// 获取目标位置范围内的目标
    /// </summary>
    public List<BattleScript> FindTargetsByRange(Vector3 value)
    {
        List<BattleScript> fighters = new List<BattleScript>();
        int count = gameObjectList.Count;
        for (int i = 0; i < count; i++)
        {
            float dy = Vector3.Distance(value, gameObjectList[i].transform.position);
            // Inclusive radius of 1 world unit around the given point.
            if (dy <= 1) fighters.Add(gameObjectList[i]);
        }

        return fighters;
    }

    /// <summary>
    /// 获取当前存活的兵
    /// </summary>
    public List<BattleScript> GetSoldiers()
    {
        List<BattleScript> fighters = new List<BattleScript>();
        int count = gameObjectList.Count;
        for (int i = 0; i < count; i++)
        {
            BattleScript fighter = gameObjectList[i];

            // Skips entries already set to Die but not yet removed from the list.
            if (fighter.ActionState != BattleEnumManager.ActionEnum.Die)
                fighters.Add(fighter);
        }
        return fighters;
    }

    /// <summary>
    /// 获取当前存活的兵
    /// </summary>
    public BattleScript GetSoldier()
    {
        if (gameObjectList.Count > 0) return gameObjectList[0];
        else return null;
    }

    /// <summary>
    /// 单位死亡
    /// </summary>
    public void FighterDeath(int count)
    {
        if (gameObjectList.Count == 0) return;
        if (count == 0) return;
        // Clamped to the live count, e.g. 6 requested with 4 alive kills 4.
        count = count > gameObjectList.Count ? gameObjectList.Count : count;

        while (count > 0)
        {
            int index = UnityEngine.Random.Range(0, gameObjectList.Count);
            // Die is set before RemoveAt so the fighter's death handling and sound run while it is
            // still indexed.
            gameObjectList[index].ActionState = BattleEnumManager.ActionEnum.Die;
            gameObjectList.RemoveAt(index);
            count--;
        }
    }

    /// <summary>
    /// 设置单位为停止状态
    /// </summary>
    public void Stop()
    {
        int count = gameObjectList.Count;
        for (int i = 0; i < count; i++)
        {
            // Dead fighters keep their Die state; only the others return to Normal.
            if (gameObjectList[i].ActionState == BattleEnumManager.ActionEnum.Die) continue;
            gameObjectList[i].ActionState = BattleEnumManager.ActionEnum.Normal;
        }
    }

    /// <summary>
    /// 清除死亡
    /// </summary>
    private void CleanData()
    {
        bool isChanged = true;
        while (isChanged)
        {
            isChanged = false;
            // The scan restarts after each RemoveAt, so shifted indices never skip an entry.
            for(int i = 0; i < gameObjectList.Count;i++)
            {
                if(gameObjectList[i].ActionState == BattleEnumManager.ActionEnum.Die)
                {
                    gameObjectList.RemoveAt(i);
                    isChanged = true;
                    break;
                }
            }
        }
    }

    //创建头像
    public void CreateFlag()
    {
    }

    //更新头像
    private void UpdateFlagPosition()
    {
        if (flag == null) return;

        //如果没有士兵则删除旗帜
        if (Count == 0)
        {
            // Unity treats a destroyed object as null, so on later frames the check at the top
            // returns early.
            GameObject.Destroy(flag.gameObject);
            return;
        }

        // The flag sits at fixed x 15 and y 10, centred along z between the soldier positions,
        // e.g. z 2 and 8 give 5.
        float min = 0;
        float max = 0;
        int count = gameObjectList.Count;
        for (int i = 0; i < count; i++)
        {
            Vector3 vec = gameObjectList[i].transform.position;
            if (min == 0 || vec.z < min) min = vec.z;
            else if (vec.z > max) max = vec.z;
        }

        //设置旗子位置
        flag.transform.position = new Vector3(15, 10, min + (max - min) / 2);
    }

    /// <summary>
    /// 获取数量
    /// </summary>
    public int Count
    {
        get
        {
            // Current survivors, unlike SoldierCount, which keeps the starting strength.
            return gameObjectList.Count;
        }
    }

    /// <summary>
    /// 判断是否还有可以活动对象
    /// </summary>
    /// <returns></returns>
    public bool IsAlive()
    {
        if (gameObjectList.Count > 0)
            return true;

        return false;
    }

    //总人数
    public int SoldierCount
    {
        get
        {
            // Fixed at Init and not lowered by deaths.
            return soldierCount;
        }
    }

}
