/*
 * Holds a rank, a name and a star count, fixed at construction because every setter is private.
 */
using UnityEngine;

public class ChapterBattleRank
{
    public ChapterBattleRank(int rank, string name, int star)
    {
        Rank = rank;
        Name = name;
        Star = star;
    }

    public int Rank
    {
        get;
        private set;
    }

    public string Name
    {
        get;
        private set;
    }

    public int Star
    {
        get;
        private set;
    }
}
