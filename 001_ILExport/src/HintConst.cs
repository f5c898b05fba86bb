public interface IBattlePrefabPool
{
    /// <summary>
    /// Handlers are registered and dispatched by event name, so the listener and the dispatcher
    /// must use exactly the same string.
    /// </summary>
    void AddEventListener(string eventName, DelegateHandler.EventFunction handler);
    void EventDispatch(string eventName, object value);
}

public interface IBattleObject
{
    /// <summary>
    /// Called when a pooled battle object is used again, so that it resets its state.
    /// </summary>
    void Restart();
}

/// <summary>
/// 传入控件获取图标及显示数量
/// </summary>
public interface IDataDisplayIcon
{
    /// <summary>
    /// Lets a shared icon control show any data item's icon, count, name and description without
    /// knowing its concrete type.
    /// </summary>
    string GetIcon();
    int GetCount();
    string GetName();
    string GetDesc();
}

/// <summary>
/// 堆数据类接口(小顶堆)
/// </summary>
public interface IHeapNode
{
    /// <summary>
    /// The heap stores each node's slot through SetIndex so that a node can be located and moved
    /// without a search. GetValue is the key, and smaller values rise to the top.
    /// </summary>
    void SetIndex(int value);
    int GetIndex();
    float GetValue();
}
/// <summary>
/// 循环列表类表
/// </summary>
public interface ILoopIItem
{
    /// <summary>
    /// The loop list places each item using this RectTransform and reuses the item by calling
    /// SetLoopItemData with new data.
    /// </summary>
    UnityEngine.RectTransform GetMyRectTransform();

    void SetLoopItemData(object data);
}

/// <summary>
/// 城建队列的队列显示数据接口类
/// </summary>
public interface IMapQueueContent
{
    /// <summary>
    /// 名称(建筑名，科技名等)
    /// </summary>
    /// <returns></returns>
    string GetName();

    /// <summary>
    /// 位置（时空坐标x,y,z）
    /// </summary>
    /// <returns></returns>
    string GetPosiiton();

    /// <summary>
    /// 剩余时间(单位秒)
    /// </summary>
    /// <returns></returns>
    int GetSurplusTime();

    /// <summary>
    /// 进度条显示的割字符串
    /// </summary>
    /// <returns></returns>
    string GetProgressStr();

    /// <summary>
    /// 进度条里面的进度(0-1)范围
    /// </summary>
    /// <returns></returns>
    float GetProgressValue();

    /// <summary>
    /// Returns a content category code so the queue view can tell building, technology and other
    /// entries apart.
    /// </summary>
    int GetContentType();
}

/// <summary>
/// 限制拖拽处理接口
/// </summary>
public interface IMyBeginDragHandler
{
    /// <summary>
    /// The "My" handlers return a bool that signals whether the drag is allowed or has been
    /// handled.
    /// </summary>
    bool OnMyBeginDrag(UnityEngine.EventSystems.PointerEventData data);
}

/// <summary>
/// 限制拖拽处理接口
/// </summary>
public interface IMyEndDragHandler
{
    bool OnMyEndDrag(UnityEngine.EventSystems.PointerEventData data);
}

/// <summary>
/// 限制拖拽处理接口
/// </summary>
public interface IMyPointerDownHandler
{
    bool OnMyPointerDown(UnityEngine.EventSystems.PointerEventData data);
}

/// <summary>
/// 限制拖拽处理接口
/// </summary>
public interface IMyPointerUpHandler
{
    bool OnMyPointerUp(UnityEngine.EventSystems.PointerEventData data);
}

/// <summary>
/// 限制向上冒泡的接口
/// </summary>
public interface IMyUpBeginDragHandler
{
    /// <summary>
    /// The "MyUp" handlers return a bool that controls whether the event keeps bubbling up to
    /// parent handlers.
    /// </summary>
    bool OnMyUpBeginDrag(UnityEngine.EventSystems.PointerEventData data);
}
/// <summary>
/// 限制向上冒泡的接口
/// </summary>
public interface IMyUpEndDragHandler
{
    bool OnMyUpEndDrag(UnityEngine.EventSystems.PointerEventData data);
}
/// <summary>
/// 限制向上冒泡的接口
/// </summary>
public interface IMyUpPointerDownHandler
{
    bool OnMyUpPointerDown(UnityEngine.EventSystems.PointerEventData data);
}
/// <summary>
/// 限制向上冒泡的接口
/// </summary>
public interface IMyUpPointerUpHandler
{
    bool OnMyUpPointerUp(UnityEngine.EventSystems.PointerEventData data);
}

