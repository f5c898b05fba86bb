using System;

public enum ActivityItemState : byte
{
    /// <summary>
    /// Values are stored as a byte and compared by number, so the order here must stay in step with
    /// the server's state codes rather than the display order.
    /// </summary>
    Unlock = 0, //解锁
    NoRecived = 1, //不可领取
    CanRecived = 2, //可领取
    Recived = 3, //已领取
    CanDo = 4, //前往
    CompletedNoRecived = 5, //完成未领取
}

/// <summary>
/// 绑定账号类型(三方平台)
/// </summary>
public enum BindPlatForm : ushort
{
    /// <summary>
    /// Zero means no third-party account is bound. FaceBook and GooglePlay take the implicit values
    /// 1 and 2, so inserting a member above them would renumber both.
    /// </summary>
    Empty = 0,   // 未绑定
    FaceBook,    // Facebook绑定
    GooglePlay,  // GooglePlay绑定
}

/// <summary>
/// 建筑类型，分建造建筑（具体建筑）和操作类建筑（对操作功能的分类）<br/>
/// 在StaticBuilding.xls中配置的建筑类型，a<1000的数字是开放的，0作为不用的优先字段。
/// </summary>
[Serializable]
public enum BuildingType : int
{
	///<summary>市政府</summary>
    ShiZhengTing = 1,
	///<summary>医院</summary>
    YiYuan = 2,
	///<summary>步兵营</summary>
    BuBingYing = 3,
	///<summary>骑兵营</summary>
    QiBingYing = 4,
	///<summary>炮兵营</summary>
    PaoBingYing = 5,
	///<summary>兵工厂</summary>
    BingGongChang = 6,
	///<summary>瞭望塔</summary>
    LiaoWangTa = 7,
	///<summary>战争雕像</summary>
    ZhanZhengDiaoXiang = 8,
	///<summary>参谋部</summary>
    CanMouBu = 9,
	///<summary>仓库</summary>
    CangKu = 10,
	///<summary>都尉府</summary>
    DuChang = 11,
	///<summary>军营(酒馆)</summary>
    JunYing = 12,
	///<summary>市场</summary>
    ShangDian = 13,
	///<summary>伐木场</summary>
    FaMuChang = 14,
	///<summary> 铁矿厂 </summary>
    TieKuangChang = 15,
	///<summary>铸币厂</summary>
    ZhuBiChang = 16,
    ///<summary>角斗院</summary>
    GeJuYuan = 17,
	///<summary>代币商城</summary>
	DaiBiShangCheng = 18,
    ///<summary>跑马场</summary>
    PaoMaChang = 19,
    ///<summary>船</summary>
    Chuan = 200,
    ///<summary>排行榜</summary> 
    PaiHangBang = 201,
    ///<summary>礼包中心</summary> 
    LiBaoZhongXin = 202,
    ///<summary>游侠</summary> 
    YouTong = 203,
    ///<summary> 福利中心</summary> 
    FuLiZhongXin = 204,
}

public enum ChatMessageType : byte
{
    /// <summary>
    /// Normal, System, BattleReport and Leaderboard are numbered 0 to 3 implicitly.
    /// LegionChat_Share is pinned to 4, so a new member added after it would become 5.
    /// </summary>
    Normal, System, BattleReport, Leaderboard, LegionChat_Share = 4
}

/// <summary>
/// 参考数值配置表CommonCfg.xls
/// 改类型和配置表字段对应
/// 2010505 配置规则
/// 一个区间配置一类数值  =》 将数值类型定义为短整形类型， name 和 desc 为相同类别的不同数值
/// </summary>
public enum CommonCfgType : ushort
{
    //1-30 道具对应的显示
    PROP_WOOD_PRESET = 1,
    /// <summary>
    /// Each member's value is the row key in CommonCfg.xls. Renumbering one points the client at a
    /// different configuration row.
    /// </summary>
    PROP_IRON_PRESET = 2,
    PROP_SILVER_PRESET = 3,
    PROP_TIME_NORMAL = 4,

