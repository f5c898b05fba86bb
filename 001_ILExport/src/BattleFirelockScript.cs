/*
 * Drives a musket unit. In the Attack state it counts frames toward a per-instance delay, then
 * faces the target, triggers the attack animation and resets the counter at once. A missing or
 * dead target makes it ask the battle scene for another. FireLockShoot plays the sound, reports a
 * hit on the target, plays the muzzle effect and clears isAttack. Death hides the shadow, plays
 * the die animation and schedules pool removal, and Restart shows the shadow again.
 */
using UnityEngine;

/***
 * Date - 2020/12/18
 * Desc - 战斗火枪 Script
 * ***/
public class BattleFirelockScript : BattleScript
{
    //动画状态
    public enum AnimatorState : int { Idle = 0, Attack =1 , Die=2, }

    private AnimatorState aniState = AnimatorState.Idle;

    private const int init_dealy = 80;

    private int fire_dealy = 0;
    private int fire_time = 0;

    [SerializeField]
    private BattleEffect fireEffect = null;
    [SerializeField]
    private Transform shadow = null;

    private Animator ani;

    // Use this for initialization
    void Start()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        FightType = BattleEnumManager.TroopEnum.FireLock;
        // 80 + Random.Range(0, 80) gives 80 to 159 frames. For example, a roll of 25 means a shot
        // every 105 Attack frames.
        fire_dealy = init_dealy + Random.Range(0, init_dealy);
        ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.ActionState == BattleEnumManager.ActionEnum.Attack) //当处于攻击状态
        {
            this.Attack();
        }
    }

    //死亡
    public override void Death()
    {
        base.Death();
        shadow.gameObject.SetActive(false);
        AnimatorPlay(AnimatorState.Die);
        poolSpawn.RemoveObject(Random.Range(6, 10), true);
    }

    //重新开始
    public override void Restart()
    {
        base.Restart();
        shadow.gameObject.SetActive(true);
    }

    //攻击
    private void Attack()
    {
        if (TargetFighter == null || TargetFighter.ActionState == BattleEnumManager.ActionEnum.Die)
        {
            BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_FIND_TARGET, this, null);
            return;
        }

        // The counter only advances in Attack frames that have a living target.
        fire_time++;

        if (fire_time >= fire_dealy) //攻击时间达到攻击间隔 如果在火枪兵攻击时,造成其他等待为0 可能会导致火枪兵一直攻击。攻速变量控制需要精确控制
        {
                UnityEngine.Debug.LogFormat("fire lock fire_time is {0}----------------", fire_time);
                transform.LookAt(TargetFighter.transform);
            AnimatorPlay(AnimatorState.Attack);
            // Unlike the cannon, the counter resets when the shot is triggered, not when it is
            // fired. Shot spacing is therefore fixed at fire_dealy frames whatever the animation
            // length.
            fire_time = 0;
        }
    }

    //替换火枪战斗目标

    public override void SetTarget(BattleScript value)
    {
        base.SetTarget(value);
    }

    //火枪兵攻击调用
    private void FireLockShoot()
    {
        Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayAttack(BattleEnumManager.TroopEnum.FireLock);
        BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_UNDER_ATTACK, this, TargetFighter);
        fireEffect.PlayEffect();
        // This controller's parameters are lower-case ("isAttack", "isDie"), while the cannon's
        // are "IsAttack" and "IsDie". Each name must match its own animator.
        ani.SetBool("isAttack",false);
    }

    /// <summary>
    /// 动画播放方法
    /// </summary>
    /// <param name="state"></param>
    public void AnimatorPlay(AnimatorState state)
    {
        switch (state)
        {
            case AnimatorState.Idle:
                ani.SetBool("isAttack", false);
                ani.SetBool("isDie", false);
                break;
            // Attack sets only isAttack and leaves isDie as it was.
            case AnimatorState.Attack:
                ani.SetBool("isAttack", true);
                break;
            case AnimatorState.Die:
                ani.SetBool("isAttack", false);
                ani.SetBool("isDie", true);
                break;
        }
        aniState = state;
    }

}
