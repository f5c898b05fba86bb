/// <summary>
/// Event names; each value is the exact key that senders and listeners must share, so a renamed
/// string breaks them even where the constant name stays.
/// </summary>
public class CMDDef{

    /// <summary>
    /// 按键
    /// </summary>
    public const string Native_KeyDown_Back = "Native_KeyDown_Back";

    /// <summary>
    /// 新手
    /// </summary>
    public const string NewGuide_Disabled_Scroll = "NewGuide_Disabled_Scroll";
    /// <summary>
    /// Sent to close the new-player guide.
    /// </summary>
    public const string NewGuide_CloseGuide = "NewGuide_CloseGuide";
    /// <summary>
    /// 同步服务器时间
    /// </summary>
    public const string ServerTime = "ServerTime";

    /// <summary>
    /// 同步服务器天
    /// </summary>
    public const string ServerDay = "ServerDay";

    /// <summary>
    /// 玩家登陆
    /// </summary>
    public const string PlayerLogin               = "PlayerLogin";

    /// <summary>
    /// 玩家统计
    /// </summary>
    public const string PlayerStatistica       = "PlayerStatistica";

    /// <summary>
    /// 每日状态更新
    /// </summary>
    public const string DailyStateUpdate       = "DailyStateUpdate";

    /// <summary>
    /// 每日状态重置
    /// </summary>
    public const string DailyStateReset        = "DailyStateReset";

    /// <summary>
    /// 主场景状态同步
    /// </summary>
    public const string MainStateUpdate        = "MainStateUpdate";

    /// <summary>
    /// 玩家位置更新
    /// </summary>
    public const string Player_UpdatePosition  = "Player_UpdatePosition";

    /// <summary>
    /// 玩家玫瑰更新
    /// </summary>
    public const string Player_RoseUpdate      = "Player_RoseUpdate";

    /// <summary>
    /// 玩家资源更新
    /// </summary>
    public const string Player_SourceChanged   = "Player_SourceChanged";

    /// <summary>
    /// 玩家其他数据更新（VIP等）
    /// </summary>
    public const string Player_UpdateStatusProperty  = "Player_UpdateStatusProperty";

    /// <summary>
    /// 玩家区域改变
    /// </summary>
    public const string Player_AreaChanged     = "Player_AreaChanged";

    /// <summary>
    /// 玩家名字修改
    /// </summary>
    public const string Player_NameChanged     = "Player_NameChanged";

    /// <summary>
    /// 其他玩家信息查询
    /// </summary>
    public const string Get_Other_PlayerInfo   = "Get_Other_PlayerInfo";





    /*****************************************主界面 器械系统(城池建筑)******************************************/
    /// <summary>
    /// 建筑开始建造
    /// </summary>
    public const string Building_BuildStart    = "Building_BuildStart";

    /// <summary>
    /// 建筑建造完成
    /// </summary>
    public const string Building_BuildComplete = "Building_BuildComplete";

    /// <summary>
    /// 建筑金币建造完成
    /// </summary>
    public const string Building_BuildCompleteByCoin = "Building_BuildCompleteByCoin";

    /// <summary>
    /// 防御塔升级
    /// </summary>
    public const string Defence_Update = "Defence_Update";

    /// <summary>
    /// 女性建筑服务完成
    /// </summary>
    public const string Lady_Sex_Complete = "Lady_Sex_Complete";

    /// <summary>
    /// 能否拉帘子
    /// </summary>
    public const string Lady_Enable_LockCurtain = "Lady_Enable_LockCurtain";

    /// <summary>
    /// 兑换开始
    /// </summary>
    public const string Lady_Begain_Exchange = "Lady_Begain_Exchange";

    /// <summary>
    /// 兑换中
    /// </summary>
    public const string Lady_On_Exchange = "Lady_On_Exchange";

    /// <summary>
    /// 兑换完成
    /// </summary>
    public const string Lady_Complete_Exchange = "Lady_Complete_Exchange";

    /// <summary>
    /// 资源产出
    /// </summary>
    public const string Building_SourceCollected = "Building_SourceCollected";


    /*******************************************邮件******************************************/
    /// <summary>
    /// 创建邮件组
    /// </summary>
    public const string Mail_GroupAdd = "Mail_GroupAdd";

    /// <summary>
    /// 初始化邮件
    /// </summary>
    public const string Mail_UnitInit = "Mail_UnitInit";

    /// <summary>
    /// 删除邮件（不是单个删除）
    /// </summary>
    public const string Mail_UnitDelete = "Mail_UnitDelete";

