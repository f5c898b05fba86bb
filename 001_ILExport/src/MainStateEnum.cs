/// <summary>
/// Integer keys for main player state values, looked up through Player.Instance.MainState.GetState
/// as VIPWindow does for SIGN_CON_COUNT; the ids are sparse and not in numeric order.
/// </summary>
public class MainStateEnum
{
    public const int ACTION_POINTS_RECOVER = 104;
    public const int GAME_SETTING_MARK = 110; //游戏设置标记
    public const int FRIST_RECHARGE_AWARD = 127;
    public const int SIGN_CON_COUNT = 114;//连续签到
    public const int CITY_AWARD = 121;  //城市基地奖励

    public const int DEFENCE_VALUE_TIME = 132; //城市被攻打后的免疫时间

    public const int NEWGUIDE_FORCE = 140; //是否强制
    public const int NEWGUIDE_FREE = 141; // 引导完毕
    public const int SIGN_COUNT = 142;    // 累计签到
    public const int FRIST_RECHARGE = 144; //首充
    public const int ONLINE_TIME = 145; //在线时间

    public const int WORLDBOSS_COOLTIME = 147; //世界BOSS
 
}
