/*
 * Preview window for a single hero. SetInitParams accepts either a hero sid, for which
 * Hero.CreateMaxHero builds a hero, or an existing Hero instance. Assigning Hero fills in the
 * portrait, name and level, strength, attack, defense, army cap and star count. Skill rows are
 * then spawned into one container: regular skills are appended in order, and talent skills are
 * moved to the fixed-skill title's position. Each of the two groups alternates its row background,
 * starting with the background shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;


public class HeroPreviewWindow : UIWindow
{

    [Header("英雄头像")]
    [SerializeField]
    UIImage m_head = null;

    [Header("英雄名字和等级")]
    [SerializeField]
    UIText m_name = null;

    [Header("英雄实力")]
    [SerializeField]
    BMPFont_S m_strength = null;

    [Header("英雄攻击力")]
    [SerializeField]
    UIText m_attack = null;

    [Header("英雄防御力")]
    [SerializeField]
    UIText m_defense = null;

    [Header("英雄带兵量")]
    [SerializeField]
    UIText m_soldier = null;

    [Header("固定技能标题")]
    [SerializeField]
    Transform m_fixedSkillContent = null;

    [Header("技能容器")]
    [SerializeField]
    Transform m_content = null;

    [Header("星级")]
    [SerializeField]
    StarLevelComponent m_starLevel = null;

    Hero hero = null;
    public Hero Hero
    {
        get
        {
            return hero;
        }
        protected set
        {
            hero = value;
            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        m_head.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_headIcon);

        m_name.text = Language.Trans("{arg0}Lv.{arg1}", hero.Name, hero.Level);
        m_strength.Text = Number2StringUtils.NumberFormatByChar(hero.GetProsperity(), ',');

        // Attack and Defense are cast to int before formatting, so any fractional part is dropped.
        m_attack.text = Language.Trans("攻击力 {arg0}", Number2StringUtils.NumberFormatByChar((int)hero.Attack, ','));

        m_defense.text = Language.Trans("防御力 {arg0}", Number2StringUtils.NumberFormatByChar((int)hero.Defense, ','));

        m_soldier.text = Language.Trans("带兵量 {arg0}", Number2StringUtils.NumberFormatByChar(hero.ArmyCap, ','));


        m_starLevel.Count = hero.t_Rating;

        // bgStat flips after each row to stripe the backgrounds: the first row is shown, the
        // second hidden, the third shown, and so on.
        bool bgStat = true;

        List<HeroSkill> skills = hero.GetSkills();
        foreach (var item in skills)
        {
            SkillShowItem.Create(m_content, item, bgStat);
            bgStat = !bgStat;
        }

        // Talent rows restart the stripe, so their first row has its background shown.
        bgStat = true;
        List<TalentSkill> talentSkills = hero.GetTalentSkills();
        foreach (var item in talentSkills)
        {
            Transform getT = SkillShowItem.Create(m_content, item, bgStat).transform;
            // The title's current index is read on every pass. Each talent row takes that position
            // and pushes the title one place down, so successive talent rows keep their creation
            // order just ahead of the title.
            getT.SetSiblingIndex(m_fixedSkillContent.GetSiblingIndex());
            bgStat = !bgStat;
        }

    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        // With no arguments the error is logged and Hero stays unset, so nothing is drawn.
        if (args.Length < 1)
        {
            Debug.LogErrorFormat("窗口：{0}，错误参数，需要一个ushort的英雄sid值或者一个英雄的实例！", this.GetType());
            return;
        }
        // The sid must arrive as a boxed ushort. An int value matches neither branch and ends in
        // the error log.
        if (args[0] is ushort)
        {
            Hero = Hero.CreateMaxHero((ushort)args[0]);
        }
        else if (args[0] is Hero)
        {
            Hero = args[0] as Hero;
        }
        else
        {
            Debug.LogErrorFormat("窗口：{0}，错误参数，需要一个ushort的英雄sid值或者一个英雄的实例！", this.GetType());
        }
    }
}