/// <summary>
/// 官 衔接口 rankId: 个人=》>臣子：军团=》 所属军团id 
/// </summary>
public interface IRankData
{
    /// <summary>
    /// Per the type comment, when IsPersonal is false, Id refers to the legion the entry belongs
    /// to.
    /// </summary>
    int Id { get; }
    bool IsPersonal { get; }
    int Rank { get; }
    string Head { get; }
    int Flag { get; }
    string Name { get; }
    int Value { get; }
}

/// <summary>
/// 任务接口
/// </summary>
public interface ITaskTarget
{
    ushort Sid { get; }
    /// <summary>
    /// Progress is Value out of TargetValue. For example, 3 of 10 would give the ProgressStr text
    /// for that state.
    /// </summary>
    ActivityItemState State { get; }//目标状态
    int Value { get; }//目标当前值
    int TargetValue { get; }//目标值
    AwardData Award { get; }
    string Desc { get; }//描述
    string ProgressStr { get; }//进度
}

/// <summary>
/// General anchor commonly needed for specifying text or icon position.
/// </summary>
public enum IconAnchor : int
{
    /// <summary>
    /// Lower-left corner.
    /// </summary>
    LowerLeft,              //0

    /// <summary>
    /// Lower center.
    /// </summary>
    LowerCenter,            //1

    /// <summary>
    /// Lower-right corner.
    /// </summary>
    LowerRight,             //2

    /// <summary>
    /// Middle-left.
    /// </summary>
    MiddleLeft,             //3

    /// <summary>
    /// Middle center.
    /// </summary>
    MiddleCenter,           //4

    /// <summary>
    /// Middle-right.
    /// </summary>
    MiddleRight,            //5

    /// <summary>
    /// Upper-left corner.
    /// </summary>
    UpperLeft,              //6

    /// <summary>
    /// Upper center.
    /// </summary>
    UpperCenter,            //7

    /// <summary>
    /// Upper-right corner.
    /// </summary>
    UpperRight,             //8
}

/// <summary>
/// 军团榜显示类型
/// </summary>
public enum LegionRankType : int
{
    /// <summary>
    /// Numbered 0 to 2. Last week's donation ranking is 0.
    /// </summary>
    LastWeekTecDonate = 0,  //上周科技贡献
    TecDonate = 1,  //本周科技贡献
    Fight = 2   //本周军团战积分
}

/// <summary>
/// 循环滚动列表对齐类型
/// </summary>
public enum LoopListAligment : int
{
    /// <summary>
    /// Center is 0, so a zero-initialised field defaults to centred alignment.
    /// </summary>
    Center = 0,
    LeftOrUpper = 1,
    RightOrBottom = 2
}

public enum LoopListDirection : int
{
    /// <summary>
    /// Lowercase member names are kept because code may refer to them by name.
    /// </summary>
    horizontal = 0,
    vertical = 1
}

/// <summary>
/// 邮件类型
/// </summary>
public enum MailType : byte
{
    /// <summary>系统通知</summary>
    System,
    /// <summary>社交</summary>
    Social
}

/// <summary>
/// 通道定义
/// </summary>
public enum NetChannels : int
{
    /// <summary>健壮性检测</summary>
    Ping = 1,

    /// <summary>登录</summary>
    Login = 1001,

    /// <summary>建筑</summary>
    Building = 1100,

    /// <summary>军队</summary>
    Army = 1101,

    /// <summary>城池</summary>
    City = 1102,

    /// <summary>运输市场</summary>
    Market = 1103,

    /// <summary>折扣市场</summary>
    DiscountMarket = 1104,

    /// <summary>世界地图</summary>
    Maps = 1105,

    /// <summary>阿里云数据</summary>
    Aliyun = 1106,