    //VIP 相关，勿用作配置其他数值
    VIP_PRESET = 5,
    /// <summary>
    /// This range from 5 to 10 is kept for VIP values. Value 8 is left free, so do not reuse it for
    /// an unrelated setting.
    /// </summary>
    VIP_UPGRADEPOINT = 6,
    VIP_DAILYPOINT = 7,
    PROP_VIPTIME_PRESET = 9,
    PROP_VIPPOINT_PRESET = 10,

    PROP_MARCH_SPEED = 11,
    PROP_ACTION_POINT = 13,
    PROP_HERO_EXP = 14,
    HERO_PROPERITY_MAX = 15, //英雄5大属性每个属性需要大于0点
    VIP_PROPERTY_ICON = 16,
    PROP_TIME_BUILDING = 17,
    PROP_TIME_TEC = 18,
    PROP_TIME_RECRUIT = 19,
    PROP_TIME_CURE = 20,
    PROP_GAMBLINGCION = 21,

    //排行房间可领取玫瑰上限值
    PROP_ROSE_PRESET = 22,

    //账号用户名相关配置
    PLAYER_NAME_MAX_CHAR_COUNT = 100,
    /// <summary>
    /// The 100 range holds account and player-name limits. A name is valid only when its length
    /// lies between the minimum at 101 and the maximum at 100.
    /// </summary>
    PLAYER_NAME_MIN_CHAR_COUNT = 101,
    SOURCE_BUILDING_COLLECT_INTERVAL = 102,
    CHAT_MESSAGE_MAX_CHAR_COUNT = 103,
    MODIFY_NAME_PROP_SID = 104, //改名卡道具id

    //军团配置
    /// <summary>
    /// 政治团对于各类资源建筑的建造数量限制系数
    /// </summary>
    SOURCE_BUILDING_MAX_COUNT_PER_TYPE = 106,
    /// <summary>
    /// Minimum and maximum lengths are paired keys. A legion name must satisfy both the 201 and 200
    /// rows, and a short name both the 203 and 202 rows.
    /// </summary>
    LEGION_NAME_MAX_LENGTH = 200,               //军团名称最长
    LEGION_NAME_MIN_LENGTH = 201,               //军团名称最短
    LEGION_SHORT_NAME_MAX_LENGTH = 202,         //军团简称最长
    LEGION_SHORT_NAME_MIN_LENGTH = 203,         //军团简称最短
    LEGION_GOLD_COST_FOR_CREATE = 204,          //创建军团消耗金币数
    LEGION_INTRODUCTION_MAX_CHAR_COUNT = 205,   //军团介绍最长
    LEGION_MAIL_MAX_CHAR_COUNT = 206,           //军邮内容不得超过此字数
    LEGION_DONATION_PROP_SID = 207,             //捐献时消耗的道具
    LEGION_GOLD_DONATION_COST = 208,            //捐献时金币消耗
    LEGION_TECH_TREE_POSITION_ROOT_SID = 209,   //军团科技树根节点
    LEGION_DONATION_PROP_MAX_COUNT = 210,       //军团贡献道具上限（每人每天）
    /// <summary>
    /// This key still exists even though its row is marked as no longer used. Keeping it stops 211
    /// from being handed to a new setting by mistake.
    /// </summary>
    LEGION_TECH_REPLAY_ONE_POINT_INTERVAL = 211, //（已经无效）军团科技重洗中重洗出一个点所需的时间
    /// <summary>
    /// The three wage ratio caps sit at 222 to 224. The keys from 212 to 221 are not defined here.
    /// </summary>
    LEGION_WAGES_MARSHAL_MAX_RATIO = 222,       //领袖工资最大比例
    LEGION_WAGES_POSTED_MAX_RATIO = 223,        //政治团成员工资最大比例
    LEGION_WAGES_MEMBER_MAX_RATIO = 224,        //普通成员工资最大比例
    LEGION_HONOR_PER_DAY_GETED_LIMIT = 225,     //军团每天可获得的最大荣誉值
    MAX_ACTION_POINTS = 226,                    //行动点上限
    CITY_PROPERTY = 227,                        //安全区属性提供