    /// <summary>
    /// 更新某个邮件信息
    /// </summary>
    public const string Mail_UnitInfoUpdate = "Mail_UnitInfoUpdate";

    /// <summary>
    /// 增加邮件
    /// </summary>
    public const string Mail_UnitAddMail = "Mail_UnitAddMail";

    /// <summary>
    /// 新邮件状态更新
    /// </summary>
    public const string Mail_UnitNewStatusUpdate = "Mail_UnitNewStatusUpdate";

    /// <summary>
    /// 单个邮件删除
    /// </summary>
    public const string Mail_Delete = "Mail_Delete";

    /// <summary>
    /// 单个附件领取
    /// </summary>
    public const string Mail_Drawed = "Mail_Drawed";

    /// <summary>
    /// 未读邮件数量更新
    /// </summary>
    public const string Mail_UnreadCountUpdate = "Mail_UnreadCountUpdate";

    /// <summary>
    /// 翻译完成
    /// </summary>
    public const string Translate_Complete = "Translate_Complete"; 

    /*********************************************** VIP ***********************************************/
    /// <summary>
    /// VIP升级
    /// </summary>
    public const string VIP_LEVELUP             = "VIP_LEVELUP";

    /// <summary>
    /// VIP积分发生变化
    /// </summary>
    public const string VIP_POINTCHANGE         = "VIP_POINTCHANGE";

    /// <summary>
    /// VIP状态激活
    /// </summary>
    public const string VIP_ACTIVING             = "VIP_ACTIVING";

    /// <summary>
    /// VIP状态失效
    /// </summary>
    public const string VIP_DISABLE             = "VIP_DISABLE";


    /*********************************************** 兵种 ***********************************************/
    /// <summary>
    /// 新兵升级训练完成
    /// </summary>
    public const string Recruit_Complete = "Recruit_Complete";

    /// <summary>
    /// 新兵升级训练开始
    /// </summary>
    public const string Recruit_Began = "Recruit_Began";

    /// <summary>
    /// 新兵解锁
    /// </summary>
    public const string Recruit_UnlockSoldier = "Recruit_UnlockSoldier";

    /// <summary>
    /// 跳转到兵营特定页面
    /// </summary>
    public const string Recurit_PageTarget = "Recurit_PageTarget";



    /*********************************************** 科技 ***********************************************/
    /// <summary>
    /// 科技研究完成
    /// </summary>
    public const string Tecnology_Complete = "Tecnology_Complete";

    /// <summary>
    /// 科技研究完开始
    /// </summary>
    public const string Tecnology_Began = "Tecnology_Began";


    /*********************************************** 行动力 ***********************************************/
    /// <summary>
    /// 添加行动力
    /// </summary>
    public const string Add_ActionPoint = "Add_ActionPoint";

    /*********************************************** 道具 ***********************************************/
    /// <summary>
    /// 道具更新
    /// </summary>
    public const string Prop_Update = "Prop_Update";

    /// <summary>
    /// 道具删除
    /// </summary>
    public const string Prop_Remove = "Prop_Remove";

    /// <summary>
    /// 道具数量批量更新
    /// </summary>
    public const string Prop_UpdateBatch = "Prop_UpdateBatch";

    /// <summary>
    /// 商城拉取完毕
    /// </summary>
    public const string Market_Init = "Market_Init";

    /*********************************************** 装备 ***********************************************/
    /// <summary>
    /// 装备数量更新
    /// </summary>
    public const string EquipMgr_Update = "Equip_Update";

    /// <summary>
    /// 装备删除
    /// </summary>
    public const string EquipMgr_Remove = "EquipMgr_Remove";
    /// <summary>
    /// 装备升级
    /// </summary>
    public const string EquipMgr_Upgrade = "EquipMgr_Upgrade";



    /*********************************************** 章节 ***********************************************/
    /// <summary>
    /// 章节关卡任务更新
    /// </summary>
    public const string Chpater_MissionUpdate = "Chpater_MissionUpdate";



    /*********************************************** 士兵 ***********************************************/
    /// <summary>
    /// 士兵数量更新
    /// </summary>
    public const string Soldier_Update = "Soldier_Update";

    /// <summary>
    /// 兵种数量批量更新
    /// </summary>
    public const string Soldier_UpdateBatch = "Soldier_UpdateBatch";

    /// <summary>
    /// 部队数量更新
    /// </summary>
    public const string Troops_Update = "Troops_Update";

    /// <summary>
    /// 显示UI界面
    /// </summary>
    public const string UI_ShowWindow = "UI_ShowWindow";

    /// <summary>
    /// 关闭UI界面
    /// </summary>
    public const string UI_CloseWindow = "UI_CloseWindow";

