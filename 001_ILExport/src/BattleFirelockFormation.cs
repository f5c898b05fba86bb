/*
 * Builds a grid of firelock soldiers, taken from the prefab pool and placed under this formation,
 * and switches them all to the attack state on Fire. Soldier i goes to column i % 26 and row i /
 * 26, with columns alternating left and right of a center offset. Attackers' rows run toward
 * negative z, and defenders' rows run toward positive z, turned 180 degrees. Each placed soldier
 * is added to gameObjectList, which UpdateState walks.
 */
using UnityEngine;

/// <summary>
/// Battle fire lock formation.
/// </summary>
public class BattleFireLockFormation : BattleBaseFormation {

    /// <summary>
    /// 每行数量.
    /// </summary>
    const int rowCount = 26;

    /// <summary>
    /// 间距.
    /// </summary>
    const float gap = 0.6f;

    /// <summary>
    /// 队列中心点.
    /// </summary>
    float centerPt;

    /// <summary>
    /// 初始化函数.
    /// </summary>
    void Start() {
    }

    protected override void Update() {
        base.Update();
    }

    public override void Fire() {
        UpdateState(BattleEnumManager.ActionEnum.Attack);
    }

    private void UpdateState(BattleEnumManager.ActionEnum state) {

        for (int i = 0, max = gameObjectList.Count; i < max; i++) {
            BattleFirelockScript firelock = gameObjectList[i].gameObject.GetComponent<BattleFirelockScript>();
            firelock.ActionState = state;
        }
    }

    /// <summary>
    /// 行数.
    /// </summary>
    int lineCount = 0;

    /// <summary>
    /// 加载兵种.
    /// </summary>
    protected override void CreateSoldier() {
        // With 26 per row this is 13 * 0.6 + 0.5 = 8.3.
        centerPt = Mathf.CeilToInt(rowCount / 2f) * gap + 0.5f;

        lineCount = Mathf.CeilToInt(SoldierCount / rowCount);

        for (int i = 0; i < SoldierCount; i++) {
            CreateFireLock(i);
        }
    }

    /// <summary>
    /// 加载士兵.
    /// </summary>
    /// <param name="index"></param>
    private void CreateFireLock(int index) {
        int y = index % rowCount;
        int x = Mathf.FloorToInt(index / rowCount);

        int floor = Mathf.FloorToInt(y / 13);
        BattleFirelockScript firelock = BattlePrefabPoolManager.Instance.GetInstanceByKey<BattleFirelockScript>(displayData.PrefabKey);
        GameObject go = firelock.gameObject;
        firelock.Camp = Camp;
        firelock.SetLocation(y, x);

        // Pooled instances arrive with no parent, so they are parented here before their local
        // position is set.
        go.transform.parent = transform;

        int tempIndex = Mathf.FloorToInt((y + 1) / 2);
        // Even columns step right of center and odd ones left, moving outward: column 0 gives 8.8,
        // column 1 gives 7.2, column 2 gives 9.4 and column 3 gives 6.6.
        float posx = y % 2 > 0 ? centerPt - tempIndex * gap - 0.5f : centerPt + tempIndex * gap + 0.5f;

        if (Camp == BattleEnumManager.CampEnum.Attacker) {
            go.transform.localPosition = new Vector3(posx, 0.1f, -x * 1.5f);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else {
            go.transform.localPosition = new Vector3(posx, 0.1f, x * 1.5f);
            go.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        gameObjectList.Add(firelock);
    }
}
