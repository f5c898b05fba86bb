/*
 * Drives a cannon unit. While the unit is in the Attack state, each Update counts frames toward a
 * per-instance fire delay and then starts the attack animation. CannonFire plays the sound and
 * muzzle effect, launches a pooled shell at the target's current position, resets the counter and
 * clears the target. Clearing the target goes through the overridden SetTarget, which runs Attack
 * at once and so asks the battle scene for a new target. Death plays the die animation at double
 * speed, schedules pool removal and hides both shadows, and Restart shows the shadows again.
 */
using UnityEngine;
using DG.Tweening;

/***
 * Date - 2020/12/18
 * Desc - 战斗炮弹 Script
 * ***/
public class BattleCannonScript : BattleScript
{
    //动画状态
    public enum AnimatorState : int { Idle = 0, Attack = 1, Die = 2, }

    /// <summary>
    /// Base delay in frames. Awake adds Random.Range(0, 20), whose upper bound is exclusive, so
    /// each cannon waits 120 to 139 frames. For example, a roll of 7 gives 127.
    /// </summary>
    private const int init_dealy = 120;
    private const int fire_wait_deily = 20;

    private int fire_deily = 0;
    private int fire_time = 0;
    private int fire_wait_time = 0;
    private const int turn_speed = 5;

    [SerializeField]
    private BattleEffect fireEffect = null;
    [SerializeField]
    private Transform p1Shadow = null;
    [SerializeField]
    private Transform p2Shadow = null;
    [SerializeField]
    private Transform firePosition = null;

    private Animator ani;

    private AnimatorState aniState = AnimatorState.Idle;

    protected override void Awake()
    {
        base.Awake();
        fire_deily = init_dealy + Random.Range(0, fire_wait_deily);
        FightType = BattleEnumManager.TroopEnum.Cannon;
        ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (this.ActionState)
        {
            case BattleEnumManager.ActionEnum.Normal:
                break;
            case BattleEnumManager.ActionEnum.Attack:
                this.Attack();
                break;
            case BattleEnumManager.ActionEnum.Move:
                break;
            default:
                break;
        }
    }

    //死亡
    public override void Death()
    {
        base.Death();
        AnimatorPlay(AnimatorState.Die, 2);
        // Random.Range with ints excludes the upper bound, so the first argument is 6, 7, 8 or 9.
        poolSpawn.RemoveObject(Random.Range(6, 10), true);
        p1Shadow.gameObject.SetActive(false);
        p2Shadow.gameObject.SetActive(false);
    }

    //攻击
    private void Attack()
    {
        // With no target, or a dead one, the cannon asks the scene for a new target and returns
        // without counting toward the shot.
        if (TargetFighter == null || TargetFighter.ActionState == BattleEnumManager.ActionEnum.Die)
        {
            BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_FIND_TARGET, this, null);
            return;
        }

        // Counts Update frames spent in Attack. SetTarget also calls Attack, so each retarget adds
        // one extra frame to the count.
        fire_time++;

        // Once the delay is reached, this sets IsAttack on every frame until CannonFire resets
        // fire_time to 0.
        if (fire_time >= fire_deily) //攻击时间达到攻击间隔
        {
            AnimatorPlay(AnimatorState.Attack);
        }
    }

    //火炮发射
    private void CannonFire()
    {
        Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayAttack(BattleEnumManager.TroopEnum.Cannon);
        BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_SHELL_SHOOT, TargetFighter.Camp, null);

        if (fireEffect != null)
        {
            fireEffect.PlayEffect();
        }
        CreateShell();

        //重置发射时间
        this.fire_time = 0;
        this.fire_wait_time = 0;

        // Clearing IsAttack lets the animator leave the attack state. Otherwise the cannon would
        // keep replaying the shot until Attack sets the flag again.
        ani.SetBool("IsAttack", false);
    }

    //火炮后坐力
    private void Recoil()
    {
        // Recoil tweens the cannon 0.5 units along world +Z in 0.2 s, then back to the saved z in
        // 0.5 s.
        float position = this.transform.position.z;
        Vector3 recoildPosition = this.transform.position + Vector3.forward*0.5f;
        
        Sequence seq = DOTween.Sequence();
        seq.Append(this.transform.DOMoveZ(recoildPosition.z, 0.2f));

        seq.Append(this.transform.DOMoveZ(position, 0.5f));
    }

    //创建炮弹
    private void CreateShell()
    {
        // The shell comes from the prefab pool by the key "Shell". It is parented to the cannon
        // with worldPositionStays false and then placed at the muzzle's world position.
        BattleShellScript shell = Core.SingletonBehaviour<BattlePrefabPoolManager>.Instance.GetInstanceByKey<BattleShellScript>("Shell");
        GameObject go = shell.gameObject;
        go.transform.SetParent(this.transform, false);
        go.transform.position = firePosition.position;

        // The target's position is a Vector3, so it is captured at fire time. The shell does not
        // follow later movement.
        shell.Go(TargetFighter.transform.position, TargetFighter.Camp);

        // The overridden SetTarget runs Attack with a null target, which raises FIGHT_FIND_TARGET
        // right after every shot.
        this.SetTarget(null);

    }

    //重新开始
    public override void Restart()
    {
        base.Restart();
        p1Shadow.gameObject.SetActive(true);
        p2Shadow.gameObject.SetActive(true);
    }

    //替换炸弹目标
    public override void SetTarget(BattleScript value)
    {
        base.SetTarget(value);
        Attack();
    }

    /// <summary>
    /// 动画播放方法
    /// </summary>
    /// <param name="state"></param>
    /// <param name="speed"></param>
    public void AnimatorPlay(AnimatorState state,int speed = 1)
    {
            // Speed is applied whatever the state. Death passes 2, and the other calls use the
            // default of 1.
            ani.speed = speed;
        switch (state)
        {
            case AnimatorState.Idle:
                ani.SetBool("IsAttack", false);
                ani.SetBool("IsDie", false);
                break;
            case AnimatorState.Attack:
                ani.SetBool("IsAttack", true);
                ani.SetBool("IsDie", false);
                break;
            case AnimatorState.Die:
                ani.SetBool("IsAttack", false);
                ani.SetBool("IsDie", true);
                break;
            default:
                break;
        }
        aniState = state;
    }

}