    /// <summary>
    /// 关闭UI界面开始
    /// </summary>
    public const string UI_CloseWindow_Start = "UI_CloseWindow_Start";

    /// <summary>
    /// 显示UI界面完毕
    /// </summary>
    public const string UI_ShowWindow_Complete = "UI_ShowWindow_Complete";

    /// <summary>
    /// 关闭UI界面完毕
    /// </summary>
    public const string UI_CloseWindow_Complete = "UI_CloseWindow_Complete";




    /// <summary>
    /// 开始UI提示
    /// </summary>
    public const string Hint_Start = "Hint_Start";

    /// <summary>
    /// 开始UI提示
    /// </summary>
    public const string UIHint_Start = "UIHint_Start";

    /// <summary>
    /// 显示提示
    /// </summary>
    public const string Hint_Show = "Hint_Show";

    /// <summary>
    /// 隐藏提示
    /// </summary>
    public const string Hint_Hide = "Hint_Hide";

    /// <summary>
    /// 资源收集特效
    /// </summary>
    public const string MainSceneEffect_CollectSource = "MainSceneEffect_CollectSource";

    /// <summary>
    /// 关闭全览
    /// </summary>
    public const string UI_Close_OverView = "UI_Close_OverView";

    /// <summary>
    /// 添加建筑信息面板
    /// </summary>
    public const string MainScene_AddBuildingLabel = "MainScene_AddBuildingLabel";

    /// <summary>
    /// 移除建筑信息面板
    /// </summary>
    public const string MainScene_RmvBuildingLabel = "MainScene_RmvBuildingLabel";

    /// <summary>
    /// 显示建筑信息面板
    /// </summary>
    public const string MainScene_ShowBuildingLabels = "MainScene_ShowBuildingLabels";

    /// <summary>
    /// 隐藏建筑信息面板
    /// </summary>
    public const string MainScene_HideBuildingLabels = "MainScene_HideBuildingLabels";

    /// <summary>
    /// 镜头聚焦区域
    /// </summary>
    public const string MainScene_FoucsArea = "MainScene_FoucsArea";

    /// <summary>
    /// 镜头聚焦建筑
    /// </summary>
    public const string MainScene_FoucsBuilding = "MainScene_FoucsBuilding";

    /// <summary>
    /// 取消聚焦建筑
    /// </summary>
    public const string MainScene_FoucsBuilding_Canel = "MainScene_FoucsBuilding_Canel";

    /// <summary>
    /// 镜头聚焦区域完成
    /// </summary>
    public const string MainScene_FoucsAreaComplete = "MainScene_FoucsAreaComplete";

    /// <summary>
    /// 从建筑窗口返回区域视图
    /// </summary>
    public const string MainScene_BackFromBuildingWindow = "MainScene_BackFromBuildingWindow";

    /// <summary>
    /// 标记建筑聚焦中
    /// </summary>
    public const string MainScene_HintFoucsBuilding = "MainScene_HintFoucsBuilding";

    /// <summary>
    /// 建筑状态恢复
    /// </summary>
    public const string MainScene_RecoverBuildingState = "MainScene_RecoverBuildingState";
    
    /// <summary>
    /// 从局部视图提前打开建筑窗口（比如新手引导相关）
    /// </summary>
    public const string MainScene_PreOpenBuilding = "MainScene_PreOpenBuilding";

    /// <summary>
    /// 从局部视图提前打开建筑窗口完成（比如新手引导相关）
    /// </summary>
    public const string MainScene_PreOpenBuilding_Complete = "MainScene_PreOpenBuilding_Complete";

    /// <summary>
    /// 提前聚焦特定建筑（比如新手引导）
    /// </summary>
    public const string MainScene_PreHintBuilding = "MainScene_PreHintBuilding";

    /// <summary>
    /// 快速聚焦
    /// </summary>
    public const string MainScene_FastHintBuilding = "MainScen_FastHintBuilding";

    /// <summary>
    /// 提前聚焦完毕（比如新手引导）
    /// </summary>
    public const string MainScene_PreHintBuilding_Complete = "MainScene_PreHintBuilding_Complete";




    /// <summary>
    /// 自定义成功
    /// </summary>
    public const string HeadPhoto_MyCustomSucc = "HeadPhoto_MyCustomSucc";

    /// <summary>
    /// 自定义失败
    /// </summary>
    public const string HeadPhoto_MyCustomFail = "HeadPhoto_MyCustomFail";

    /// <summary>
    /// 请求Token失败
    /// </summary>
    public const string HeadPhoto_RequestTokenFail = "HeadPhoto_RequestTokenFail";

