/*
 * A hero mission whose t_subData chooses the mode. Above 100 it is a hero sid, and progress is 1
 * when that hero exists with quality at least t_subData2. Otherwise it is a rating, and matching
 * heroes are counted.
 */
using System.Collections.Generic;

public class HeroQualityMission : Mission
{
    /// <summary>
    /// 需要的英雄品阶，默认为0
    /// </summary>
    private readonly int t_subData2 = 0;

    private readonly static string[] Cmds = new string[]
    {
        // 英雄批量更新
        "Hero_BatchUpdate",
        // 英雄基础属性更新
        "Hero_InfoUpdate"
    };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        if (t_subData > 100)//检测指定英雄品质
        {
            Hero targetHero = Player.Instance.HeroMgr.GetHero((ushort)t_subData);

            value = targetHero == null || targetHero.Quality < t_subData2 ? 0 : 1;
        }
        else
        {
            List<Hero> heroList = Player.Instance.HeroMgr.GetHeroList();
            value = 0;
            foreach (Hero hero in heroList)
            {
                // Example: with t_subData 3 and t_subData2 2, it counts heroes rated 3 whose
                // quality is 2 or more.
                if (hero.t_Rating == t_subData && hero.Quality >= t_subData2)
                {
                    value += 1;
                }
            }
        }
	}
}
