/*
 * Preloads and hands out pooled battle prefabs, with one BattlePrefabPool per resource key.
 * InitLoadPrefab registers target counts for explosions, shells and each camp's troop prefabs,
 * then starts loading. Update runs LoadUpdate, which instantiates a limited number of objects per
 * frame until every pool reaches its count, then reports completion to BattleWorldScene.
 * GetInstanceByKey reuses an idle instance or creates a new one, then restarts and activates it.
 * The pool dictionary is created in Start, so these calls need Start to have run.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

/// <summary>
/// 加载数据.
/// </summary>
public class LoadData {

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadData"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="count">数量.</param>
    public LoadData(string name, int count) {
        loadCount = count;
        loadName = name;
    }

    /// <summary>
    /// 加载数量.
    /// </summary>
    int loadCount;

    /// <summary>
    /// 名称.
    /// </summary>
    string loadName;
}

/// <summary>
/// 战斗用的Prefab缓冲池.
/// </summary>
public class BattlePrefabPoolManager : Core.SingletonBehaviour<BattlePrefabPoolManager> {

    /// <summary>
    /// The frame execute count.
    /// </summary>
    const int frame_execute_count = 10;

    /// <summary>
    /// 池化Key.
    /// </summary>
    Dictionary<string, BattlePrefabPool> prefaPoolDy;

    /// <summary>
    /// 是否处于启动加载状态.
    /// </summary>
    bool isStartLoad;

    /// <summary>
    /// 是否已加载.
    /// </summary>
    bool isLoadOver;

    /// <summary>
    /// 加载缓存列表.
    /// </summary>
    Dictionary<string, GameObject> cacheGameObject;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        sInstance = this;
        cacheGameObject = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        prefaPoolDy = new Dictionary<string, BattlePrefabPool>();

        // Turns clean_delay from seconds into frames for CleanUpdate's counter: a targetFrameRate
        // of -1 is treated as 60, so 5 becomes 300, and at 30 it becomes 150.
        clean_delay *= Application.targetFrameRate == -1 ? 60 : Application.targetFrameRate;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update() {
        if (isStartLoad)
            LoadUpdate();
    }

    /// <summary>
    /// 初始化加载Prefab.
    /// </summary>
    public void InitLoadPrefab() {
        //爆炸.
        prefaPoolDy.Add("Explosion", new BattlePrefabPool(6));

        //炮弹.
        prefaPoolDy.Add("Shell", new BattlePrefabPool(4));

        //求双方兵种.
        foreach (BattleEnumManager.CampEnum camp in Enum.GetValues(typeof(BattleEnumManager.CampEnum))) {
            foreach (BattleEnumManager.TroopEnum temp in Enum.GetValues(typeof(BattleEnumManager.TroopEnum))) {

                BattleDisplaySoldier displaySoldier = BattleManager.Instance.GetDisplaySoldier(camp, temp);

                // Pools are keyed by prefab key, so camp and troop combinations that share a key
                // add their counts into one pool.
                if (prefaPoolDy.ContainsKey(displaySoldier.PrefabKey)) {
                    prefaPoolDy[displaySoldier.PrefabKey].AddPrefabCount(displaySoldier.Count);
                }
                else {
                    prefaPoolDy.Add(displaySoldier.PrefabKey, new BattlePrefabPool(displaySoldier.Count));
                }
            }
        }

        isStartLoad = true;
    }

    /// <summary>
    /// 外部获取.
    /// </summary>
    /// <returns>The instance by key.</returns>
    /// <param name="key">Key.</param>
    public T GetInstanceByKey<T>(string key) where T : IBattleObject {
        try {
            // The indexer throws for a key that InitLoadPrefab never registered, and the catch
            // logs the key and rethrows.
            BattlePrefabPool pool = prefaPoolDy[key];
            // Takes the oldest idle instance; when none is idle, a new one goes straight to the
            // spawned list, so the pool can grow past its preload count.
            BattlePrefabPoolSpawn instance = pool.GetInstanceInfo() as BattlePrefabPoolSpawn;

            if (instance == null) {
                instance = LoadPrefab(key);
                pool.AddInstance(instance, false);
            }

            T t = instance.gameObject.GetComponent<T>();
            t.Restart();
            // Activates the object, which has no parent whether it came from the idle list or from
            // LoadPrefab.
            instance.IsEnable = true;
            return t;
        }
        catch (Exception ex) {
            Debug.Log(string.Format("GetInstanceByKey key is {0},{1}", key, ex.Message));
            throw;
        }


    }

    /// <summary>
    /// Loads update.
    /// </summary>
    void LoadUpdate() {

        //资源已加载完毕.
        if (isLoadOver) {

            isStartLoad = false;

            BattleWorldScene.Instance.ResourcesLoadOver();
        }
        else {
            // A budget of ten instantiations per frame is shared by all pools below target, and
            // each pool takes the smaller of its shortfall and the budget left.
            int count = frame_execute_count;

            foreach (string key in prefaPoolDy.Keys) {
                BattlePrefabPool pool = prefaPoolDy[key];

                int l_count = 0;

                if (pool.TotalCount < pool.PrefabCount) {

                    l_count = pool.PrefabCount - pool.TotalCount;

                    if (l_count > count)
                        l_count = count;

                    for (int i = 0; i < l_count; i++) {
                        pool.AddInstance(LoadPrefab(key));
                    }

                    count -= l_count;

                    if (count <= 0) {
                        break;
                    }
                }
            }

            //全部加载完毕了.
            if (count == frame_execute_count) {
                // A frame that loaded nothing means every pool is full, and completion is reported
                // on the next frame. For example, one pool needing 25 loads 10, 10 and 5, sets
                // this flag on the fourth frame and reports on the fifth.
                isLoadOver = true;
            }
        }
    }

    /// <summary>
    /// The clean delay.
    /// </summary>
    int clean_delay = 5;

    /// <summary>
    /// The clean time.
    /// </summary>
    int clean_time = 0;

    /// <summary>
    /// Cleans update.
    /// </summary>
    void CleanUpdate() {
        clean_time++;

        if (clean_time < clean_delay)
            return;

        clean_time = 0;

        int count = frame_execute_count;

        foreach (BattlePrefabPool pool in prefaPoolDy.Values) {
            if (pool.IsAutoDestroy && pool.TotalCount > pool.MaxCount) {
                // For example, a total of 15 against a MaxCount of 8 removes up to 7 and leaves 3
                // of the budget for later pools.
                int l_count = pool.TotalCount - pool.MaxCount;

                if (l_count > count)
                    l_count = count;

                for (int i = 0; i < l_count; i++) {
                    // Only idle instances are removed; once none are left this returns null, but
                    // the budget is still spent.
                    BattlePrefabPoolSpawn prefab = pool.DeleteInstance() as BattlePrefabPoolSpawn;
                    if (prefab != null)
                        UnityEngine.Object.Destroy(prefab.gameObject);
                }

                count -= l_count;

                if (count == 0) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Loads the prefab.
    /// </summary>
    BattlePrefabPoolSpawn LoadPrefab(string resourceName) {
		if (!cacheGameObject.ContainsKey (resourceName)) {
			GameObject source = ResourceManager.Instance.GetAsset<GameObject> (resourceName);
			cacheGameObject.Add (resourceName, source);
		}

		// The source asset is cached per name, and the prefab root must carry a
		// BattlePrefabPoolSpawn.
		GameObject instanceObj = GameObject.Instantiate<GameObject>(cacheGameObject[resourceName], transform, false);
        BattlePrefabPoolSpawn spawn = instanceObj.GetComponent<BattlePrefabPoolSpawn>();
        // Disabling deactivates the object and clears its parent, so freshly loaded instances sit
        // idle at the scene root.
        spawn.IsEnable = false;
        return spawn;
    }
}
