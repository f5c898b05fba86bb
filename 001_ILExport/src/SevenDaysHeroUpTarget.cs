/*
 * Seven-day target tracking the highest level of any hero; the value resets to 0, then rises per
 * hero, and refreshes on hero level-up commands.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenDaysHeroUpTarget : SevenDaysTarget
{
    private static string[] Cmds = new string[] { "Hero_BatchUpdate", "Hero_LevelUp" };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitTarget()
    {
        List<Hero> heros = Player.Instance.HeroMgr.GetHeroList();
        value = 0;
        foreach(Hero hero in heros)
        {
            if (hero.Level > value)
                value = hero.Level;
        }

        base.InitTarget();
    }
}