    LEGION_CHANGE_FLAG = 228,    //军团改旗所需道具SID
    //军团迭代 临时分配id
    STAFF_BOX = 300,            //军用箱子
    STAFF_BOX_VALUE = 301,      //百分比下的军用箱子
    LEGION_LEVEL_EXP = 302,     //军团每级升级所需的时间
    STAFF_TRANSPORT_LINE = 303, //军团运输达到的量
    STAFF_TODAY_AID_LINE = 304, //军团今日援助达到的量
    LEGION_LEVEL_FREE = 305,    //军团等级所提供的配额
    LEGION_PAY_LINE = 306,      //军团维护费射线
    LEGION_RADIUS = 307,        //军团辐射的半径
    SLIVER_PROPORTION = 308,    //白银的占比
    LEGION_FIRET_REWARD = 315,  //军团优秀杰出奖励
    STAFF_BOX_RES = 317,        //军用箱子资源
    CRAZE_BUFF_LIMIT_PROP = 318,// 狂暴BUFF的最高增加时间

    //随机任务
    MARCH_UNLOCK = 400,             //米字部队解锁的玩家等级
    /// <summary>
    /// The 400 range is for random and limited-time tasks. Keys 404 and 406 to 409 are unused,
    /// which leaves room to add related settings.
    /// </summary>
    TASK_REFRESH = 401,             //接任务需要消耗币数量
    TIME_MISSION_VIP_LEVEL = 402,   //限时任务vip充值等级
    TIME_MISSION_QUALITY_COLOR = 403,   //限时任务品质颜色
    HERO_DETAIL = 405,              //将领的人物事件

    TRANSPORT_ROUTE = 410,  //对于的玩家等级开启军需运输线路
    TRANSPORT_COUNT = 411,  //对于的玩家等级开启军需运输线路

    SCOUT_ROUTE = 420,      //哪些等级的玩家可以打侦查路线

    //奇迹之战常量
    MAP_MIRACLEBUF = 501,        //占领奇迹获得buf
    /// <summary>
    /// Both MAP_DEBUF (502) and MAP_DEBUFF (602) exist and differ by only one letter. Check the
    /// value, not the spelling, before using either.
    /// </summary>
    MAP_DEBUF = 502,             //占领资源获得debuf
    MAP_SMIRACLEBUF = 503,       //占领圣殿获得buf


    MAP_MIRACLEINTEGRAL = 601,   //占领奇迹buf积分
    MAP_DEBUFF = 602,            //对队方buff更新加成真实士兵

    BLACK_MARKET_COST = 701,     //黑市商店刷新消耗的资源

    //801开始 闯关
    CHAPTER_ACTION_CFG = 801,   //关卡挑战
    /// <summary>
    /// The 801 range is for chapter and stage challenge settings. MISSION_START_SIDS at 851 sits in
    /// the same hundred but is a separate group.
    /// </summary>
    CHAPTER_ORDINARY_MAX_TIMES = 802,   //普通挑战关卡扫荡及次数
    CHAPTER_ACTION_PROP = 803,  //精英关卡挑战消耗道具

    MISSION_START_SIDS = 851,   //主线任务开始任务id

    //特殊类型901-950
    LADY_GAME_START_TALK = 901,   //开场白
    /// <summary>
    /// Keys 901 to 950 are kept for special text-type settings rather than numbers.
    /// </summary>
    LADY_GAME_RIGHT_TALK = 902,   //只灵对话正确后的答复
    LADY_GAME_WRONG_TALK = 903,   //只灵对话错误后的答复
    LADY_BUFF_TALK = 904,         //只灵的悄悄话
}

/// <summary>
/// 条件类型
/// </summary>
public enum ConditionType : int
{
    /// <summary>
    /// The members are numbered implicitly from Coin = 0 to LegionTechPoint = 10. The first four
    /// line up with GoodsType values 0 to 3, so adding a member before Silver would break that
    /// match.
    /// </summary>
    Coin, 
    Wood,
    Iron,
    Silver,
    Building,
    Technology,
    Soldier,
    Prop,
    LegionLevel,
    LegionTech,
    LegionTechPoint
}

