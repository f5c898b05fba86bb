/*
 * A singleton, created on first access, that starts battle scenes from server battle data.
 * EnterBattle keeps a copy of the raw bytes so that Replay can parse them again. Play parses the
 * data into a BattleDataScene and builds a display entry for each camp and troop type with a
 * scaled soldier count. It then asks the loader to open the battle scene with every troop prefab
 * preloaded. The scene afterwards reads the display entries, army names, heroes and battle type
 * through the getters.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class BattleManager
{
    public enum BattleType
    {
        /// <summary>
        /// 从主城进入战斗
        /// </summary>
        Default,
        /// <summary>
        /// 征服之路
        /// </summary>
        ChapterBattle,
    }

    private static BattleManager sInstance = null;
    public static BattleManager Instance {
        get {
            if(sInstance==null) sInstance =new BattleManager();
            return sInstance;
        }
    }

    /// <summary>
    /// Null until the first Play; Replay relies on this to do nothing before a battle has been
    /// entered.
    /// </summary>
    private BattleDataScene dataScene;
    /// <summary>
    /// Indexed by camp, then by troop type, and rebuilt on every Play.
    /// </summary>
    private Dictionary<BattleEnumManager.CampEnum, Dictionary<BattleEnumManager.TroopEnum, BattleDisplaySoldier>> displayDy;
    private ByteArray byteData;
    private BattleType battleType;

    public const string Explode = "Explosion";
    public const string Shell = "Shell";

    /// <summary>
    /// These caps limit how many models each troop type shows, whatever the real troop size.
    /// </summary>
    public const byte CavalryMaxCount = 26;
    public const byte FireLockMaxCount = 52;
    public const byte CannonMaxCount = 4;

    public BattleManager()
    {
        displayDy = new Dictionary<BattleEnumManager.CampEnum, Dictionary<BattleEnumManager.TroopEnum, BattleDisplaySoldier>>();
    }

    public void EnterBattle(ByteArray data,BattleType battleType= BattleType.Default)
    {
        // A copy is stored before Play reads data, and Replay clones that copy again, so the
        // stored bytes are never the ones being read.
        this.byteData = data.Clone();
        this.battleType = battleType;
        Play(data);
    }

    public void Replay()
    {
        if (dataScene!=null)
        {
            ByteArray data = byteData.Clone();
            Play(data);
        }
    }

    private void Play(ByteArray data)
    {
        // ReadByte must run first so that displayDy holds this battle's entries before prefab URLs
        // are gathered. Entries that share a prefab add the same URL twice.
        ReadByte(data);

        List<LoadUrlModel> urls = new List<LoadUrlModel>();
        foreach (var troops in displayDy.Values)
        {
            foreach (var troop in troops.Values)
            {
                urls.Add(new LoadUrlModel(troop.Prefab, true, false));
            }
        }
        CloudLoadResourcesManager.Instance.GotoAndLoadScene(SCENE_DEF.BattleScene, 0,urls);
    }

    private void ReadByte(ByteArray data)
    {
        dataScene = new BattleDataScene(data);
        // Cleared before re-adding because Add throws on a key left from an earlier battle.
        displayDy.Clear();
        foreach (var camp in System.Enum.GetValues(typeof(BattleEnumManager.CampEnum)))
        {
            displayDy.Add((BattleEnumManager.CampEnum)camp, new Dictionary<BattleEnumManager.TroopEnum, BattleDisplaySoldier>());
            foreach (var troopEnum in System.Enum.GetValues(typeof(BattleEnumManager.TroopEnum)))
            {
                int sid = dataScene.GetTroopSid((BattleEnumManager.CampEnum)camp, (BattleEnumManager.TroopEnum)troopEnum);

                BattleDisplaySoldier vo = BaseConfig<BattleDisplaySoldier, BattleDisplaySoldierFactory>.CreateEntity((ushort)sid);

                int soldier = dataScene.GetTroopCount((BattleEnumManager.CampEnum)camp, (BattleEnumManager.TroopEnum)troopEnum);
                switch ((BattleEnumManager.TroopEnum)troopEnum)
                {
                    case BattleEnumManager.TroopEnum.Cavalry:
                        // One cavalry model per 12 soldiers, rounded up and capped. For example,
                        // 100 soldiers give 9 models and 400 soldiers give 34, capped to 26.
                        // Fire-lock uses 6 per model with a cap of 52, and cannon uses 60 per
                        // model with a cap of 4, so 130 cannons give 3. Other troop types keep the
                        // raw count.
                        soldier = Mathf.CeilToInt(soldier * 1f / 12);
                        soldier = soldier > CavalryMaxCount ? CavalryMaxCount : soldier;
                        break;
                    case BattleEnumManager.TroopEnum.FireLock:
                        soldier = Mathf.CeilToInt(soldier * 1f / 6);
                        soldier = soldier > FireLockMaxCount ? FireLockMaxCount : soldier;
                        break;
                    case BattleEnumManager.TroopEnum.Cannon:
                        soldier = Mathf.CeilToInt(soldier * 1f / 60);
                        soldier = soldier > CannonMaxCount ? CannonMaxCount : soldier;
                        break;
                    default:
                        break;
                }
                vo.Count = soldier;
                displayDy[(BattleEnumManager.CampEnum)camp].Add((BattleEnumManager.TroopEnum)troopEnum, vo);
            }
        }
    }

    public BattleDisplaySoldier GetDisplaySoldier(BattleEnumManager.CampEnum camp, BattleEnumManager.TroopEnum troopEnum)
    {
        // Throws KeyNotFoundException if no battle has been read yet.
        return displayDy[camp][troopEnum];
    }

    public string GetArmyName(BattleEnumManager.CampEnum camp)
    {
        // Needs a battle to have been read first, because dataScene is null until then.
        return dataScene.GetArmyName(camp);
    }

    public Hero GetArmyHero(BattleEnumManager.CampEnum camp)
    {
        return dataScene.GetArmyHero(camp);
    }

    public BattleDataScene DataScene
    {
        get { return dataScene; }
    }

    public BattleType Type
    {
        get {
            return this.battleType;
        }
    }
}
