/*
 * Arranges cavalry in rows of 13 that fan out around a centre line and trail behind the front row.
 * On Fire it releases the rows into Attack one after another. CreateSoldier sets centerPt and
 * lineCount before placing riders, and CreateCavalry records each rider in gameObjectList. Fire
 * schedules one DOTween sequence per row, and their callbacks walk that list in slices of
 * rowCount.
 */
using DG.Tweening;
using UnityEngine;


public class BattleCavalryFormation : BattleBaseFormation
{

    public enum FormationEnum
    {
        /// <summary>
        /// 闲置
        /// </summary>
        Idle = 0,
        /// <summary>
        /// 冲锋
        /// </summary>
        Sprint = 1,
        Attack = 2,
    }

    private FormationEnum formation_State = FormationEnum.Idle;

    /// <summary>
    /// 冲锋前延迟时间
    /// </summary>
    const float sprintDelay = 0.2f;

    /// <summary>
    /// 间隔行数
    /// </summary>
    const int rowCount = 13;

    /// <summary>
    /// 行数
    /// </summary>
    private int lineCount = 0;

    /// <summary>
    /// 移动速度
    /// </summary>
    const int moveSpeed = 10;

    const float gap = 1.3f;

    /// <summary>
    /// 中轴线
    /// </summary>
    private float centerPt;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void CreateSoldier()
    {
        // rowCount / 2 is integer division, so the axis is 6 * 1.3 = 7.8.
        centerPt = Mathf.CeilToInt(rowCount / 2) * gap;
        var t = SoldierCount * 1f / rowCount;
        // Rounds up so a partial last row still counts. For example, 30 soldiers give 30 / 13 =
        // 2.31, which makes three rows.
        lineCount = Mathf.CeilToInt(t);
        for (var i = 0; i < SoldierCount; i++)
        {
            CreateCavalry(i);
        }
    }

    /// <param name="index"></param>
    private void CreateCavalry(int index)
    {
        // r is the slot across the row and c is the row number. For example, index 27 gives r 1
        // and c 2.
        var r = index % rowCount;
        // 列
        var c = Mathf.FloorToInt(index / rowCount);
        var cavalryScript = Core.SingletonBehaviour<BattlePrefabPoolManager>.Instance.GetInstanceByKey<BattleCavalryScript>(displayData.PrefabKey);
        cavalryScript.SetLocation(r, c);
        var go = cavalryScript.gameObject;
        cavalryScript.Camp = Camp;
        go.transform.parent = this.transform;
        // 行位置计算(叉开的位置)
        var indexOff = Mathf.FloorToInt((r + 1) / 2);
        // r 0 sits on the axis at 7.8, odd slots step left and even slots step right by 1.3 each.
        // So r 1 lands at 6.5, r 2 at 9.1 and r 3 at 5.2.
        var posx = r % 2 > 0 ? centerPt - indexOff * gap : centerPt + indexOff * gap;
        if (Camp == BattleEnumManager.CampEnum.Attacker)
        {
            // Each later row moves two units in z, negative for attackers and positive for
            // defenders. Combined with the defenders' 180-degree turn, every row stands behind the
            // one before it.
            go.transform.localPosition = new Vector3(posx, 0.1f, 0 - c * 2);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            go.transform.localPosition = new Vector3(posx, 0.1f, c * 2);
            go.transform.localEulerAngles = new Vector3(0, 180f, 0);
        }
        gameObjectList.Add(cavalryScript);
    }

    private void UpdateActionState(BattleCavalryScript.AnimatorState state, int speed = 1)
    {
        var maxCount = gameObjectList.Count;
        for (var i = 0; i < maxCount; i++)
        {
            var script = gameObjectList[i].GetComponent<BattleCavalryScript>();
            script.AnimatorPlay(state, speed);
        }
    }

    private void UpdateSoldierState(BattleEnumManager.ActionEnum state)
    {
        var maxCount = gameObjectList.Count;
        for (var i = 0; i < maxCount; i++)
        {
            var script = gameObjectList[i].GetComponent<BattleCavalryScript>();
            script.ActionState = state;
        }
    }
    private void UpdateSoldierState(BattleEnumManager.ActionEnum state, int startIndex, int count)
    {
        // count works as an exclusive end index, and Fire passes exactly that.
        for (var i = startIndex; i < count; i++)
        {
            var script = gameObjectList[i].GetComponent<BattleCavalryScript>();
            script.ActionState = state;
        }
    }

    public override void Fire()
    {
        // 开始冲锋
        formation_State = FormationEnum.Sprint;
        var temp = 0;
        for (var i = 0; i < lineCount; i++)
        {
            var sq = DG.Tweening.DOTween.Sequence();
            sq.AppendInterval(sprintDelay * i);
            // Callbacks run in delay order, 0.2 s apart, and all share the captured temp rather
            // than i, so each call takes the next slice. With 30 soldiers they cover indexes 0-12,
            // then 13-25, then 26-29, with the end clamped to SoldierCount.
            sq.AppendCallback(() =>
            {
                var start = temp * rowCount;
                var end = start + rowCount;
                end = end >= SoldierCount ? SoldierCount : end;
                UpdateSoldierState(BattleEnumManager.ActionEnum.Attack, start, end);
                temp++;
            });
        }
    }
}