    /// <summary>科技</summary>
    Technology = 1107,

    /// <summary>聊天</summary>
    Chat = 1108,

    /// <summary>人物</summary>
    Hero = 1109,

    /// <summary>邮件</summary>
    Mail = 1110,

    /// <summary>装备</summary>
    HeroEquip = 1111,

    /// <summary>玩家信息</summary>
    PlayerInfo = 1112,

    /// <summary>军团管理</summary>
    Legion = 1113,

    /// <summary>限时任务</summary>
    TimeMission = 1114,

    /// <summary>限时活动</summary>
    TimeLimitActivity = 1115,

    /// <summary>帝王的战术</summary>
    DailyActive = 1116,

    /// <summary>军队排行</summary>
    Rank = 1117,

    /// <summary>成就</summary>
    Achievement = 1118,

    /// <summary>任务</summary>
    Mission = 1119,

    /// <summary>奇迹之战</summary>
    Miracle = 1120,

    /// <summary>闯关</summary>
    Chapter = 1121,

    /// <summary>绑定账号</summary>
    PlatFormBind = 1122,

    /// <summary>兵防守模块相关</summary>
    Troops = 1123,

    /// <summary>通用活动</summary>
    CommonActivity = 1124,

    /// <summary>
    /// The channel IDs must match the server. 1126 and 1127 are skipped, so the next free ID is not
    /// simply the previous one plus one.
    /// </summary>
    Lady = 1125,

    /// <summary>赌场</summary>
    Gambling = 1128,

    /// <summary>充值活动</summary>
    RechargeActivity = 1129,

    /// <summary>礼包倒计时推送</summary>
    PayGift = 1130,

    /// <summary>闯关挑战</summary>
    ChapterBattle = 1131,

    /// <summary>GP支付</summary>
    GooglePay = 1200,

    /// <summary>推送服务器相关信息</summary>
    Server2Client = 2000,

    /// <summary>地图通道服务器推送数据</summary>
    MapServerPush = 2002,

    /// <summary>
    /// Channels from 2000 upward carry data pushed by the server, not replies to client requests.
    /// </summary>
    EmailJBack = 2003,

    LegionJBack = 2004,

    /// <summary>GM的指令</summary>
    GMCode = 3001,
}



public enum NetConnectName : int
{
    /// <summary>
    /// Names a network connection. Only the single default connection is defined.
    /// </summary>
    Default = 0,
}

public enum PageEvent : int
{
    /// <summary>
    /// 切换页码
    /// </summary>
    Changed,

    /// <summary>
    /// 滚动条无法翻页事件传递
    /// </summary>
    PageEnded,

    /// <summary>
    /// 滚动条可以翻页事件发起
    /// </summary>
    PageStart
}

/// <summary>
/// 玩家统计类型
/// </summary>
public enum PlayerStatisticaType : byte
{
    ///<summary>进攻成功数</summary>
    ATTACK_WIN_NUM,
    ///<summary>进攻失败数</summary>
    ATTACK_LOSE_NUM,
    ///<summary>侦查防御成功数</summary>
    DEFENSE_WIN_NUM,
    ///<summary>侦查防御失败数</summary>
    DEFENSE_LOS_NUM,
    ///<summary>给敌人造成的伤害值</summary>
    ENEMY_SOLDIER_HURT_NUM,
    ///<summary>敌人死亡兵力数量</summary>
    ENEMY_SOLDIER_DEAD_NUM,
    ///<summary>我方养伤兵力数量</summary>
    MY_SOLDIER_HURT_NUM,
    ///<summary>我方死亡兵力数量</summary>
    MY_SOLDIER_DEAD_NUM,
    ///<summary>胜利次数</summary>
    REDATORY_VICTORY,
    ///<summary>防守胜利次数</summary>
    DEFENSE_VICTORY,
}

/// <summary>
/// 进度发送的事件选择
/// </summary>
public enum ProgressEvent : int
{
    /// <summary>
    /// ON_TERMINAL (1) and COMPLETE_PROGRESS (2) are separate events for stopping and finishing.
    /// </summary>
    ON_PROGRESS = 0,
    ON_TERMINAL = 1,
    COMPLETE_PROGRESS = 2
}

