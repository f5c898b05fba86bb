/*
 * Rank award config row. rank holds the first rank and an optional last rank, reward is an award
 * id turned into AwardData on each read, and Name uses desc when it is set, or else a single-rank
 * or rank-range label.
 */
using Core;

public class RankAward : BaseConfig<RankAward, RankAwardFactory>
{
    public virtual string Name
    {
        get
        {
            if (!string.IsNullOrEmpty(desc))
            {
                return Language.Trans("##" + desc);
            }
            if (End > First)
            {
                return Language.Trans("##8508", First, End);
            }
            else
            {
                return Language.Trans("##8507", First);
            }
        }
    }

    public AwardData Award
    {
        get
        {
            return BaseConfig<AwardData, AwardFactory>.CreateEntity(reward);
        }
    }

    public int First
    {
        get
        {
            return rank.Length > 0 ? rank[0] : 0;
        }
    }

    public int End
    {
        get
        {
            // With rank {4} or {4, 4}, End equals First and Name uses the single-rank text; {4,
            // 10} gives the range text.
            return rank.Length > 1 ? rank[1] : First;
        }
    }

    protected readonly int[] rank = null;
    protected readonly string desc = string.Empty;
    protected readonly ushort reward = 0;
}