    /// <summary>
    /// 取消自定义
    /// </summary>
    public const string HeadPhoto_MyCustomCancel = "HeadPhoto_CustomCancel";

    /// <summary>
    /// 下载完成（自己的头像下载完毕）
    /// </summary>
    public const string HeadPhoto_MyDownloadComplete = "HeadPhoto_MyDownloadComplete";


    /// <summary>
    /// 自己更换头像
    /// </summary>
    public const string HeadPhoto_MyChange = "HeadPhoto_MyChange";


    /// <summary>
    /// 下载完成
    /// </summary>
    public const string HeadPhoto_DownloadComplete = "HeadPhoto_DownloadComplete";


    /******************************军团系统****************************/
    /// <summary>
    /// 申请军团加入成功
    /// </summary>
    public const string Legion_ApplyJoin = "Legion_ApplyJoin";



    /// <summary>
    /// 玩家加入军团
    /// </summary>
    public const string Legion_Joined_Legion = "Legion_Joined_Legion";


    /// <summary>
    /// 军团添加成员
    /// </summary>
    public const string Legion_Add_Member = "Legion_Add_Member";


    /// <summary>
    /// 军团等级改变
    /// </summary>
    public const string Legion_Level_Changed = "Legion_Level_Changed";


    /// <summary>
    /// 军团科技点更新
    /// </summary>
    public const string LegionTech_TechPoint_Changed = "LegionTech_TechPoint_Changed";


    /// <summary>
    /// 科技等级更新
    /// </summary>
    public const string LegionTech_TechLevel_Changed = "LegionTech_TechLevel_Changed";

    /// <summary>
    /// 军团我的等级升级
    /// </summary>
    public const string LegionPost_Post_Changed = "LegionPost_Post_Changed";

    /// <summary>
    /// 踢玩家出军团成功
    /// </summary>
    public const string Legion_RemoveMember = "Legion_RemoveMember";


    /// <summary>
    /// 玩家出军团成功
    /// </summary>
    public const string Legion_OutLegion = "Legion_OutLegion";

    /// <summary>
    /// 任命元帅成功
    /// </summary>
    public const string Legion_AssignMarshal = "Legion_AssignMarshal";

    /// <summary>
    /// 军团改旗帜成功
    /// </summary>
    public const string Legion_FlagChanged = "Legion_FlagChanged";
    /// <summary>
    /// 军团语言改变
    /// </summary>
    public const string Legion_LanguageChanged = "Legion_LanguageChanged";


    /// <summary>
    /// 领取军团奖励成功
    /// </summary>
    public const string Legion_MilitaryRewardApply = "Legion_MilitaryRewardApply";


    /// <summary>
    /// 删除军团奖励申请
    /// </summary>
    public const string Legion_RemoveMilitaryReward = "Legion_MilitaryRemoveReward";


    /// <summary>
    /// 荣誉变化了
    /// </summary>
    public const string Legion_Self_Honor_Changed = "Legion_Self_Honor_Changed";

    /// <summary>
    /// 军团请求帮助时间
    /// </summary>
    public const string Legion_ApplyTimeHelp = "Legion_ApplyTimeHelp";

    /// <summary>
    /// 军团资金情况改变
    /// </summary>
    public const string Legion_Goldhanged = "Legion_Goldhanged";

    /// <summary>
    /// 军团招收状态改变
    /// </summary>
    public const string Legion_RecruitStateChanged = "Legion_RecruitStateChanged";

    /// <summary>
    /// 军团简介修改了
    /// </summary>
    public const string Legion_ModifyIntroduction = "Legion_ModifyIntroduction";
    /// <summary>
    /// 军团公告修改了
    /// </summary>
    public const string Legion_ModifyIntroductionNotice = "Legion_ModifyIntroductionNotice";

    /// <summary>
    /// 军团邀请消息
    /// </summary>
    public const string Legion_InvitationInfo = "Legion_InvitationInfo";

    /// <summary>
    /// 删除某项军团申请
    /// </summary>
    public const string Legion_RemoveApply = "Legion_RemoveApply";

    /// <summary>
    /// 删除某一请求帮助的军团
    /// </summary>
    public const string Legion_RemoveTimeHelpApply = "Legion_RemoveTimeHelpApply";
    /// <summary>
    /// 军团战报消息更新了
    /// </summary>
    public const string Legion_RecentWarNeedUpdate = "Legion_RecentWarNeedUpdate";
    /*****************************************聊天*******************************************/
    /// <summary>
    /// 收到私聊天消息
    /// </summary>
    public const string Chat_ReceiveMessages = "Chat_ReceiveMessages";


