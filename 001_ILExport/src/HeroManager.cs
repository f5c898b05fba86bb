/*
 * Keeps the player's heroes keyed by sid and fills them from ByteArray messages: BytesRead loads
 * the full list, AddHeroBytesRead adds one hero and UpdateHeroExpBytesRead updates exp. AddHero
 * adds a hero straight from config. Queries sum prosperity and halo properties, build sorted
 * lists, and compare the owned set with the hero configs from BaseConfig to find locked
 * player-type heroes. Each added hero triggers an "Add_Hero" dispatch with its sid and entity, and
 * TestRedPoint combines the rise and unlock checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LitJson;

using Core;

// 英雄工厂
public class HeroFactory : ConfigFactory<HeroFactory> {
}

// 英雄管理者
public class HeroManager {
    /// <summary>
    /// Keyed by hero sid; both adding paths use Dictionary.Add, which throws ArgumentException if
    /// the sid is already owned.
    /// </summary>
    private Dictionary<ushort, Hero> m_heros = new Dictionary<ushort, Hero>(); // 英雄列表

    /// <summary>
    ///  获取英雄
    /// </summary>
    public Hero GetHero(ushort sid) {
        // TryGetValue leaves hero null for an unowned sid; GetUnlockHeros and EnableUnlockHero
        // rely on that null to mean "not owned".
        Hero hero;
        m_heros.TryGetValue(sid, out hero);
        return hero;
    }

    /// <summary>
    ///  获取所有英雄属性值
    /// </summary>
    public int GetAllProsperity() {
        // With no heroes the sum stays 0.
        int prosperity = 0;
        foreach (var kv in m_heros) {
            prosperity += kv.Value.GetProsperity();
        }
        return prosperity;
    }

    /// <summary>
    ///  获取所有英雄光环属性
    /// </summary>
    public StatusPropertyCollect GetAllHaloStatusProperty() {
        // Accumulates with StatusPropertyCollect's + operator; with no heroes the fresh collect is
        // returned as is.
        StatusPropertyCollect spc = new StatusPropertyCollect();
        foreach (var kv in m_heros) {
            spc += kv.Value.GetHaloTalentSkillProperty();
        }
        return (spc);
    }

    /// <summary>
    ///  获取玩家英雄列表，按从大到小排序
    /// </summary>
    public List<Hero> GetHeroList() {
        List<Hero> list = m_heros.Values.ToList();
        // The comparer returns hero2.Sid - hero1.Sid, so the order is descending: sids 3 and 7
        // come out as 7, 3.
        list.Sort((hero1, hero2) => { return hero2.Sid - hero1.Sid; });
        return list;
    }

    /// <summary>
    ///  获取未解锁的英雄
    /// </summary>
    public List<Hero> GetUnlockHeros() {
        // Only configs of player-type heroes the player does not own are considered; each one gets
        // a new entity from CreateEntity.
        Dictionary<ushort, Hero> dict = BaseConfig<Hero, HeroFactory>.GetConfigs();
        List<Pair<int, Hero>> license = new List<Pair<int, Hero>>();
        List<Hero> others = new List<Hero>();
        Hero hero = null;
        foreach (var kv in dict) {
            if (GetHero(kv.Key) == null && kv.Value.t_type == Hero.TYPE_PLAYER_HERO) {
                hero = BaseConfig<Hero, HeroFactory>.CreateEntity(kv.Key);
                // The first parsed entry of the unlock condition names a prop, and how many of it
                // the player holds decides which group the hero goes in.
                int count = Player.Instance.PropMgr.GetPropCount(BaseConfig<Condition, ConditionFactory>.GetConfig(hero.t_unlockCondition).ParseCondition()[0].Sid);
                if (count > 0) {
                    license.Add(new Pair<int, Hero>(count, hero));
                } else {
                    others.Add(hero);
                }
            }
        }
        // Heroes with held props come first, ordered by held count descending (counts 5 and 2 give
        // 5 first); the rest follow by sid descending.
        license.Sort((kv1, kv2) => { return kv2.Key - kv1.Key; });
        others.Sort((hero1, hero2) => { return hero2.Sid - hero1.Sid; });

        List<Hero> heros = new List<Hero>();
        for (int i = 0; i < license.Count; i++) {
            heros.Add(license[i].Value);
        }
        heros.AddRange(others);
        return heros;
    }

    /// <summary>
    /// The hero is inserted before the event is dispatched, so listeners can already find it
    /// through GetHero.
    /// </summary>
    public void AddHero(ushort sid) {
        Hero hero = BaseConfig<Hero, HeroFactory>.CreateEntity(sid);
        m_heros.Add(sid, hero);
        CMDCenter.DispatchCmd("Add_Hero", sid, hero);
    }

    /// <summary>
    /// 获取空闲英雄列表
    /// </summary>
    public List<Hero> GetFreeHeros() {
        List<Hero> heros = new List<Hero>();
        foreach (var item in m_heros) {
            if (item.Value.IsFree()) {
                heros.Add(item.Value);
            }
        }

        //按从大到小排序       
        if (heros.Count > 0) {
            // Sorted by prosperity descending, using the same subtraction comparer pattern as
            // GetHeroList.
            heros.Sort((hero1, hero2) => { return hero2.GetProsperity() - hero1.GetProsperity(); });
        }
        return heros;
    }

    /// <summary>
    /// 是否红点
    /// </summary>
    public bool TestRedPoint() {
        // EnableUnlockHero is evaluated only when no hero can rise.
        if (HadRiseHero()) {
            return true;
        } else if (EnableUnlockHero()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否有英雄可以升级
    /// </summary>
    public bool HadRiseHero() {
        foreach (var item in m_heros) {
            if (item.Value.EnableRise()) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否有可以解锁的英雄
    /// </summary>
    public bool EnableUnlockHero() {
        // Uses the same owned and player-type filter as GetUnlockHeros, but tests IsSatisfy on the
        // unlock condition and stops at the first match.
        Dictionary<ushort, Hero> dict = BaseConfig<Hero, HeroFactory>.GetConfigs();
        Hero hero = null;
        foreach (var kv in dict) {
            hero = kv.Value;
            if (GetHero(hero.Sid) == null && hero.t_type == Hero.TYPE_PLAYER_HERO
                && BaseConfig<Condition, ConditionFactory>.GetConfig(hero.t_unlockCondition).IsSatisfy()) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Format: one byte count, then for each hero a ushort sid followed by that hero's own exp
    /// data; the indexer throws KeyNotFoundException for an unowned sid.
    /// </summary>
    public void UpdateHeroExpBytesRead(ByteArray data) {
        byte heroCount = data.ReadUInt8();
        for (int i = 0; i < heroCount; i++) {
            // Each hero's UpdateExpBytesRead has to consume exactly its own bytes so the next sid
            // is read at the right position.
            m_heros[data.ReadUInt16()].UpdateExpBytesRead(data);
        }
    }

    /// <summary>
    /// Reads a ushort sid followed by the hero body, which the created entity's BytesRead consumes.
    /// </summary>
    public void AddHeroBytesRead(ByteArray data) {
        ushort sid = data.ReadUInt16();
        Hero hero = BaseConfig<Hero, HeroFactory>.CreateEntity(sid);
        m_heros.Add(sid, hero.BytesRead(data));
        /// 派发英雄添加事件
        CMDCenter.DispatchCmd("Add_Hero", sid, hero);
    }

    /// <summary>
    /// Clearing first makes this message replace the whole list; the one-byte count limits it to
    /// 255 heroes.
    /// </summary>
    public void BytesRead(ByteArray data) {
        m_heros.Clear();
        byte heroCount = data.ReadUInt8();
        ushort heroSid = 0;
        for (int i = 0; i < heroCount; i++) {
            heroSid = data.ReadUInt16();
            Hero hero = BaseConfig<Hero, HeroFactory>.CreateEntity(heroSid);
            // A sid with no config has its body read and dropped (level, exp and quality are 6 bytes,
            // each skill its sid and level 3 bytes, each equip as HeroEquip reads it), so the next sid
            // is read where it starts.
            if (hero == null) {
                data.Position += 6;
                int skillNum = data.ReadUInt8();
                data.Position += skillNum * 3;
                for (int j = data.ReadUInt8(); j > 0; j--) {
                    BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(data.ReadUInt16()).BytesRead(data);
                }
                continue;
            }
            // The value returned by BytesRead is what gets stored under the sid.
            m_heros.Add(heroSid, hero.BytesRead(data));
        }
    }
}
