/*
 * Drives the visual side of a battle whose outcome comes from BattleDataScene. Init loads config,
 * creates one empty entry per CampEnum value in the formation and shell-counter dictionaries, and
 * starts prefab loading. ResourcesLoadOver then builds the configured formations, pushes the first
 * simulated round and starts the fight five seconds later. After that, progress arrives through
 * OnEvent: shells shot and exploded, soldiers looking for targets, and soldiers being hit. Once
 * every formation reports its round finished, the next round is pulled from the data scene and the
 * HP bars refresh. The result is shown when a soldier finds no target and the data scene says the
 * battle is over.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public class BattleWorldScene : TimerComponent
{
    /// <summary>
    /// 阵营编队字典
    /// </summary>
    private Dictionary<BattleEnumManager.CampEnum, Dictionary<BattleEnumManager.TroopEnum, BattleBaseFormation>> formationDy;

    /// <summary>
    /// 计数器阵营射击字典
    /// </summary>
    private Dictionary<BattleEnumManager.CampEnum, int> c_ShootDy;
    /// <summary>
    /// Shells shot and blasts seen per camp in the current volley; both drop back to 0 when the
    /// counts meet in Exploded.
    /// </summary>
    private Dictionary<BattleEnumManager.CampEnum, int> c_ExplodedDy;

    /// <summary>
    /// 对象池管理器
    /// </summary>
    private BattlePrefabPoolManager poolManager;

    /// <summary>
    /// UI对象
    /// </summary>
    [SerializeField]
    private BattleUI uiScript = null;

    /// <summary>
    /// 数据层Scene
    /// </summary>
    private BattleDataScene dataScene;

    /// <summary>
    /// Set by ShowResult so FindTarget stops handing out targets once the result is on its way.
    /// </summary>
    private bool isGameOver = false;

    /// <summary>
    /// 实例
    /// </summary>
    private static BattleWorldScene sInstance;
    public static BattleWorldScene Instance
    {
        get
        {
            return sInstance;
        }
    }

    /// <summary>
    /// Only true after Init, so OnDestroy releases resources only for a scene that started loading
    /// them.
    /// </summary>
    private bool isAwake = false;
    private void Awake()
    {
        sInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Init()
    {
        isAwake = true;

        // 加载配置文件
        BattleConfig.Instance.LoadConfig();
        dataScene = BattleManager.Instance.DataScene;
        // 池管理器
        poolManager = this.GetComponent<BattlePrefabPoolManager>();

        // 设置目标帧率为30帧
        Application.targetFrameRate = 30;
        // Both counters and the formation map get an entry for every camp, so later indexing by
        // camp cannot miss.
        c_ShootDy = new Dictionary<BattleEnumManager.CampEnum, int>();
        c_ExplodedDy = new Dictionary<BattleEnumManager.CampEnum, int>();
        formationDy = new Dictionary<BattleEnumManager.CampEnum, Dictionary<BattleEnumManager.TroopEnum, BattleBaseFormation>>();
        // 初始化字典数据
        foreach (BattleEnumManager.CampEnum value in System.Enum.GetValues(typeof(BattleEnumManager.CampEnum)))
        {
            // dy data
            c_ShootDy.Add(value, 0);
            c_ExplodedDy.Add(value, 0);
            formationDy.Add(value, new Dictionary<BattleEnumManager.TroopEnum, BattleBaseFormation>());
        }

        // 开始加载需要的资源
        LoadStart();
    }

    private void LoadStart()
    {
        poolManager.InitLoadPrefab();
    }

    /// <summary>
    /// resources加载完成
    /// </summary>
    public void ResourcesLoadOver()
    {
        BattleTroopPosition[] positions = BattleConfig.Instance.GetPositionConfig();
        BattleTroopPosition value;
        for (var i = 0; i < positions.Length; i++)
        {
            value = positions[i];
            // Dictionary.Add in CreateFormation throws on a repeat key, so the config may hold at
            // most one entry per camp and troop type.
            CreateFormation(value.Name, value.Position, value.Angles, value.Camp, value.TypeValue);
        }

        // UI
        uiScript.UIAction();

        // run
        RoundRun();

        // 5秒后开启战斗
        DelayTime(5f,t=> {
            GameStart();
        },true);
    }

    /// <summary>
    /// 战斗开始
    /// </summary>
    public void GameStart()
    {
        // 军队开始战斗
        foreach(var d in formationDy.Values)
        {
            foreach(var e in d.Keys)
            {
                // Every formation of every camp starts at once.
                d[e].Fire();
            }
        }

        Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayHorseRoarSound();
    }

    /// <summary>
    /// 战斗停止
    /// </summary>
    public void GameOver()
    {
        // 军队停止战斗
        foreach (var d in formationDy.Values)
        {
            foreach (var e in d.Keys)
            {
                d[e].Stop();
            }
        }

        // Stopping by hand shows the result immediately, with no two-second delay.
        ShowResult(false);
    }

    #region 战斗逻辑
    private void RoundRun()
    {
        // Once the simulation reports the battle over, no further round events are pushed.
        if (dataScene.IsOver) return;

        // 进行战斗模拟
        var armyEvents = dataScene.FightRun();

        // 推送军队指令
        foreach (var camp in formationDy.Keys)
        {
            var armyEvent = armyEvents[camp];
            var formations = formationDy[camp];
            foreach (var troop in formations.Keys)
            {
                var formatioin = formations[troop];
                // Formations no longer alive are skipped and get no event for this round.
                if (formatioin.IsAlive())
                {
                    var roundEvent = armyEvent.GetTroopEvent(troop);
                    formatioin.SetRoundEvent(roundEvent);
                }
            }
        }

    }

    private void CheckRoundOver()
    {
        var noroundOver = false;
        foreach (var t in formationDy.Values)
        {
            foreach (BattleBaseFormation f in t.Values)
            {
                // A single unfinished formation keeps the whole battle waiting; the flag breaks
                // both loops.
                if (!f.IsRoundOver())
                {
                    noroundOver = true;
                    break;
                }
            }
            if (noroundOver)
            {
                break;
            }
        }

        if (!noroundOver)
        {
            // Runs only when all formations are done. The next round is pushed before the HP bars
            // are refreshed.
            RoundRun();
            CheckHp();
        }
    }
    #endregion

    /// <summary>
    /// 检查血量
    /// </summary>
    void CheckHp()
    {
        foreach (var camp in formationDy.Keys)
        {
            var formatiions = formationDy[camp];
            var soldierCount = 0;
            var current = 0;
            foreach (BattleBaseFormation formation in formatiions.Values)
            {
                soldierCount += formation.SoldierCount;
                current += formation.Count;
            }
            // Survivors across all of the camp's formations as a rounded-up percentage, e.g. 37 of
            // 120 gives 30.83, shown as 31.
            var percent = (float)current / (float)soldierCount * 100f;
            var hp = Mathf.CeilToInt(percent);
            uiScript.SetHp(camp, hp);
        }
    }

    /// <summary>
    /// 生成部队
    /// </summary>
    /// <param name="name">name</param>
    /// <param name="position">位置</param>
    /// <param name="camp">阵营</param>
    /// <param name="typeValue">类型</param>
    private void CreateFormation(string name, Vector3 position, Vector3 angles, BattleEnumManager.CampEnum camp, BattleEnumManager.TroopEnum typeValue)
    {
        var go = new GameObject(name);
        go.transform.localPosition = position;
        // With worldPositionStays false, the position and angles set before parenting become
        // offsets from this scene object.
        go.transform.eulerAngles = angles;
        go.transform.SetParent(this.transform, false);
        // New GameObjects start on layer 0, so this puts each formation object on layer 10.
        go.layer = 10;
        BattleBaseFormation baseFormation = null;
        switch (typeValue)
        {
            case BattleEnumManager.TroopEnum.FireLock:     // 枪兵
                baseFormation = go.AddComponent<BattleFireLockFormation>();
                break;
            case BattleEnumManager.TroopEnum.Cavalry:  // 骑兵
                baseFormation = go.AddComponent<BattleCavalryFormation>();
                break;
            case BattleEnumManager.TroopEnum.Cannon:     // 加农炮
                baseFormation = go.AddComponent<BattleCannonFormation>();
                break;
        }
        var disPlaySoldier = BattleManager.Instance.GetDisplaySoldier(camp, typeValue);
        baseFormation.Init(camp, typeValue, disPlaySoldier);
        // The key is read back from the formation after Init rather than from the arguments.
        formationDy[baseFormation.Camp].Add(baseFormation.FightType, baseFormation);
    }

    /// <summary>
    /// 士兵寻找目标
    /// </summary>
    /// <param name="value"></param>
    private void FindTarget(BattleScript value)
    {
        // 游戏结束不再创建
        if (isGameOver) return;

        BattleBaseFormation targetFormation = null;
        var enemyCamp = BattleEnumManager.getEnemyCamp(value.Camp);
        switch (value.FightType)
        {
            case BattleEnumManager.TroopEnum.FireLock:      // 枪兵
                // Musketeers and cavalry share the same priority: enemy cavalry first, then
                // musketeers, then cannon.
                var f_values = new BattleEnumManager.TroopEnum[] {
                    BattleEnumManager.TroopEnum.Cavalry,
                    BattleEnumManager.TroopEnum.FireLock,
                    BattleEnumManager.TroopEnum.Cannon,
                };
                targetFormation = FindTargetFormation(f_values, enemyCamp);
                break;
            case BattleEnumManager.TroopEnum.Cavalry:   // 骑兵
                var c_values = new BattleEnumManager.TroopEnum[] {
                    BattleEnumManager.TroopEnum.Cavalry,
                    BattleEnumManager.TroopEnum.FireLock,
                    BattleEnumManager.TroopEnum.Cannon,
                };
                targetFormation = FindTargetFormation(c_values, enemyCamp);
                break;
            case BattleEnumManager.TroopEnum.Cannon:      // 炮兵
                var a_values = new BattleEnumManager.TroopEnum[] {
                    BattleEnumManager.TroopEnum.Cavalry,
                    BattleEnumManager.TroopEnum.FireLock,
                    BattleEnumManager.TroopEnum.Cannon,
                };
                // Cannon passes its own camp; the enemy camp is worked out inside
                // FindCannonTargetFormation.
                targetFormation = FindCannonTargetFormation(a_values, value.Camp);
                break;
        }

        if (targetFormation != null)
        {
            var t = targetFormation.FindTarget(value.transform.position);
            value.SetTarget(t);
        }
        else
        {
            // No live enemy formation was found. If the simulation has also ended, the result is
            // shown once, after a delay.
            if (!isGameOver && dataScene.IsOver)
            {
                ShowResult();
            }
        }
    }

    /// <summary>
    /// 找到目标编队
    /// </summary>
    /// <returns></returns>
    private BattleBaseFormation FindCannonTargetFormation(BattleEnumManager.TroopEnum[] values, BattleEnumManager.CampEnum camp)
    {
        BattleBaseFormation value = GetFormation(camp, BattleEnumManager.TroopEnum.Cannon);
        BattleBaseFormation targetFormation = null;
        BattleEnumManager.CampEnum enemyCamp = BattleEnumManager.getEnemyCamp(camp);
        var len = values.Length;

        // 优先搜索有射击目标数量的兵种
        for (var i = 0; i < len; i++)
        {
            // A troop type that one of our cannons already has a fighter on is skipped, spreading
            // fire across types before falling back.
            if (value.GetFighterByTarget(values[i]) != null)
            {
                continue;
            }
            var formation = GetFormation(enemyCamp, values[i]);
            if (formation.Count > 0)
            {
                targetFormation = formation;
                break;
            }
        }

        // Every type was either already covered or wiped out, so a random surviving enemy
        // formation is chosen; Random.Range excludes its int upper bound.
        if (targetFormation == null)
        {
            var formations = GetFormaionsByCamp(enemyCamp);
            if (formations.Count > 0)
            {
                int radomInt = UnityEngine.Random.Range(0, formations.Count);
                targetFormation = formations[radomInt];
            }
        }
        return targetFormation;
    }

    private BattleBaseFormation FindTargetFormation(BattleEnumManager.TroopEnum[] values, BattleEnumManager.CampEnum camp)
    {
        BattleBaseFormation targetFormation = null;
        var len = values.Length;
        for (var i = 0; i < len; i++)
        {
            var formation = GetFormation(camp, values[i]);
            // Takes the first type in array order that still has soldiers, or returns null if none
            // do.
            if (formation.Count > 0)
            {
                targetFormation = formation;
                break;
            }
        }
        return targetFormation;
    }

    /// <summary>
    /// 获取编队
    /// </summary>
    /// <param name="camp"></param>
    /// <param name="typeValue"></param>
    /// <returns></returns>
    private BattleBaseFormation GetFormation(BattleEnumManager.CampEnum camp, BattleEnumManager.TroopEnum typeValue)
    {
        // Throws KeyNotFoundException if no formation of that type was created for the camp.
        return formationDy[camp][typeValue];
    }

    /// <summary>
    /// 获取阵营下作战中的所有编队
    /// </summary>
    /// <param name="camp"></param>
    /// <returns></returns>
    private List<BattleBaseFormation> GetFormaionsByCamp(BattleEnumManager.CampEnum camp)
    {
        List<BattleBaseFormation> formations = new List<BattleBaseFormation>();
        foreach (BattleBaseFormation formation in formationDy[camp].Values)
        {
            // Only formations with soldiers left are listed, in dictionary order.
            if (formation.Count > 0)
                formations.Add(formation);
        }
        return formations;
    }

    /// <summary>
    /// 获得指定范围
    /// </summary>
    /// <param name="camp"></param>
    /// <param name="postion"></param>
    /// <returns></returns>
    private List<BattleScript> GetRangeTargets(BattleEnumManager.CampEnum camp, Vector3 postion)
    {
        List<BattleScript> targetList = new List<BattleScript>();
        List<BattleBaseFormation> formations = GetFormaionsByCamp(camp);
        for (var i = 0; i < formations.Count; i++)
            targetList.AddRange(formations[i].GetSoldiers());
        return targetList;
    }

    /// <summary>
    /// 火炮唯一出事件处理入口
    /// </summary>
    /// <param name="position"></param>
    /// <param name="camp"></param>
    private void Exploded(Vector3 position, BattleEnumManager.CampEnum camp)
    {

        // 开炮
        Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayExplodedSound();

        // The pooled explosion is parented first and then given a world position, so the parent
        // does not offset it.
        var effect = poolManager.GetInstanceByKey<BattleExplodedScript>("Explosion");
        effect.transform.SetParent(this.transform, false);
        var go = effect.gameObject;
        go.transform.position = position;

        // 爆炸场数量强制同步
        c_ExplodedDy[camp]++;

        var n = c_ExplodedDy[camp];
        var m = c_ShootDy[camp];


        var formations = GetFormaionsByCamp(camp);
        for (var i = 0; i < formations.Count; i++)
        {
            var formation = formations[i];
            // 第一次爆炸时同步射击数
            if (c_ExplodedDy[camp] == 1)
                formation.SetExplodedCount(m);

            // Only the blast that brings blasts up to shots ends the volley. With 3 shots, blasts
            // 1 and 2 call FighterExplodedDeath and blast 3 clears the round events.
            if (n == m)
            {
                formation.CleanRoundEvent();
            }
            else
            {
                formation.FighterExplodedDeath();
            }
        }

        if (n == m)
        {
            // Both counters reset before CheckRoundOver so the next volley starts from zero.
            c_ExplodedDy[camp] = 0;
            c_ShootDy[camp] = 0;
            CheckRoundOver();
        }
    }

    /// <summary>
    /// 士兵被击打
    /// </summary>
    /// <param name="attackerTroop">攻击方兵种</param>
    /// <param name="casualtyer">阵亡方战兵</param>
    private void UnderAttack(BattleEnumManager.TroopEnum attackerTroop, BattleScript casualtyer)
    {
        // A hit on a soldier that is already dead is ignored, so it cannot be counted twice.
        if (casualtyer == null || casualtyer.ActionState == BattleEnumManager.ActionEnum.Die)
            return;
        var isAllCatch = GetFormation(casualtyer.Camp, casualtyer.FightType).FighterDeath(casualtyer, attackerTroop);
        // The round check runs only when FighterDeath reports true.
        if (isAllCatch)
            CheckRoundOver();
    }

    private void ShowMorale(FightMoraleModel moraleModel)
    {
        var fighter = GetFormation(moraleModel.Camp, moraleModel.Troop).GetSoldier();
        // A formation with no soldier to point at shows no morale popup.
        if (fighter == null)
            return;
        uiScript.ShowMorale(moraleModel, fighter.transform.position);
    }

    private void ShowResult(bool isDelay = true)
    {
        // Set before the delay so no targets are handed out while the result is pending.
        isGameOver = true;
        if (isDelay)
        {
            DelayTime(2f, delay =>
            {
                uiScript.ShowResult(dataScene.IsVictory);
            }, true);
        }
        else
        {
            uiScript.ShowResult(dataScene.IsVictory);
        }
    }

    public void OnEvent(BattleEnumManager.BattleEventEnum type, object data = null, object dataO = null)
    {
        // Each event type expects its own payload. A blast passes a Vector3 and the camp, a target
        // search passes the soldier, a hit passes the attacker and the casualty, and a shot passes
        // the camp. A wrong type makes the cast throw, and unlisted types are ignored.
        if (type == BattleEnumManager.BattleEventEnum.FIGHT_SHELL_BLAST)
            Exploded((Vector3)data, (BattleEnumManager.CampEnum)dataO);
        else if (type == BattleEnumManager.BattleEventEnum.FIGHT_FIND_TARGET)
            FindTarget(data as BattleScript);
        else if (type == BattleEnumManager.BattleEventEnum.FIGHT_UNDER_ATTACK)
            UnderAttack((data as BattleScript).FightType, dataO as BattleScript);
        else if (type == BattleEnumManager.BattleEventEnum.FIGHT_SHELL_SHOOT)
            c_ShootDy[(BattleEnumManager.CampEnum)data]++;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Clears the static reference so Instance returns null after this scene is gone.
        sInstance = null;
        // 每一秒60帧
        Application.targetFrameRate = 60;

        if (isAwake)
        { // 释放资源
            CloudLoadResourcesManager.Instance.ReleaseResources();
        }
    }
}
