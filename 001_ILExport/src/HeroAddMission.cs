/*
 * Sets progress from the player's hero list in three modes keyed on t_subData. A value of 0 counts
 * all heroes. A nonzero value below 100 counts heroes whose t_Rating equals it. A value of 100 or
 * more gives 1 if a hero with that sid is owned and 0 if not.
 */
using System.Collections.Generic;
using Core;

 public class HeroAddMission : Mission
 {
    static string[] Cmds = new string[] { "Add_Hero"};
    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        List<Hero> heroList = Player.Instance.HeroMgr.GetHeroList();
        if (this.t_subData < 100)
        {
            this.value = 0;
            if (this.t_subData != 0)
            {
                foreach (Hero hero in heroList)
                {
                    if (hero.t_Rating == this.t_subData)
                    {
                        this.value++;
                    }
                }
            }
            else
            {
                this.value = heroList.Count;
            }
        }
        else
        {
            // The loop returns at the first match, so this mode gives 1, not a count.
            foreach (Hero hero2 in heroList)
            {
                if (hero2.Sid == this.t_subData)
                {
                    this.value = 1;
                    return;
                }
            }
            this.value = 0;
        }
    }
    # region 构造/析构
    public HeroAddMission()
 		{
 		}
    # endregion
}
