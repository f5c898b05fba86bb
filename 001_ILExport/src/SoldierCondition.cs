/*
 * Extends the inherited condition with an optional unit requirement t_soldier (0 means none),
 * applied both in ParseCondition and in IsOpen.
 */
using System.Collections.Generic;
//部队解锁条件
public class SoldierCondition : TechnologyCondition
{
    protected readonly ushort t_soldier = 0;

    /// <summary>
    /// 获取当前资源可以造多少兵
    /// </summary>
    public int GetMaxCount()
    {
        //找到短板资源的数量
        int count = -1;
        Player p = Player.Instance;
        // Over the four indexed slots with a positive requirement, keeps the smallest integer
        // quotient of player amount divided by requirement. For example, amounts 100 and 50
        // against needs 10 and 20 give 10 and 2, so the result is 2. When no slot has a positive
        // requirement, the result stays -1.
        for (int i = 0; i < 4; i++)
        {
            if (this[i] <= 0)
                continue;
            int c = p[i] / this[i];
            if (count == -1 || c < count)
            {
                count = c;
            }
        }
        return count;
    }

    public override List<ConditionCell> ParseCondition()
    {
        List<ConditionCell> list = base.ParseCondition();
        if (t_soldier != 0)
        {
            list.Add(new ConditionCell(ConditionType.Soldier, 0, t_soldier));
        }
        return list;
    }

    public override bool IsOpen()
    {
        if (base.IsOpen())
        {
            if (t_soldier != 0)
            {
                return Player.Instance.BattalionMgr.IsUnlock(t_soldier);
            }
            return true;
        }
        return false;
    }
}