/// <summary>
/// 赌场奖励类型
/// </summary>
public enum GamblingPrizeType : byte
{
    /// <summary>
    /// The resource prizes are tied to GoodsType by casting, so a renumbering there flows through
    /// to here. Coin, wood, iron and silver become 0 to 3.
    /// </summary>
    COIN = (byte)GoodsType.COIN,             //币
    WOOD = (byte)GoodsType.WOOD,             //木材
    IRON = (byte)GoodsType.IRON,             //铁矿
    SILVER = (byte)GoodsType.SILVER,         //银

    /// <summary>
    /// SUBGOLD takes GoodsPriceType.SUBGOLD, which is 7. GAMBLINGCION at 8 and PROP at 10 are fixed
    /// numbers placed around it, so 7 must stay unique in this enum.
    /// </summary>
    SUBGOLD = (byte)GoodsPriceType.SUBGOLD,  //代币

    GAMBLINGCION = 8,                  //赌场代币

    /// <summary>
    /// PROP is 10 here, the same as GoodsType.PROP, but this value is written as a fixed number
    /// rather than linked by a cast.
    /// </summary>
    PROP = 10,                         //道具
}

public enum GamblingType : byte
{
    IN_ROULETTE = 0,  //在轮盘赌
    IN_PREVIEW = 1,  //在预览
    IN_LUCKDRAW = 2   //在抽奖
}

/// <summary>
/// 商品价值类型
/// </summary>
public enum GoodsPriceType : byte
{
    /// <summary>
    /// Values 0 to 3 match GoodsType for resources, which lets a resource code be cast between the
    /// two enums. LEGION_HONOR (4) and SUBGOLD (7) exist only as prices.
    /// </summary>
    COIN = 0,       //金币
    WOOD = 1,       //木材
    IRON = 2,       //铁矿
    SILVER = 3,     //银币

    LEGION_HONOR = 4, //军团荣誉
    SUBGOLD = 7,      //代币
}

/// <summary>
/// 商品类型
/// </summary>
public enum GoodsType : byte
{
    /// <summary>
    /// The resource values 0 to 3 are shared with GoodsPriceType and GamblingPrizeType. Changing
    /// them changes those enums too.
    /// </summary>
    COIN = 0,
    WOOD = 1,
    IRON = 2,
    SILVER = 3,

    PROP = 10,
}

/// <summary>
/// 引导箭头显示类型
/// </summary>
public enum GuideArrowLevel : byte
{
    DEFAULT = 0,    //无
    /// <summary>
    /// Each comment names where the arrow is placed, such as above or to the right. The enum names
    /// refer to the target's parent or grandparent.
    /// </summary>
    PARENT = 1,    //上面
    GRANDPARENT = 2,    //右边
    CUSTOM = 3,    //PATH执行方向
    HINT = 4,    //手势
}

/// <summary>
/// 引导的分支,对应ID和STEP_ID
/// 定义规则：
///     大的区间为0级引导
///     之后引导在此基础上依次加1，以后扩展区间依次往下迁移
/// </summary>
public enum GuideEnum : ushort
{
	///<summary>创始</summary>
    STEP_LAUNCH = 100,
	///<summary>兴业</summary>
    STEP_BUILD_WOOD = 110,
	///<summary>军需</summary>
    STEP_UNLOCK_C = 120,
	///<summary>米字</summary>
    STEP_RECRUIT_C = 130,
	///<summary>加速制造</summary>
    STEP_ACC_RECRUIT = 140,
	///<summary>领取制造奖励</summary>
    STEP_COMPLET_RECRUIT = 150,
	///<summary>挑战关卡</summary>
    STEP_ENTER_CHAPTER = 160,
	///<summary>配置兵种</summary>
    STEP_TROOPS_SETTING_HERO = 170,
	///<summary>一键满兵</summary>
    STEP_TROOPS_MAX_POWER = 180,
	///<summary>挑战关卡</summary>
    STEP_TROOPS_CHAPTER_BATTLE = 190,
	///<summary>退出战斗</summary>
    STEP_QUIT_BATTLE = 200,
	///<summary>领取战斗奖励</summary>
    STEP_AWARD_BATTLE = 210,
	///<summary>升级主城</summary>
    STEP_LEVELUP_BASE = 220,
	///<summary>神秘女郎</summary>
    STEP_LADY_GAME = 230,
	///<summary>更换衣服</summary>
    STEP_LADY_CLOTHES = 240,
	///<summary>退出女郎系统</summary>
    STEP_QUITE_LADY = 250,
	///<summary>引导主线结尾</summary>
    STEP_TERMINAL = 260,
}

