using UnityEngine;

/// <summary>
///  炮弹数据.
/// </summary>
public class BattleShellScript : BattleAmmo {

    //fly 飞行过程中.
    enum ActionState { Normal, Fly }

    /// <summary>
    ///  当前状态.
    /// </summary>
    ActionState actionState = ActionState.Normal;

    /// <summary>
    ///飞行的目标.
    /// </summary>
    Vector3 target;

    /// <summary>
    /// 领方.
    /// </summary>
    BattleEnumManager.CampEnum targetCamp;

    /// <summary>
    /// 炮弹飞行速度.
    /// </summary>
    Vector3 speed;

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update() {

        switch (actionState) {
            case ActionState.Normal:
                break;
            case ActionState.Fly:
                FlyRun();
                break;
        }
    }

    /// <summary>
    /// 发弹.
    /// </summary>
    /// <param name="targetValue">Target value.</param>
    public void Go(Vector3 targetValue, BattleEnumManager.CampEnum camp) {
        isStart = true;
        // Schedules a return to the pool about 4 seconds later in frames, in case the shell never
        // reaches the landing check.
        poolSpawn.RemoveObject(4);
        target = targetValue;
        targetCamp = camp;
        actionState = ActionState.Fly;

        float d = Vector3.Distance(transform.position, target);

        //得到飞行时间.根据抛物线斜率设置.设K=1;
        time = Vector3.Distance(transform.position, target) / ShotSpeed;

        // 根据下降 h = 1/2gt2 
        //y1 = y0 - 0.5*g*t;
        speed = new Vector3(
        (target.x - transform.position.x) / time, (target.y - transform.position.y) / time - 0.5f * g * time, (target.z - transform.position.z) / time);

        // Accumulated gravity starts from zero for each shot.
        Gravity = Vector3.zero;

        //调整方向.
        transform.LookAt(target);
    }

    /// <summary>
    /// 目标飞行与重力的模拟.
    /// </summary>
    private void FlyRun() {
        if (!isStart)
            return;

        // Landing is detected once the shell drops below the target height. The blast is raised at
        // the target point, not at the shell's current position.
        if (transform.position.y < target.y) {
            BattleWorldScene.Instance.OnEvent(BattleEnumManager.BattleEventEnum.FIGHT_SHELL_BLAST, target, targetCamp);
            poolSpawn.RemoveObject();
        }
        else {
            // Accumulates gravity over elapsed flight time. Added to the launch velocity, this
            // gives the parabolic arc.
            Gravity.y = g * (dTime += Time.fixedDeltaTime);
            transform.position += (speed + Gravity) * Time.fixedDeltaTime;


            Vector3 angles = Vector3.zero;
            // Pitches the shell along its current vertical-to-forward velocity ratio. 57.29578
            // converts radians to degrees.
            angles.x = -Mathf.Atan((speed.y + Gravity.y) / speed.z) * 57.29578f;
            transform.eulerAngles = angles;
        }
    }

    /// <summary>
    /// Shots the speed.
    /// </summary>
    float ShotSpeed = 50;

    /// <summary>
    /// The time.
    /// </summary>
    float time = 2;

    /// <summary>
    ///  重力加速度.
    /// </summary>
    float g = -20;

    /// <summary>
    /// 每次改的.
    /// </summary>
    float dTime = 0;

    /// <summary>
    /// The Gravity.
    /// </summary>
    Vector3 Gravity;

    /// <summary>
    /// 是否启动.
    /// </summary>
    bool isStart = false;

    /// <summary>
    /// Restart this instance.
    /// </summary>
    public override void Restart() {
        // Stops a reused shell from flying until Go is called, and restarts its gravity timer.
        isStart = false;
        dTime = 0;
    }
}