/// <summary>
/// 弹窗反馈的回调
/// </summary>
public delegate void PromptCallback(PromptResult result);

/// <summary>
/// 弹窗的反馈动作
/// </summary>
public enum PromptResult : int
{
    /// <summary>
    /// The implicit values are OK = 0 and CANCEL = 1.
    /// </summary>
    OK,
    CANCEL
}

public enum SCENE_DEF : byte
{
    /// <summary>
    /// The scene index is implicit, with LaunchScene at 0. Inserting a member before UpdateScene
    /// would shift every value after it.
    /// </summary>
    LaunchScene,
    LoadingScene,
    LoginScene,
    MainScene,
    BattleScene,
    CloudLoadScene,
    BattleMapScene,
    ChapterScene,

    /// <summary>
    /// UpdateScene was appended at value 8 so that the earlier scene indices stay unchanged.
    /// </summary>
    UpdateScene,//更新场景
}

public enum SetType : int
{
    ///<summary>音量调节</summary>
    SOUND = 1 << 0,

    ///<summary>音量调节</summary>
    SOUNDEFF = 1 << 1,

    ///<summary>攻击</summary>
    ATTACK = 1 << 2,

    ///<summary>征兵</summary>
    PRODUCTION = 1 << 3,

    ///<summary>采集</summary>
    COLLECTION = 1 << 4,

    ///<summary>队列</summary>
    QUEUE = 1 << 5,

    ///<summary>医院</summary>
    HOSPITAL = 1 << 6,

    ///<summary>PVE伤兵是否保护</summary>
    PROTECT = 1 << 7,
}

/// <summary> 界面的窗口 Index 号定义 </summary>
public enum WINDOW_DEF : ushort
{
    /// <summary>
    /// Nil = 0 means no window. Window indices are grouped by hundreds and tens per feature.
    /// </summary>
    Nil = 0,

    ///<summary>重塑中心</summary>
    CenterbaseWindow = 1,
    ///<summary>医院</summary>
    HospitalWindow = 2,
    ///<summary>步兵营</summary>
    InfantryBattalionWindow = 3,
    ///<summary>骑兵营</summary>
    CavalryBattalionWindow = 4,
    ///<summary>炮兵营</summary>
    ArtilleryBattalionWindow = 5,
    ///<summary>兵工厂</summary>
    ArsenalWindow = 6,
    ///<summary>了望塔</summary>
    TowerWindow = 7,
    ///<summary>酒馆</summary>
    PubWindow = 8,
    ///<summary>参谋部</summary>
    StaffWindow = 9,
    ///<summary>仓库</summary>
    WarehouseWindow = 10,
    ///<summary>黄金圣殿</summary>
    ObservatoryWindow = 11,
    ///<summary>都尉府校场</summary>
    BarracksWindow = 12,
    ///<summary>市场</summary>
    MarketWindow = 13,

    ///<summary>资源点</summary>
    SourceBuildingWindow = 100,

    ///<summary>资源点预览</summary>
    SourceBuildingBuildWindow = 101,

    ///<summary>英雄界面</summary>
    HeroInfoWindow = 110,

    ///<summary>英雄列表</summary>
    HeroListWindow = 111,

    ///<summary>技能列表</summary>
    HeroSkillWindow = 112,

    ///<summary>英雄属性</summary>
    HeroPropertyWindow = 113,

    ///<summary>武器列表</summary>
    HeroEquipmentWindow = 114,

    ///<summary>武器属性</summary>
    HeroEquipmentInfodWindow = 115,

    ///<summary>lv图鉴</summary>
    HeroWikiWindow = 116,

    ///<summary>玩家头像信息</summary>
    PlayerInfoWindow = 120,