/// <summary>
/// 引导优先级:
/// 0：最高，新手引导
/// 1：角色范围的等级引导，不需了解分支结构，只要参与到引导步骤排序即可
/// 2：功能引导
/// 3：功能开启提示
/// 4：不显示 （分支ID 为0）
/// </summary>
public enum GuidePriority : byte
{
	///<summary>新手引导</summary>
    LEVEL_0 = 0,
	///<summary>角色范围的等级引导</summary>
    LEVEL_1 = 1,
	///<summary>功能引导</summary>
    LEVEL_2 = 2,
	///<summary>功能开启提示</summary>
    LEVEL_3 = 3,
	///<summary>不显示</summary>
    LEVEL_4 = 4,
}

/// <summary>
/// 每条提示使用的起点，改成和PropertyType里面的key对应
/// </summary>
public enum HintConst : ushort
{
	///<summary>侦查重塑中心</summary>
    CENTERBASE_UPGRADE = 3,

	///<summary>侦查步兵营</summary>
    HINT_INFANTRY = 21,
	///<summary>强建步兵</summary>
    RECRUIT_INFANTRY = 22,
	///<summary>工厂步兵</summary>
    INFANTRY_UPGRADE = 23,

    ///<summary>侦查骑兵营</summary>
    HINT_CAVALRY = 31,
	///<summary>强建骑兵</summary>
    RECRUIT_CAVALRY = 32,
	///<summary>工厂骑兵</summary>
    CAVALRY_UPGRADE = 33,

    ///<summary>侦查炮兵营	</summary>
    HINT_ARTILLERY = 41,
	///<summary>强建炮兵</summary>
    RECRUIT_ARTILLERY = 42,
	///<summary>工厂炮兵</summary>
    ARTILLERY_UPGRADE = 43,
	
	///<summary>军需</summary>
    TECHNOLOGY_GROWTH = 52,
    ///<summary>战功</summary>
    TECHNOLOGY_WAR = 53,
    ///<summary>统帅</summary>
    TECHNOLOGY_OFFICER = 54,

    /// <summary>
    /// Only entries from 1001 upward are fixed hint messages. The lower values are described as
    /// starting points matched to PropertyType keys.
    /// </summary>
    TIME_GIFT = 192, //礼包中心

    HINT_BAG = 532, //背包

    /// <summary>
    /// Keys 1001 and above are hint actions. Note that 1009 is skipped.
    /// </summary>
    GO_UPGRADE = 1001,          //前往升级建筑
    OP_UPGRADE = 1002,          //升级
    TO_MAP_NPC = 1003,          //前往世界地图攻打NPC
    TO_MAP_BUILD = 1004,        //前往世界地图查看
    USE_TIME_PROP = 1005,       //使用时间类道具加速当前
    COLLECT_RES = 1006,         //收集资源
    HINT_PORP = 1007,           //意外之财
    HINT_TECHNOLOGY = 1008,     //使用道具加速科技研究
    HINT_MAPSEARCH = 1010,      //侦查远处的建筑
    MAX_BARRACKS = 1011,        //训练部队数量已达上限
    LEGION_SHOP = 1012,         //军团商店的营帐兑换
    CHANGE_NEME = 1013,         //没有.改名卡，无法使用
    CHANGE_HEAD = 1014,         //此功能暂未开启
    HEAD_MORE = 1015,           //更多头像配有VIP等级要求
    HINT_SOURCEFIELD = 1016,    //扩建目前资源采集
    HINT_HEROEQUIP = 1017,      //装备继承已升级的有装备的英雄（继承时不能选择建材）
}

