/*
 * Config factory for ChapterBattleData that exposes how many entries it holds.
 */
using Core;

public class ChapterBattleDataFactory : ConfigFactory<ChapterBattleDataFactory>
{
    public ChapterBattleDataFactory() { }
    public int Count
    {
        get { return datas.Count; }
    }
}
