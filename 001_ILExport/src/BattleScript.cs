/*
 * Base behaviour for one battle fighter: it tracks action state, current target and grid location,
 * and shows a camp icon chosen by side. Setting ActionState to Die hides the icon through Death
 * and plays the troop's death sound, so formations kill a fighter just by assigning that state;
 * Restart shows the icon again and clears the target for the next round.
 */
using Core;
using UnityEngine;

public abstract class BattleScript : BattleCampType,IBattleObject
{
	private BattleEnumManager.ActionEnum actionState = BattleEnumManager.ActionEnum.Normal;

	private BattleScript targetFighter;

    protected BattlePrefabPoolSpawn poolSpawn;

    //战士位置
    private int locationX;
    private int locationY;

	private SpriteRenderer campIcon;

    protected virtual void Awake()
    {
        // Adds a pool spawn component when the object has none.
        poolSpawn = GetComponent<BattlePrefabPoolSpawn>();
        if (poolSpawn == null)
            poolSpawn = gameObject.AddComponent<BattlePrefabPoolSpawn>();

        // Needs a child named CampIcon with a SpriteRenderer; InitCamp and Death use it, so Awake
        // must run before Camp is assigned.
        Transform headTransform = transform.Find("CampIcon");
        campIcon = headTransform.GetComponent<SpriteRenderer>();
    }

	/// <summary>
	/// 设置位置
	/// </summary>
	public void SetLocation(int x,int y)
    {
        locationX = x;
        locationY = y;
    }

    /// <summary>
    /// 设置当前指向目标
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetTarget(BattleScript value)
    {
        targetFighter = value;
    }

    /// <summary>
    /// 战士阵容初始化
    /// </summary>
    public override void InitCamp()
    {
        string assetPath = "Battle_Icon_1";
        // Defender uses the second icon; every other camp uses the first.
        if(Camp == BattleEnumManager.CampEnum.Defender)
        {
            assetPath = "Battle_Icon_2";
        }
        campIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(assetPath);
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public virtual void Death()
    {
        campIcon.gameObject.SetActive(false);
    }

	/// <summary>
	/// 回合切换状态回复
	/// </summary>
	public virtual void Restart()
	{
		actionState = BattleEnumManager.ActionEnum.Normal;
		targetFighter = null;
        campIcon.gameObject.SetActive(true);
    }

    //动作状态
    public  BattleEnumManager.ActionEnum ActionState
    {
        get
        {
            return actionState;
        }
        set
        {
            actionState = value;

            // Death effects run on each assignment of Die, even if the fighter is already dead.
            if (value == BattleEnumManager.ActionEnum.Die)
            {
                Death();

                Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayDeathSound(FightType);
            }
        }
    }

    public int LocationX
    {
        get
        {
            return locationX;
        }
    }

    public int LocationY
    {
        get
        {
            return locationY;
        }
    }

    public BattleScript TargetFighter
    {
        get
        {
            return targetFighter;
        }
    }

}
