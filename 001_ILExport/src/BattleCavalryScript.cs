/*
 * Drives a cavalry unit that chases its target on a NavMeshAgent and attacks when close. In the
 * Attack state, each frame drops a missing or dead target, and past 2 units it counts frames,
 * giving up after 60. Within that window it turns toward the target and sends one SetDestination
 * per new target, delaying the first move after a restart by a random 0 to 0.19 s. Closer than 5
 * units it slows the agent to 2, and within 2 units it stops and plays the attack animation.
 * AnimatorPlay skips repeats of the current state and switches the dust particles with the
 * animation.
 */
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

/***
 * Date - 2020/12/21
 * Desc - 战斗骑兵 Script
 * ***/
public class BattleCavalryScript : BattleScript
{
    //动画状态
    public enum AnimatorState : int { Idle = 0, Move = 1, Attack = 2, Die = 3, }
    /// <summary>
    /// Holds the last state set by AnimatorPlay. Because it starts as Idle, the Idle call made in
    /// the Normal state is a no-op until another state has been played.
    /// </summary>
    private AnimatorState aniState = AnimatorState.Idle;

    private UnityEngine.AI.NavMeshAgent agent;
    private UnityEngine.Animator ani;
    private const int find_dealy = 60;
    private const float turn_speed = 5f;
    private int find_time = 0;
    /// <summary>
    /// SetTarget raises this flag, and Attack consumes it once. That way a destination is set once
    /// per target, not every frame.
    /// </summary>
    private bool isNewTarget = false;
    /// <summary>
    /// This flag is true at spawn and after Restart, so only the first chase of each life gets the
    /// random start delay.
    /// </summary>
    private bool isFirstMove = true;

    [SerializeField]
    private ParticleSystem chenTu = null;
    [SerializeField]
    private Renderer ma_Renderer = null;

    protected override void Awake()
    {
        base.Awake();
        FightType = BattleEnumManager.TroopEnum.Cavalry;
        ani = GetComponent<UnityEngine.Animator>();
        agent = GetComponent<NavMeshAgent>();
    }

    // Use this for initialization
    void Start()
    {
        chenTu.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // In the Normal state this runs every frame, but AnimatorPlay returns early once the unit
        // is already Idle.
        if (this.ActionState == BattleEnumManager.ActionEnum.Attack) { this.Attack(); }
        else if (this.ActionState == BattleEnumManager.ActionEnum.Normal) { AnimatorPlay(AnimatorState.Idle); }
    }


    //动作结束
    private void ActionEnd()
    {
        AnimatorPlay(AnimatorState.Idle);
        agent.isStopped = true;
    }

    //死亡
    public override void Death()
    {
        base.Death();
        // With a radius of 0, the dead agent takes part in no avoidance, and the stopped agent no
        // longer moves.
        agent.radius = 0;
        agent.isStopped = true;
        AnimatorPlay(AnimatorState.Die, 2f);
        poolSpawn.RemoveObject(Random.Range(6, 10), true);
    }

    //攻击
    private void Attack()
    {
        if (TargetFighter == null || TargetFighter.ActionState == BattleEnumManager.ActionEnum.Die)
        {
            this.ActionEnd();
            BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_FIND_TARGET, this, null);
            return;
        }