    /// <summary>
    /// 更新私聊天消息
    /// </summary>
    public const string Chat_RefreshMessages = "Chat_RefreshMessages";

    /// <summary>
    /// 通知玩家有新的私聊消息
    /// </summary>
    public const string Chat_NeedUpdate = "Chat_NeedUpdate";

    /// <summary>
    /// 收到军团聊天消息
    /// </summary>
    public const string Chat_ReceiveLegionChatMessages = "Chat_ReceiveLegionChatMessages";


    /// <summary>
    /// 更新军团聊天消息
    /// </summary>
    public const string Chat_RefreshLegionChatMessages = "Chat_RefreshLegionChatMessages";

    /// <summary>
    /// 通知玩家有新的军团聊天消息
    /// </summary>
    public const string Chat_NeedUpdateLegionChat = "Chat_NeedUpdateLegionChat";

    /*****************************************雉堞*************************************/

    /// <summary>
    /// 收到雉堞契约信息
    /// </summary>
    public const string Tower_ReceiveMessages = "Tower_ReceiveMessages";

    /// <summary>
    /// 雉堞解除契约完成
    /// </summary>
    public const string Tower_RemoveComplete = "Tower_RemoveComplete";

    /// <summary>
    /// 雉堞改变了契约
    /// </summary>
    public const string Tower_ChangeComplete = "Tower_ChangeComplete";

    /// <summary>
    /// 隐藏才能使用
    /// </summary>
    public const string Tower_UsePower = "Tower_UsePower";


    /*****************************************医院*************************************/

    /// <summary>
    /// 收到医院消息
    /// </summary>
    public const string Hospital_ReceiveMessages = "Hospital_ReceiveMessages";

    /// <summary>
    /// 医治完成
    /// </summary>
    public const string Treat_Complete = "Treat_Complete";

    /// <summary>
    /// 医院开始医治伤员
    /// </summary>
    public const string Treat_Begin = "Terat_Begin";

    /// <summary>
    /// 立即完成治疗
    /// </summary>
    public const string Treat_ImmediateComplete = "Treat_ImmediateComplete";

    /***************************************临时救助站************************************/
    public const string Tent_ReceiveMessages = "Tent_ReceiveMessages";

    /// <summary>
    /// 临时救助站治疗完成
    /// </summary>
    public const string Tent_Complete = "Tent_Complete";

    /// <summary>
    /// 自动完成临时救助站治疗完成
    /// </summary>
    public const string FreeTreat_Complete = "FreeTreat_Complete";

    /// <summary>
    /// 自动开始临时救助站治疗
    /// </summary>
    public const string FreeTreat_Begin = "FreeTreat_Begin";

    /***************************************志愿者************************************/
    /// <summary>
    /// 活力值改变
    /// </summary>
    public const string Staff_ActiveChange = "Staff_ActiveChange";

    /// <summary>
    /// 积分改变
    /// </summary>
    public const string Staff_IntegralChange = "Staff_IntegralChange";
    
    /// <summary>
    /// 活力值自动回复
    /// </summary>
    public const string Staff_ActiveRefresh = "Staff_ActiveRefresh";

    /// <summary>
    /// 宝箱已经打开
    /// </summary>
    public const string Staff_BoxOpened = "Staff_BoxOpened";

    /// <summary>
    /// 资源运输成功
    /// </summary>
    public const string Staff_Update_Transport = "Staff_Update_Transport";
    
    /*************************************统治增益系统 ***********************************************/

    /// <summary>
    /// 基地增益buff更新时间
    /// </summary>
    public const string BaseGain_RefreshBuffTime = "BaseGain_RefreshBuffTime";

    /// <summary>
    /// 基地增益buff更新
    /// </summary>
    public const string BaseGain_RefreshBuff = "BaseGain_RefreshBuff";

    /// <summary>
    /// 基地增益buff被移除
    /// </summary>
    public const string BaseGain_RemoveBuff = "BaseGain_RemoveBuff";


    /*************************************充值礼包折扣 ***********************************************/

    /// <summary>
    /// 获取折扣
    /// </summary>
    public const string Get_RechargeDiscount = "Get_RechargeDiscount";
    
    /*************************************活动 ***********************************************/
    /// <summary>
    /// 点击活动按钮
    /// </summary>
    public const string Click_MapBtn = "Click_MapBtn";

    /// <summary>
    /// Sent to hide the menu.
    /// </summary>
    public const string Hide_Menu = "Hide_Menu";
    /*************************************英雄 ***********************************************/
    /// <summary>
    /// 批量更新
    /// </summary>
    public const string Hero_BatchUpdate = "Hero_BatchUpdate";

