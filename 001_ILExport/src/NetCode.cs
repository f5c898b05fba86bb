/*
 * Names the numeric result codes a server reply can carry and turns any code into a localized
 * error tip. The constants are bytes compared against a request's reply code, where 0 means
 * success. ShowErrorTip takes an int, so it also accepts codes that have no constant here. It
 * looks up a "##NetErr-" language entry for whatever code it gets.
 */
using System.Runtime.CompilerServices;
using Core;

/// <summary>
/// Groups the reply codes as byte constants, so each fits the single-byte range 0 to 255.
/// </summary>
public class NetCode
{
    /// <summary>
    /// This is the value the requesters test with _code == 0 before touching local state.
    /// </summary>
    public const byte SUCC = 0;
    public const byte FAIL = 1;                             //失败
    public const byte TOWN_NOT_EXIST = 2;                   //玩家城镇不存在
    public const byte TOWN_NOT_THE_SAME = 3;                //玩家入住城镇和服务端保存的不一样
    public const byte INVALID_NAME = 4;                     //非法昵称
    public const byte EXIST_NAME = 5;                       //此昵称已存在
    public const byte FORBIDDEN_CHAT = 6;                   //被禁言
    public const byte BEYOND_DEMINANCE = 7;                 //超出统率力上限
    public const byte NOT_ENOUGH_FORCE = 8;                 //兵力不足 （兵力：TroopHelper.Instance.quantity）
    public const byte EMPTY_FORCE = 9;                      //兵力为0
    public const byte PLAYER_SKILL_LEVEL_ERROR = 10;        //玩家技能等级错 大于技能上限
    public const byte NOT_ENOUGH_CURRENCY = 11;             //货币不足（玉玺）
    public const byte NOT_ENOUGH_GOLD = 12;                 //元宝不足
    public const byte NOT_ENOUGH_RESOURCE = 13;             //资源不足
    public const byte NOT_ENOUGH_PROP = 14;                 //道具不足
    public const byte COORDINATE_ERROR = 15;                //坐标错误
    public const byte COORDINATE_ALREADY_TAKEN = 16;        //坐标已被其他玩家占领点
    public const byte BUILDING_MAX_ERROR = 17;              //不能再造此建筑
    public const byte BUILDING_LOCATION_ERROR = 18;         //建筑地点错误
    public const byte BUILDING_UNLOCK_ERROR = 19;           //未解锁的建筑
    public const byte QUEUE_NOT_EXIST = 20;                 //队列不存在
    public const byte SAMPLE_NOT_EXIST = 21;                //样表不存在
    public const byte LEVEL_LIMIT_ERROR = 22;               //表示等级达到上限
    public const byte MSG_NULL = 23;                        //消息为空
    public const byte ALLIANCE_NULL = 24;                   //联盟不存在
    public const byte ALLIANCE_MEM_FULL = 25;               //联盟人数已满
    public const byte ALLIANCE_PERMISSION_ERROR = 26;       //权限不足
    public const byte ALLIANCE_APPLICANT_NULL = 27;         //申请人不存在
    public const byte CHAT_TOO_FAST = 28;                   //发言过快
    public const byte PLAYER_NOT_ONLINE = 29;               //玩家不在线
    public const byte ACTION_POINTS_ERROR = 30;             //玩家行动力不足
    public const byte DONATE_NUM_FULL = 31;                 //捐献数量已达上限
    public const byte PVE_POINT_BUY_COUNT_MAX = 32;         //PVE 打点次数达到购买上限
    public const byte QUEUE_FULL = 33;                      //队列已满
    public const byte TASK_NULL = 34;                       //任务不存在
    public const byte TASK_NOT_FINISH = 35;                 //任务未完成
    public const byte TIME_NOT_ARRIVED = 36;                //时间未到
    public const byte ACTIVE_NOT_OPEN = 37;                 //活动未开启
    public const byte SAFE_CITY = 38;                       //安居新手保护
    public const byte ALLIANCE_EXIT_TOO_FAST = 39;          //联盟退出太快 冷却时间未完成
    public const byte ALREADY_HAVE_ALLIANCE = 40;           //已经有联盟
    public const byte ALLIANCE_VC_FULL = 41;                //联盟间投票已满 最多五个投票
    public const byte ALLIANCE_MAIL_COUNT_FULL = 42;        //联盟邮件发送已达上限
    public const byte PLAYER_NOT_EXIST = 43;                //玩家不存在
    public const byte INVALID_USERNAME = 44;                //昵称包含敏感词
    public const byte INVALID_PWD = 45;                     //非法密码
    public const byte MODULE_NOT_EXIST = 46;                //模块数据不存在
    public const byte ARENA_RANK_ERROR = 47;                //挑战目标和自己排名差距过大
    public const byte NOT_JOIN_ARENA = 48;                  //未加入竞技场
    public const byte ALREADY_USE_EX_CODE = 49;             //已经使用过此系统礼包
    public const byte EX_CODE_ERROR = 50;                   //非法激活码
    public const byte EX_CODE_USED = 51;                    //激活码已经有人使用
    public const byte NOT_ALLIANCE_MEMBER = 52;             //不是联盟成员
    public const byte USERCENTER_ERROR = 53;                //usercenter返回没记录
    public const byte HONOR_IN_STATISTICS = 54;             //正在统计战功，禁止重置
    public const byte ALI_KEY_WAITTIME_LIMIT = 55;          //阿里充值密钥需求时间未到
    public const byte NPC_RECOVER = 56;                     //NPC据点恢复中
    public const byte ALLIANCE_NAME_EXSIT = 57;             //联盟名已存在
    public const byte ALLIANCE_NIKENAME_EXSIT = 58;         //联盟简称已存在
    public const byte ALLIANCE_APPLY_BEYONE = 59;           //申请联盟个数到达上限
    public const byte ALLIANCE_APPLYED = 60;                //已经申请此联盟
    public const byte SCOUT_INTERFERE = 61;                 //侦查被干扰
    public const byte CANNOT_REPEATEDLY_SIGN = 62;          //未到补签天或者已补签
    /// <summary>
    /// The numbering has gaps: 63 to 67, 70 to 74 and 77 to 99 have no constant here, yet
    /// ShowErrorTip still builds a key for them.
    /// </summary>
    public const byte PLATFORM_HAV_BIND = 68;               //平台已被他人绑定
    public const byte PLATFORM_VERIFICATION_FAIL = 69;      //平台验证返回失败
    public const byte GET_AWARD_FAIL = 75;                  //领取奖励错误
    public const byte TIME_HELP_FAIL = 76;                  //时限操作执行失败
    public const byte REGISTER_FAIL = 100;                  //注册失败
    public const byte WTF = 255;

    /// <summary>
    /// Builds the translation key from the code, for example 12 gives "##NetErr-12". It translates
    /// that key and shows the text as a tip, passing 24 through unchanged.
    /// </summary>
    public static void ShowErrorTip(int code)
    {
        TipsCoontrol.Show(Language.Trans("##NetErr-" + code), 24);
    }
}
