using UnityEngine;

/***
 * Date - 2020/12/24
 * Desc - 战斗弹药
 * ***/
public class BattleAmmo : MonoBehaviour, IBattleObject
{
    /// <summary>
    /// Every ammo object gets a pool component, and one is added if the prefab lacks it, so
    /// subclasses can always call RemoveObject.
    /// </summary>
    protected BattlePrefabPoolSpawn poolSpawn;

    /// <summary>
    /// 复活游戏对象
    /// </summary>
    public virtual void Restart()
    {

    }

    void Awake()
    {
        poolSpawn = GetComponent<BattlePrefabPoolSpawn>();
        if (poolSpawn == null)
        {
            poolSpawn = gameObject.AddComponent<BattlePrefabPoolSpawn>();
        }
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