    /// <summary>
    /// Sent when one hero's data is updated, unlike the batch update above.
    /// </summary>
    public const string Hero_InfoUpdate = "Hero_InfoUpdate";

    /// <summary>
    /// 新增英雄
    /// </summary>
    public const string Add_Hero = "Add_Hero";

    /// <summary>
    /// Sent when a hero levels up.
    /// </summary>
    public const string Hero_LevelUp = "Hero_LevelUp";

    /*************************************设置 ***********************************************/
    public const string Set_ChangeSound = "Set_ChangeSound";

    /************************地图*************************/
    /// <summary>
    /// 动态更新行军
    /// </summary>
    public const string March_Net_Update = "March_Net_Update";

    /// <summary>
    /// 获取奇迹相信
    /// </summary>
    public const string Map_GetMiracleInfo = "Map_GetMiracleInfo";

    /// <summary>
    /// 奇迹战争状态
    /// </summary>
    public const string Map_MiracleWarInfo = "Map_MiracleWarInfo";

    /// <summary>
    /// 更新奇迹积分信息
    /// </summary>
    public const string Map_MiracleIntegral = "Mao_MiracleIntegral";

    /// <summary>
    /// 奇迹争夺信息
    /// </summary>
    public const string Map_MiracleOccupy = "Map_MiracleOccupy";

    /// <summary>
    /// 军团之间的积分信息
    /// </summary>
    public const string Map_MiracleRank = "Map_MiracleRank";

    /// <summary>
    /// 玩家获取积分的排名
    /// </summary>
    public const string Map_MiracleRankRes = "Map_MiracleRankRes";

    /// <summary>
    /// 检查奇迹buff
    /// </summary>
    public const string Map_MiracleCheckBuf = "Map_MiracleCheckBuf";

    /// <summary>
    /// 刷新buff
    /// </summary>
    public const string Map_RefreshBufInfo = "Map_RefreshBufInfo";

    /// <summary>
    /// 获取积分
    /// </summary>
    public const string Map_GetIntegral = "Map_GetIntegral";

    /// <summary>
    /// 获取列表
    /// </summary>
    public const string Map_GetAttackList = "Map_GetAttackList";

    /// <summary>
    /// 更新要塞
    /// </summary>
    public const string Map_UpdateDefensePoint = "Map_UpdateDefensePoint";

    /// <summary>
    /// 行军消息
    /// </summary>
    public const string Map_Push_March = "Map_Push_March";
    /// <summary>
    /// 增加城市
    /// </summary>
    public const string Map_Push_Add_City = "Map_Push_Add_City";
    /// <summary>
    /// 移除城市
    /// </summary>
    public const string Map_Push_Remove_City = "Map_Push_Remove_City";
    /// <summary>
    /// 变更城市
    /// </summary>
    public const string Map_Push_Update_City = "Map_Push_Update_City";

    /// <summary>
    /// The string value keeps its own spelling, and listeners must use this constant rather than
    /// retyping it.
    /// </summary>
    public const string ScoutMcrch_Update = "ScoutMcrch_Update";

    /// <summary>
    /// 增加npc
    /// </summary>
    public const string Map_Push_Add_Npc = "Map_Push_Add_Npc";
    /// <summary>
    /// 移除npc
    /// </summary>
    public const string Map_Push_Remove_Npc = "Map_Push_Remove_Npc";

    /// <summary>
    /// 城市保护状态发生变化
    /// </summary>
    public const string Map_Push_Protection_Change = "Map_Push_Protection_Change";

    /// <summary>
    /// 部队驻防
    /// </summary>
    public const string Map_Push_Army_Stationed = "Map_Push_Army_Stationed";

    /// <summary>
    /// 更新行军消息
    /// </summary>
    public const string Map_Push_UpdateMarch = "Map_Push_UpdateMarch";

    /// <summary>
    /// Sent when a legion city is added to the map.
    /// </summary>
    public const string Map_Push_AddLegionCity = "Map_Push_AddLegionCity";

    /// <summary>
    /// Sent when a legion city is removed from the map.
    /// </summary>
    public const string Map_Push_RemoveLegionCity = "Map_Push_RemoveLegionCity";


    /// <summary>
    /// Sent to refresh NPCs on the map.
    /// </summary>
    public const string Map_Net_Refresh_Npc = "Map_Net_Refresh_Npc";

    /// <summary>
    /// 更新行军
    /// </summary>
    public const string Map_Net_UpdateMarch = "Map_Net_UpdateMarch";

    /// <summary>
    /// 侦查报告
    /// </summary>
    public const string Map_Net_ScoutMail = "Map_Net_ScoutMail";