    ///<summary>使用资源道具窗口——》建材光熔解</summary>
    SourcePropWindow = 131,
    ///<summary>使用加速道具窗口</summary>
    AcceleratePropWindow = 132,
    ///<summary>击杀可领取意外之财时弹出</summary>
    PropUsingWindow = 133,
    ///<summary>购买道具时弹出</summary>
    PropBuyUsingWindow = 134,
    ///<summary>士兵招募时弹出-》使用道具面板</summary>
    PropQuickUseWindow = 135,
    ///<summary>使用道具购买窗口</summary>
    PropBuyOrUseWindow = 136,
    ///<summary>购买,使用,同时兼容（物品入口在道具购买的新手引导步骤中加入 PropBuyUsingWindow是针对军团引导存在问题特殊处理）</summary>
    GoodsQuickBuyWindow = 137,

    ///<summary>兵种布置</summary>
    SoldierInfoWindow = 140,

    ///<summary>兵种出征</summary>
    TroopsWindow = 141,

    ///<summary>兵种编辑</summary>
    TroopsSettingWindow = 142,

    ///<summary>选兵窗口</summary>
    ChooseSoldierWindow = 143,

    ///<summary>聊天窗口</summary>
    ChatWindow = 150,

    ///<summary>科技详细信息(升级姐前提升级条件)</summary>
    TechnologyInfoWindow = 160,

    ///<summary>邮件总览</summary>
    MailWindow = 170,
    ///<summary>社交邮件列表</summary>
    SocialMailListWindow = 171,
    ///<summary>社交详细信息窗口</summary>
    PrivateSocialWindow = 172,
    ///<summary>邮件详细信息</summary>
    MailInfoWindow = 173,
    ///<summary>战报总览窗口</summary>
    BattleMailWindow = 174,
    ///<summary>侦查报总览窗口</summary>
    ScoutMailWindow = 175,
    ///<summary>战报列表</summary>
    BattleMailListWindow = 176,
    ///<summary>采集报列表总览窗口</summary>
    FarmMailListWindow = 177,
    ///<summary>系统通知列表</summary>
    MailListWindow = 178,
    ///<summary>战报PVE邮件列表</summary>
    BattlePVEMailWindow = 179,
    ///<summary>战报PVB邮件列表</summary>
    BattlePVBMailWindow = 180,

    ///<summary>日常任务窗口</summary>
    MissionWindow = 190,

    ///<summary>闯关id列表</summary>
    ChapterMissionListWindow = 191,

    ///<summary>npc详细信息</summary>
    MapNpcDetailedWindow = 200,
    ///<summary>资源收藏</summary>
    MapCollectionWindow = 201,
    ///<summary>收藏文件夹</summary>
    MapCollectionFolderWindow = 202,
    ///<summary>悬赏窗口</summary>
    MapWantedWindow = 203,
    ///<summary>玩家信息详细</summary>
    MapPlayerInfoWindow = 204,
    ///<summary>行动队需要选择添加哪些队伍</summary>
    MapTeamCollectionWindow = 205,
    ///<summary>侦查窗口</summary>
    MapScoutWindow = 206,
    ///<summary>坐标定位</summary>
    MapCoordinateWindow = 207,

    ///<summary>英雄升级</summary>
    HeroLevelupWindow = 211,

    ///<summary>了望塔攻击点详细信息</summary>
    TowerAttackWindow = 220,

    ///<summary>集结详细信息</summary>
    TowerMassWindow = 221,

    ///<summary>增援详细信息</summary>
    MapReinforcementWindow = 222,

    ///<summary>增援调兵详细信息</summary>
    MapReinforcementNextWindow = 223,

    ///<summary>兵种布置</summary>
    MapHelpResourseWindow = 224,

    ///<summary>军团系统详细信息</summary>
    LegionWindow = 240,
    ///<summary>军团创建窗口</summary>
    LegionCreateWindow = 241,
    ///<summary>军团列表窗口</summary>
    LegionListWindow = 242,
    ///<summary>军团官衔窗口</summary>
    LegionJurisdictionWindow = 243,
    ///<summary>军团招募管理</summary>
    LegionRecruitManagementWindow = 244,
    ///<summary>军团成员窗口</summary>
    LegionMemberWindow = 245,
    ///<summary>军团科技主界面</summary>
    LegionTechMainWindow = 246,
    ///<summary>军团科技树窗口</summary>
    LegionTechTreeWindow = 247,
    ///<summary>军团加速帮助详情窗口</summary>
    LegionTimeHelpWindow = 248,
    ///<summary>军团商店</summary>
    LegionStoreWindow = 249,
    ///<summary>近期战报</summary>
    LegionRecentWarWindow = 251,
    ///<summary>军团荣耀奖励</summary>
    LegionMilitaryAwardWindow = 252,
    ///<summary>军团数据统计</summary>
    LegionStatisticsWindow = 253,
    ///<summary>军团属性详情</summary>
    LegionPropertyDetailsWindow = 254,
    ///<summary>军团科技贡献榜窗口</summary>
    LegionTecDonateRankWindow = 255,