/// <summary>
/// 相应的代理对象提供的类型
/// </summary>
[Serializable]
public enum SourceBuildingType : int
{
    /// <summary>
    /// Empty = 0 marks the absence of a source building.
    /// </summary>
    Empty = 0,

    ///<summary>伐木场</summary>
    FaMuChang = (int)BuildingType.FaMuChang,

    ///<summary>铁矿厂</summary>
    TieKuangChang = (int)BuildingType.TieKuangChang,

    ///<summary>铸币厂</summary>
    ZhuBiChang = (int)BuildingType.ZhuBiChang,
}

/// <summary>
/// Status属性类型
/// </summary>
public enum StatusPropertyType : short
{
    /// <summary>
    /// The values are status keys and several numbers are skipped, for example 15, 18, 30 and 32.
    /// Only the listed numbers are defined.
    /// </summary>
    Unlock = 0,     //0解锁建筑

	///<summary>1=那些建筑可以 采集</summary>
    SourceField = 1,
	///<summary>繁荣度</summary>
    Prosperity = 2,
	///<summary>支援上限</summary>
    Assist = 3,
	///<summary>4住房</summary>
    Bed = 4,
    ///<summary>住房上限增加</summary>
    BedAdd = 5,
    ///<summary>侦查</summary>
    Scout = 6,
    ///<summary>协助上限增加</summary>
    SourceAssist = 7,
    ///<summary>VIP上限增加</summary>
    VipAdd = 8,
    ///<summary>战场出兵上限增加</summary>
    PowerCount = 9,
    ///<summary>背包格子上限</summary>
    EffectDes = 10,
    /// <summary>（被侦查到时出现衣服的可能性）</summary>
    BaseShield = 11,
	///<summary>不被侦查到的几率</summary>
    NotDetected = 12,
	///<summary>科技队列增加上限</summary>
    TechQueueAdd = 13,
	///<summary>建筑队列增加上限</summary>
    BuildQueueAdd = 14,
    /// <summary>
    /// 免费令上限
    /// </summary>
    LegionFreeCount = 16,