    /// <summary>
    /// 地图末班寻路
    /// </summary>
    public const string Map_Net_GoToPosition = "Map_Net_GoToPosition";

    /// <summary>
    /// 去战斗位置
    /// </summary>
    public const string Map_Net_GoToFight = "Map_Net_GoToFight";

    /// <summary>
    /// 地图采集事件
    /// </summary>
    public const string Map_CollectEvent = "Map_CollectEvent";

    /// <summary>
    /// 路线寻路完成
    /// </summary>
    public const string Map_Line_Complete = "Map_Line_Complete";

    /// <summary>
    /// 地图移除菜单
    /// </summary>
    public const string Map_Remove_Menu = "Map_Remove_Menu";


    /// <summary>
    /// 悬赏小人完成
    /// </summary>
    public const string Map_Wanted_Complete = "Map_Wanted_Complete";

    /// <summary>
    /// 路线寻路刷新
    /// </summary>
    public const string Map_Line_Refresh = "Map_Line_Refresh";
    /// <summary>
    /// 聚焦指挥官
    /// </summary>
    public const string Legion_GetHeaderPosition = "Legion_GetHeaderPosition";


    /***********************活动***************************/

    /// <summary>
    /// 同步时间限制类活动
    /// </summary>
    public const string Activity_TimeLimit_Get = "Activity_TimeLimit_Get";

    /// <summary>
    /// Sent when a single common activity is updated.
    /// </summary>
    public const string Common_Activity_Update = "Common_Activity_Update";

    /// <summary>
    /// Sent when all common activities are updated at once.
    /// </summary>
    public const string Common_Activity_UpdateAll = "Common_Activity_UpdateAll";

    /// <summary>
    /// Sent when a timed gift is updated.
    /// </summary>
    public const string TimeGift_Update = "TimeGift_Update";

    /// <summary>
    /// Sent to close the pop-up window.
    /// </summary>
    public const string Close_PopWindow = "Close_PopWindow";

    /***********************8月23日更新**********************/
    /// <summary>
    /// 刷新限时活动的信息
    /// </summary>
    public const string Activity_TimeLimit_Update = "Activity_TimeLimit_Update";
    /// <summary>
    /// 世界BOSS
    /// </summary>
    public const string TimeLimit_WorldBoss_Get = "TimeLimit_WorldBoss_Get";
    /// <summary>
    /// 世界Boss再次请求伤害排名界面
    /// </summary>
    public const string TimeLimit_WorldBoss_GetRank = "TimeLimit_WorldBoss_GetRank";

    /// <summary>
    /// 从某个玩家的控制中移除城市
    /// </summary>
    public const string Map_Control_RemoveCity = "Map_Control_RemoveCity";

    /************************************ 第三方平台  ***********************************/
    /// <summary>
    /// 绑定账号成功
    /// </summary>
    public const string PlatForm_Bind = "PlatForm_Bind";
    /// <summary>
    /// 解绑账号
    /// </summary>
    public const string PlatForm_Relieve = "PlatForm_Relieve";
    /// <summary>
    /// 打开切换账号界面
    /// </summary>
    public const string PlatForm_Change = "PlatForm_Change";
    /// <summary>
    /// 登录成功
    /// </summary>
    public const string PlatForm_LoginComplete = "PlatForm_LoginComplete";
    /// <summary>
    /// SDK完成支付
    /// </summary>
    public const string TackEvent_PayComplete = "TackEvent_PayComplete";
    /// <summary>
    /// 账号登录成功
    /// </summary>
    public const string TackEvent_Login = "TackEvent_Login";

    /// <summary>
    /// Sent when a payment completes, separate from the SDK payment event above.
    /// </summary>
    public const string Pay_Complete = "Pay_Complete";

    /************************************ 充值  ***********************************/
    /// <summary>
    /// 玩家金币更新
    /// </summary>
    public const string Pay_GoldUpdate = "Pay_GoldUpdate";
    /// <summary>
    /// 获取玩家充值状态
    /// </summary>
    public const string Pay_GetGiftData = "Pay_GetGiftData";

    /// <summary>
    /// Sent when the bound platform account is updated.
    /// </summary>
    public const string PlatForm_Bind_Update = "PlatForm_Bind_Update";
    /// <summary>
    /// 地图行军寻路
    /// </summary>
    public const string Levels_Value_UpdateMarch = "Levels_Value_UpdateMarch";
    /// <summary>
    /// 切换语言
    /// </summary>
    public const string Change_Language = "Change_Language";
    /// <summary>
    /// 设置游戏背景音乐
    /// </summary>
    public const string Change_AudioState = "Change_AudioState";
    /// <summary>
    /// 设置游戏音效
    /// </summary>
    public const string Change_AudioEffects = "Change_AudioEffects";
    /// <summary>
    /// 行军请求
    /// </summary>
    public const string GotoMarch = "GotoMarch";
    /// <summary>
    /// 提示界面去侦查或去nagg城
    /// </summary>
    public const string Hint_Npc = "Hint_Npc";
    /// <summary>
    /// 消耗金币
    /// </summary>
    public const string Goods_SubGold = "Goods_SubGold";