    ///<summary>军团语音加入配置</summary>
    LegionLanguageWindow = 256,
    ///<summary>军团旗帜展示配置</summary>
    LegionShowPropertyWindow = 257,
    /// <summary>军团buff</summary>
    LegionMemberFightRankWindow = 258,
    ///<summary>自由治疗窗口</summary>
    FreeTreatmentWindow = 259,

    ///<summary>小地图的系统背景</summary>
    MapSmallMapWindow = 250,
    ///<summary>日常任务的活跃窗口</summary>
    DailyActiveWindow = 260,
    /// <summary>
    /// 援助运输窗口
    /// </summary>
    TransportAidWindow = 261,
    /// <summary>
    /// 秘境窗口
    /// </summary>
    MapCaveWindow = 262,
    ///<summary>日常任务奖励预览</summary>
    DailyRewardDetailWindow = 263,
    ///<summary>v装备显示</summary>
    VIPWindow = 270,

    //排行榜专用窗口
    ///<summary>排行房间</summary>
    RankWindow = 280,
    ///<summary>排行列表</summary>
    RankListWindow = 281,
    ///<summary>个人受赠排行</summary>
    RankPopWindow = 282,

    //闯关

    ///<summary>闯关入口</summary>
    ChapterSessionWindow = 290,
    ///<summary>闯关界面</summary>
    ChapterWindow = 291,

    ///<summary>游戏帮助窗口</summary>
    HelpWindow = 300,

    ///<summary>基地资源领取窗口</summary>
    BaseGainWindow = 301,
    ///<summary>军团科技Buff</summary>
    LegionTecBuffWindow = 303,
    ///<summary>军团Buff</summary>
    LegionBuffWindow = 304,

    ///<summary>通用Buff描述窗口 部分Buff描述DataTable</summary>
    BuffDescWindow = 305,

    ///<summary>限时活动窗口</summary>
    TimeLimitWindow = 310,
    ///<summary>世界boss窗口</summary>
    WorldBossWindow = 311,
    ///<summary>世界boss排行奖励窗口</summary>
    WorldBossRankAwardWindow = 312,
    ///<summary>新手加速道具</summary>
    MapSpeedPropUseWindow = 313,

    ///<summary>通用活动玩法 一些通用的活动内容</summary>
    ActivityCommonWindow = 314,
    /// <summary>
    /// 管理金块活动购买界面
    /// </summary>
    ManageGoldActivityBuyWindow = 315,
    /// <summary>
    /// 帝国新任务一键领取窗口  模拟操作逐个领取
    /// </summary>
    EmpireTaskActivityAllAwardWindow = 316,
    ///<summary>任务预览窗口</summary>
    MissionPreviewWindow = 317,

    //军团战

    ///<summary>军团战总览</summary>
    MapMiracleWarWindow = 320,
    ///<summary>占领记录详情</summary>
    MapMiracleOccupyRecordWindow = 321,
    ///<summary>奇迹奖励详情</summary>
    MapMiracleRewardWindow = 322,
    ///<summary>奇迹buff标志</summary>
    MapWinnerRewardWindow = 323,
    ///<summary>头衔导览</summary>
    MapLegionTitleWindow = 324,
    ///<summary>头衔提示窗口</summary>
    MapMiracleLegionTitleTip = 325,
    ///<summary>联盟战积分排行榜/军团军阶排名</summary>
    MapMiracleRewardRankWindow = 326,