	///<summary>出征队伍上限增加</summary>
    TroopsCountAdd = 17,
	///<summary>兵最大上限</summary>
    RecruitAdd = 19,
	///<summary>带兵制造上限</summary>
    M_Recruit = 20,
	///<summary>强兵制造上限</summary>
    C_Recruit = 21,
	///<summary>金兵制造上限</summary>
    A_Recruit = 22,
    ///<summary>带兵携带兵力</summary>
    ArmyAdd = 23,
    ///<summary>强兵携带兵力</summary>
    M_ArmyAdd = 24,
    ///<summary>金兵携带兵力</summary>
    C_ArmyAdd = 25,
    /// <summary>
    /// M, C and A are the three soldier kinds used across this enum. A_ArmyAdd is the third item of
    /// the 24 to 26 carrying-capacity group.
    /// </summary>
    A_ArmyAdd = 26,
    /// <summary>军队携带兵力</summary>
    CityArmyAdd = 27,
	///<summary>侦查攻击力增加比例</summary>
    HeroAttack = 28,
	///<summary>侦查防御力增加比例</summary>
    HeroDefense = 29,
    ///<summary>幸运值</summary>
    Luck = 31,
    ///<summary>带兵兵攻击力</summary>
    M_AttackAdd = 33,
    ///<summary>强兵兵攻击力</summary>
    C_AttackAdd = 34,
    /// <summary>
    /// A_AttackAdd completes the 33 to 35 attack group for the M, C and A soldier kinds.
    /// </summary>
    A_AttackAdd = 35,
    //带兵兵防御力
    M_DefenseAdd = 36,
    //强兵兵防御力
    C_DefenseAdd = 37,
    //金兵兵防御力
    A_DefenseAdd = 38,
    ///<summary>士兵防御力度</summary>
	DefenseAdd = 39,
	///<summary>木材保护值</summary>
    WoodProtected = 40,
	///<summary>木材产量</summary>
    WoodProduct = 41,
	///<summary>木材存量上限</summary>
    WoodProductMax = 42,
	///<summary>铁矿保护值</summary>
    IronProtected = 43,
	///<summary>铁矿产量</summary>
    IronProduct = 44,
	///<summary>铁矿存量上限</summary>
    IronProductMax = 45,
	///<summary>银币保护值</summary>
    SilverProtected = 46,
	///<summary>银币产量</summary>
    SilverProduct = 47,
	///<summary>银币存量上限</summary>
	SilverProductMax = 48,
	///<summary>建造生产每日免费时间上限</summary>
    BuildingFreeTime = 49,
	///<summary>每日任务上限增加</summary>
    DailyMissionAdd = 50,
	///<summary>出征队伍上限增加</summary>
    TroopsAdd = 51,
    /// <summary>
    /// 计算以自己各种数据计算出的有效半径，单位（米）
    /// </summary>
    LegionLocationRange = 52,
    /// <summary>
    /// 计算以自己各种数据计算出的军团有效人数
    /// </summary>
    LegionPlayerAdd = 53,
    /// <summary>
    /// 军团可容纳的人数
    /// </summary>
    LegionCapacity = 54,
    /// <summary>
    /// 创建全部
    /// </summary>
    AssistArmyAdd = 56,
    ///<summary>军团迭代的临时索引</summary>
    LegionMissionAdd = 57,
    /// <summary>
    /// Values 60 to 62 are skipped before 63.
    /// </summary>
    VIPMissionAdd = 58,
    EnergyCapAdd = 59,
    ///<summary>防守时打PVE加成</summary>
    DefensePVEAdd = 63,
    ///<summary>攻击时打PVE加成</summary>
    AttackPVEAdd = 64,
    LegionFreeTimeAdd = 65,
    //秘境的探索上限
    SecretCaveAdd = 66,
    //提升侦查上限
    DefenceValueAdd = 67,
    BlackMarketRefreshTime = 68,

    ChapterLevelActivePointAdd = 69,
    ChapterLevelSoloAdd = 70,
    LadyHardGameMode = 72,
    ///<summary>房间上限增加</summary>
    RoseLimitAdd = 73,
    ///<summary>运输纵队上限</summary>
    YunshuQueueAdd = 74,
    ///<summary>运输征途加成上限%</summary>
    DailyYunshuAdd = 75,
    //狂暴buff持续时间
    CrazeBuffTimeAdd = 77,

    #region 战斗数据
    /// <summary>
    /// The battle-data region begins at 200, which keeps it separate from the base status keys
    /// below 100.
    /// </summary>
    TecSpeedUp = 200, //科研加速
    BuildingSpeedUp = 201, //建造加速
    CureUp = 202, //治疗加速
    BuffTimeUp = 203, //Buff时间加成
    EnergyRecUp = 204, //行动点恢复加速
    GatherCDUp = 205, //采集时间减少
    ArmyWoundedUp = 206, //伤兵比例
    ArmyProtectedUp = 207, //伤兵保护比例
    EnemyDeadUp = 208, //击杀额外士兵
    FarmProtectedUp = 209, //农田保护比例
    ResoucreProtectedUp = 210, //资源保护上限比例
    RobFeildResourceUp = 211, //掠夺资源额外加成
    AwardProbabilityUp = 212, //掠夺资源额外加成概率
    DamageReduceByNPC = 213,
    PVESourceUp = 214, //野外采集的产量提高
    CureReduceCostUp = 215, //降低治疗所需资源

    //状态属性提升:资源产量加成必须在接下来设置，这个顺序在界面中设置相关数值请注意
    WoodProductUp = 220, //木材产量加成数量
    IronProductUp = 221, //铁矿产量加成数量
    SilverProductUp = 222, //银币产量加成数量
    SourceProductUp = 223, //资源产量加成数量