    /// <summary>
    /// 获取轮盘信息
    /// </summary>
    public const string Get_GamblingInfo = "Get_GamblingInfo";
    /// <summary>
    /// 获取神秘卡牌信息
    /// </summary>
    public const string Get_MysteryPokerInfo = "Get_MysteryPokerInfo";
    /// <summary>
    /// 获取指定结果values
    /// </summary>
    public const string Get_RouletteSID = "Get_RouletteSID";
    /// <summary>
    /// 获取特殊宝箱
    /// </summary>
    public const string Get_SpecialBox = "Get_SpecialBox";
    /// <summary>
    /// 刷新神秘卡牌
    /// </summary>
    public const string UpdatePoker = "UpdatePoker";

    /// <summary>
    /// 完成轮盘抽奖
    /// </summary>
    public const string SuccessfulDraw = "SuccessfulDraw";

    /// <summary>
    /// 神秘卡牌预览
    /// </summary>
    public const string MysteryPokerPreview = "MysteryPokerPreview";

    /// <summary>
    /// 剩余轮数显示
    /// </summary>
    public const string StartTurn = "StartTurn";
    /// <summary>
    /// 限时任务进度刷新
    /// </summary>
    public const string TimeMissionRefresh = "TimeMissionRefresh";
    /// <summary>
    /// 排名信息刷新
    /// </summary>
    public const string Rank_Refresh = "Rank_Refresh";
    /// <summary>
    /// 类型排名信息刷新
    /// </summary>
    public const string TypeRank_Refresh = "TypeRank_Refresh";
    /// <summary>
    /// 成就信息刷新
    /// </summary>
    public const string AchievementRefresh = "AchievementRefresh";
    /// <summary>
    /// 成就奖励领取成功后更新
    /// </summary>
    public const string AchievementRecive = "AchievementRecive";
    /// <summary>
    /// 每日任务完成后更新
    /// </summary>
    public const string MissionRecived = "MissionRecived";
    /// <summary>
    /// 每日任务信息刷新
    /// </summary>
    public const string MissionRefresh = "MissionRefresh";
    /// <summary>
    /// 可领取的任务
    /// </summary>
    public const string GetNewMission = "GetNewMission";
    /// <summary>
    /// 推荐任务刷新
    /// </summary>
    public const string RecoMissionRefresh = "RecoMissionRefresh";
    /// <summary>
    /// 史事任务刷新
    /// </summary>
    public const string RefreshEpicMission = "RefreshEpicMission";
    /// <summary>
    /// 抢购获奖
    /// </summary>
    public const string FixedAwardRefresh = "FixedAwardRefresh";
    /// <summary>
    /// 抢购失败
    /// </summary>
    public const string FixedAwardError = "FixedAwardError";

    /// <summary>
    /// 限时活动信息刷新
    /// </summary>
    public const string FixedActivityRefresh = "FixedActivityRefresh";
    /// <summary>
    /// 奖池分数刷新
    /// </summary>
    public const string FixedActivityIntegralRefresh = "FixedActivityIntegralRefresh";
    /// <summary>
    /// 排行领奖后刷新
    /// </summary>
    public const string FixedActivityRankRefresh = "FixedActivityRankRefresh";

    /// <summary>
    /// 排行榜界面刷新
    /// </summary>
    public const string RankPageRefresh = "RankPageRefresh";
    
    /// <summary>
    /// Current chapter difficulty.
    /// </summary>
    public const string CurrentChapterDifficulty = "CurrentChapterDifficulty";
    /// <summary>
    /// Current chapter.
    /// </summary>
    public const string CurrentChapter = "CurrentChapter";
    /// <summary>
    /// Sent when chapter data is updated.
    /// </summary>
    public const string ChapterUpdate = "ChapterUpdate";

    /// <summary>
    /// Sent when the chapter move ends.
    /// </summary>
    public const string ChapterMoveOver = "ChapterMoveOver";
    /// <summary>
    /// Sent to close the award display.
    /// </summary>
    public const string CloseShowAward = "CloseShowAward";
    public const string CloseDialogueRole = "CloseDialogueRole";//关剧本

}
