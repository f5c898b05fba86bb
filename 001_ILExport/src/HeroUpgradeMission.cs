/*
 * Tracks the highest hero level as progress, across all heroes when HeroSid is 0 and for the hero
 * with that sid otherwise. InitMission sets value from the hero list, giving 0 for a missing hero.
 * UpdateEvent then raises value on Hero_LevelUp and returns true only when it changed.
 */
using System.Collections.Generic;
using Core;

 public class HeroUpgradeMission : Mission
 {
    static string[] Cmds = new string[] { "Hero_LevelUp"};
    public ushort HeroSid
    {
        get
        {
            return (ushort)this.t_subData;
        }
    }

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override bool UpdateEvent(string cmd, params object[] args)
    {
        if (cmd == "Hero_LevelUp")
        {
            // args[0] is cast to the hero sid and args[1] to the Hero. A level-up for another hero
            // is ignored unless HeroSid is 0.
            if ((this.HeroSid == 0) || (this.HeroSid == ((ushort)args[0])))
            {
                Hero hero = args[1] as Hero;
                // Value only rises: with value 12, a hero reaching 10 leaves 12 and returns false.
                if (hero.Level > this.value)
                {
                    this.value = hero.Level;
                    return true;
                }
            }
        }
        return false;
    }

     public override void InitMission()
     {
         this.value = 0;
         if (this.HeroSid == 0)
         {
             List<Hero> heroList = Player.Instance.HeroMgr.GetHeroList();
             foreach (Hero hero in heroList)
             {
                 if (hero.Level >= this.value)
                 {
                     this.value = hero.Level;
                 }
             }
         }
         else
         {
             Hero hero2 = Player.Instance.HeroMgr.GetHero((ushort)this.t_subData);
             this.value = (hero2 != null) ? hero2.Level : 0;
         }
     }

    # region 构造/析构
    public HeroUpgradeMission()
 		{
 		}
    # endregion
}