    //状态属性提升:资源保护加成必须在接下来设置，这个顺序在界面中设置相关数值请注意
    WoodProtectedUp = 224, //木材保护加成数量
    IronProtectedUp = 225, //铁矿保护加成数量
    SilverProtectedUp = 226, //银币保护加成数量

    //状态属性提升:募兵必须在接下来设置，这个顺序在界面中设置相关数值请注意
    M_RecruitSpeedUp = 230, //带兵制造每秒制造数量加成
    C_RecruitSpeedUp = 231, //强兵制造每秒制造数量加成
    A_RecruitSpeedUp = 232, //金兵制造每秒制造数量加成

    M_RecruitResReduceUp = 233, //带兵制造资源消耗减免
    C_RecruitResReduceUp = 234, //强兵制造资源消耗减免
    A_RecruitResReduceUp = 235, //金兵制造资源消耗减免

    RecruitResReduceUp = 236, //制造兵所需资源加成

    RecruitSpeedUp = 237, //制造兵速度的加速

    //状态属性提升
    AttackDefenseUp = 238, //所有兵种的额外攻防比
    FarmAndCapacityUp = 239, //农田和容量加成
    ArmySpeedUp = 240, //行军速度加成
    ArmyCapUp = 241, //行军携带加成
    FarmSpeedUp = 242, //农田收获速度

    AttackUp = 243, //全体攻击
    M_AttackUp = 244, //带兵攻击
    C_AttackUp = 245, //强兵攻击
    A_AttackUp = 246, //金兵攻击
    M_DefenseUp = 247, //带兵防御
    C_DefenseUp = 248, //强兵防御
    A_DefenseUp = 249, //金兵防御
    M_HealthUp = 250, //带兵生命值
    C_HealthUp = 251, //强兵生命值
    A_HealthUp = 252, //金兵生命值
    M_CapUp = 253, //带兵携带数量
    C_CapUp = 254, //强兵携带数量
    A_CapUp = 255, //金兵携带数量
    M_CritsUp = 256, //带兵暴击率
    C_CritsUp = 257, //强兵暴击率
    A_CritsUp = 258, //金兵暴击率
    M_MoraleUp = 259, //带兵克制兵种的额外比率伤害
    C_MoraleUp = 260, //强兵克制兵种的额外比率伤害
    A_MoraleUp = 261, //金兵克制兵种的额外比率伤害
    //兼容数值
    DefenseUp = 262,
    /// <summary>
    /// The compatibility values 262 to 267 overlap in meaning with the per-kind boosts above. Keep
    /// their numbers fixed.
    /// </summary>
    CritsUp = 263,
    HealthUp = 264,
    RedduceEnemyMoraleUp = 265,
    MoraleUp = 266,
    RedduceEnemyDefenseUp = 267,

    //PVE状态提升
    AttackPVEUp = 269,
    DefensePVEUp = 270,
    ArmyPVESpeedUp = 271,

    NoviceBuff = 275,  //新手保护
    HealthPVEUp = 276, //pve防守血量 （城池族等于）

    //新武将调试
    HeroExpUp = 280,
    HeroAttackUp = 281,
    HeroDefenseUp = 282,
    #endregion
}

/// <summary>
/// UI 视图类型
/// </summary>
public enum ViewType : int
{
	///<summary>建筑</summary>
    Building,
	///<summary>招募</summary>
    Recruit,
	///<summary>科技树枝</summary>
    Technology,
	///<summary>征途</summary>
    March,
	///<summary>任务</summary>
    Task,
	///<summary>补给</summary>
    Supply,
}

/// <summary>
/// UI窗口类型
/// </summary>
public enum WINDOW_TYPE : byte
{
    /// <summary>
    /// HIDE_FORWARD (1) hides the windows underneath when this window opens. NORMAL (0) leaves them
    /// shown.
    /// </summary>
    NORMAL = 0,
    /// <summary>
    /// 隐藏底层窗口
    /// </summary>
    HIDE_FORWARD = 1,
}
