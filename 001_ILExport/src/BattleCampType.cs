/*
 * Holds the camp and troop type shared by formations and single fighters; assigning Camp also
 * calls the virtual InitCamp, so subclasses can refresh visuals that depend on the side.
 */
using UnityEngine;

public class BattleCampType : MonoBehaviour
{
    //阵营
    private BattleEnumManager.CampEnum camp = BattleEnumManager.CampEnum.Attacker;

    //攻击小队类型
    private BattleEnumManager.TroopEnum fightType = BattleEnumManager.TroopEnum.FireLock;

    /// <summary>
    /// 战士阵容初始化
    /// </summary>
    public virtual void InitCamp()
    {
    }

    /// <summary>
    /// 阵营
    /// </summary>
    public BattleEnumManager.CampEnum Camp
    {
        get
        {
            return camp;
        }
        set
        {
            camp = value;
            // Runs on every assignment, even when the value has not changed.
            InitCamp();
        }
    }

    /// <summary>
    /// 战斗单位类型
    /// </summary>
    public BattleEnumManager.TroopEnum FightType
    {
        get
        {
            return fightType;
        }
        set
        {
            fightType = value;
        }
    }
}