        // 2 units is the melee range. Beyond it the unit chases, and within it the else branch
        // attacks.
        if (Vector3.Distance(TargetFighter.transform.position, transform.position) > 2f)
        {
            find_time++;
            // find_time counts frames spent out of range since the last SetTarget. At 60 the unit
            // goes idle and asks for a new target.
            if (find_time >= find_dealy) //找太久重新找目标
            {
                ActionEnd();
                BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_FIND_TARGET, this, null);
                find_time = 0;
            }
            else
            {
                Vector3 direction = (TargetFighter.transform.position - transform.position).normalized;
                float turnAngle = Vector3.Angle(transform.forward, direction);
                // The unit turns only when it is more than 0.5 degrees off the target. Each frame
                // the Slerp moves deltaTime * 5 of the remaining rotation.
                if (turnAngle > 0.5f)
                {
                    Quaternion look_rotation = Quaternion.LookRotation(TargetFighter.transform.position - transform.position, Vector3.up);
                    transform.rotation = Quaternion.Slerp(transform.rotation, look_rotation, Time.deltaTime * turn_speed);
                }

                if (isNewTarget)
                {
                    isNewTarget = false;
                    if (isFirstMove)
                    {
                        Sequence seq = DOTween.Sequence();
                        // Random.Range(0, 20) gives an int from 0 to 19, and dividing by 100f
                        // turns it into seconds. For example, 13 gives a delay of 0.13 s.
                        float delayTime = Random.Range(0, 20) * 1 / 100f;

                        seq.AppendInterval(delayTime);
                        seq.AppendCallback(() =>
                        {
                            DestinationTarget();
                        });

                        isFirstMove = false;
                    }
                    else
                        DestinationTarget();

                }

                // The destination is not refreshed after it is set. This slows the approach to a
                // speed of 2 inside 5 units, with angularSpeed set to the same number.
                if (Vector3.Distance(TargetFighter.transform.position, transform.position) <= 5f)
                {
                    agent.speed = 2f;
                    agent.angularSpeed = agent.speed;
                }
            }
        }
        else
        {
            // The unit stops the agent and plays the attack animation at 1.5x. AnimatorPlay
            // ignores this call while Attack is already playing.
            agent.isStopped = true;
            AnimatorPlay(AnimatorState.Attack, 1.5f);
        }
    }

    //重新开始
    public override void Restart()
    {
        base.Restart();
        isFirstMove = true;
    }

    //向目标移动
    private void DestinationTarget()
    {
        agent.isStopped = false;
        AnimatorPlay(AnimatorState.Move, 2.5f);
        agent.SetDestination(TargetFighter.transform.position);
        // Random.Range(400, 600) * 0.01 gives a speed from 4.00 to 5.99, so riders spread out.
        // angularSpeed copies the same value.
        agent.speed = Random.Range(400, 600) * 0.01f;
        agent.angularSpeed = agent.speed;
    }

    //轻甲骑兵跑到人群前的攻击事件
    public void AttackEvent()
    {
        // The unit reports a hit on TargetFighter to the battle scene and plays a cavalry attack
        // sound. The sound manager limits it to 3 of these at once.
        BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_UNDER_ATTACK, this, TargetFighter);
        Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayAttack(BattleEnumManager.TroopEnum.Cavalry);

    }

    //骑兵死亡动作结束事件
    private void DeathEndEvent()
    {
        chenTu.Stop();
    }

    //替换骑兵战斗目标
    public override void SetTarget(BattleScript value)
    {
        // Resetting find_time and flagging isNewTarget makes the next Attack frame issue
        // SetDestination for the new target.
        base.SetTarget(value);
        isNewTarget = true;
        find_time = 0;
    }

    /// <summary>
    /// 动画播放方法
    /// </summary>
    /// <param name="state"></param>
    /// <param name="speed"></param>
    public void AnimatorPlay(AnimatorState state, float speed = 1)
    {
        // A repeated state returns early, so its speed argument is ignored as well. Switching
        // state is the only way to change ani.speed here.
        if (aniState == state) return;
        // The Animator is fetched with GetComponent on every call, not taken from the cached ani
        // field. Both refer to the same component.
        UnityEngine.Animator ai = GetComponent<UnityEngine.Animator>();
        ai.speed = speed;
        switch (state)
        {
            case AnimatorState.Idle:
                ai.SetBool("IsMove", false);
                ai.SetBool("IsAttack", false);
                ai.SetBool("IsDie", false);
                chenTu.Stop();
                break;
            case AnimatorState.Move:
                // The dust particles play for Move and Die and stop for Idle and Attack.
                chenTu.Play();
                ai.SetBool("IsMove", true);
                ai.SetBool("IsAttack", false);
                ai.SetBool("IsDie", false);
                break;
            case AnimatorState.Attack:
                ai.SetBool("IsMove", false);
                ai.SetBool("IsAttack", true);
                ai.SetBool("IsDie", false);
                chenTu.Stop(); ;
                break;
            case AnimatorState.Die:
                ai.SetBool("IsMove", false);
                ai.SetBool("IsAttack", false);
                ai.SetBool("IsDie", true);
                chenTu.Play();
                break;
        }
        aniState = state;
    }

}