    /// <summary>
    /// 通用的固定活动窗口  一个窗口是列表用来存放所有活动任务   窗口右侧部分是固定不能体验的部分
    /// </summary>
    FixedActivityWindow = 360,
    /// <summary>排行奖励页面</summary>
    RankAwardWindow = 361,
    ///<summary>积分</summary>
    IntegralWindow = 363,
    ///<summary>活动期间时间弹出窗口</summary>
    ActivityTimeWindow = 364,
    ///<summary>累登</summary>
    ContinuousLoginWindow = 365,
    ///<summary>充值</summary>
    PayWindow = 366,
    ///<summary>时间礼包</summary>
    TimeGiftWindow = 367,
    ///<summary>装备预览</summary>
    EquipPreviewWindow = 368,

    /// <summary>礼包时间</summary>
    PayGiftWindow = 369,

    //更多设置
    MoreWindow = 370,

    /// <summary>
    /// The 370 to 382 range covers settings, account and miscellaneous windows.
    /// </summary>
    CSDHelpWindow = 371,
    /// <summary>系统通知 的具体通知富文本内容</summary>
    HelpContentWindow = 372,

    ///<summary>游戏服务器列表</summary>
    ServerListWindow = 373,
    ///<summary>游戏绑定平台指向</summary>
    BindPlatformWindow = 374,
    /// <summary>
    /// 绑定账户切换账户
    /// </summary>
    BindSwitchLoginWindow = 375,
    /// <summary>
    /// 屏蔽检测
    /// </summary>
    ShieldCheckWindow = 376,

    //配置配将督查
    AssignGuideWindow = 377,

    //音乐控制
    SoundControlWindow = 378,

    //推送消息管理
    PushMangerWindow = 379,

    /// <summary>
    /// The miracle-war windows are split across 320 to 326, 380 to 381, 401, 404 and 423.
    /// </summary>
    MapMiracleRankWindow = 380,

    MapMiracleSignWindow = 381,

    ResourceDetailsWindow = 382,

    //赌场
    GamblingWindow = 400,

    /// <summary>
    /// The 400 range mixes several features, and indices 407 to 409 are unused.
    /// </summary>
    MapMiracleSetDeBuffWindow = 401,
    //通缉支付
    MapWantedPayWindow = 402,

    //开始新游戏
    StartNewGameWindow = 403,
    //限时活动签售信息
    MapMiracleQuickSignWindow = 404,

    //行动补给
    ActionRecoveryWindow = 405,

    //代币商城
    SubGoldMarketWindow = 406,

	//语言选项
	LanguageWindow = 410,


    //武将预览
    HeroPreviewWindow = 420,

    //排行榜专用窗口
    ///<summary>排行奖励</summary>
    SwitchRankAwardWindow = 421,
    //合服查阅

    ///<summary>排名查询</summary>
    TotalLoginWindow = 422,

    /// <summary>
    /// 占领奇迹二次确认提示窗口
    /// </summary>
    MapMiracleOccupyCueWindow = 423,

    ///<summary>扑克牌活动入口</summary>
    MysteryPokerWindow = 424,
    ///<summary>扑克牌预览</summary>
    MysteryPokerPreviewWindow = 425,
    ///<summary>钻石一键拿道具</summary>
    QuickBuyBetWindow = 426,

    ///<summary>史诗任务</summary>
    EpicMissionWindow = 440,

    //闯关
    ///<summary>闯关大厅</summary>
    ChapterHallWindow = 460,
    ///<summary>闯关界面</summary>
    ChapterBattleWindow = 461,
    ///<summary>闯关行动补给</summary>
    ChapterActionRecoveryWindow = 462,
    ///<summary>分支关卡通关界面</summary>
    ChapterInfoWindow = 463,
    ///<summary>闯关排行界面</summary>
    ChapterRankWindow = 464,
    ///<summary>通关奖励预览</summary>
    ChapterRewardDetailWindow = 465,
    ///<summary>分支队伍排行榜</summary>
    BranchStageRankWindow = 468,


    //月卡信息界面
    MonthCardInfoWindow = 469,

    //只灵
    LadyWindow = 470,

    //花瓣
    LadyRoseWindow = 471,
    // 战力提升排行榜
    FightPowerUpRankWindow = 491,

}
