/*
 * Builds one line of cannons on a four-slot fan centred at local x 8 and parents each one under
 * this formation. On Fire it switches every cannon in gameObjectList to the Attack action.
 * CreateSoldier sets centerPt before its CreateCannon loop, because each placement reads the axis.
 */
using UnityEngine;

public class BattleCannonFormation : BattleBaseFormation {

    const int rowCount = 4;

    const float gap = 4f;

    /// <summary>
    /// 中轴线
    /// </summary>
    private float centerPt;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();
    }

    protected override void CreateSoldier()
    {
        // 位置计算
        var type = SoldierCount % 2;
        if (type > 0)
        {
            centerPt = rowCount * 2f;
        }
        else
        {
            centerPt = rowCount * 2f;
        }

        for (var i = 0; i < SoldierCount; i++)
        {
            CreateCannon(i);
        }

    }
    public override void Fire()
    {
        UpdateState(BattleEnumManager.ActionEnum.Attack);
    }

    private void CreateCannon(int index)
    {
        var r = index % rowCount;
        var cannonScript = Core.SingletonBehaviour<BattlePrefabPoolManager>.Instance.GetInstanceByKey<BattleCannonScript>(displayData.PrefabKey);
        var go = cannonScript.gameObject;
        cannonScript.Camp = Camp;

        go.transform.parent = this.transform;
        cannonScript.SetLocation(r, 0);
        // 行位置计算(叉开的位置)
        var indexOff = Mathf.FloorToInt((r + 1) / 2);
        var posx = r % 2 > 0 ? centerPt - indexOff * gap : centerPt + indexOff * gap;
        if (Camp == BattleEnumManager.CampEnum.Attacker)
        {
            go.transform.localPosition = new Vector3(posx, 0.1f, 0);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            go.transform.localPosition = new Vector3(posx, 0.1f, 0);
            // Defenders take the same position as attackers but are turned 180 degrees about y, so
            // the two camps face opposite ways.
            go.transform.localEulerAngles = new Vector3(0, 180f, 0);
        }
        gameObjectList.Add(cannonScript);
    }

    private void UpdateState(BattleEnumManager.ActionEnum state)
    {
        var maxCount = gameObjectList.Count;
        for (var i = 0; i < maxCount; i++)
        {
            // The pooled list holds the scripts added in CreateCannon, so each entry resolves back
            // to a BattleCannonScript.
            var script = gameObjectList[i].GetComponent<BattleCannonScript>();
            script.ActionState = state;
        }
    }

}
