/// <summary>
/// Integer keys for per-day counters: attack counts against three city types, map searches, dates,
/// legion transports, and today's legion honor and donation counts.
/// </summary>
public class DailyStateEnum
{
    public const int WEREWOLF_NUM = 6;//今日狼人城破简易已攻打次数
    public const int VAMPIRE_NUM = 7;//今日吸血鬼城破简易已攻打次数
    public const int WITCH_NUM = 8;//今日女巫城破简易已攻打次数
    public const int MAPSEARCH_NUM = 9;//今日地图搜索次数
    public const int LADY_DATE_NUM = 10;//女王约会次数
    public const int lEGION_TRANSPORT_NUM = 11;//军团运输次数

    public const int LEGION_HONOR_OF_TODAY = 101;//今天已经获得的军团荣耀
    public const int LEGION_DONATION_GOLD_COUNT_OF_TODAY = 102;//今天煅练资金的次数
}
