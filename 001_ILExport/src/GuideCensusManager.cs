using Core;

using LitJson;

/// <summary>
/// 新手引导统计管理类
/// </summary>
public class GuideCensusManager
{
    /// <summary>
    /// 新手引导统计存储KEY
    /// </summary>
    private const string GUIDE_CENSUS_KEY = "GUIDE_CENSUS_KEY";

    /// <summary>
    /// Each flag stays 1 until SaveStep records its milestone, then becomes 0. SendCensus reports a
    /// milestone only while its flag is 1.
    /// </summary>
    private byte isFirstMap = 1;
    private byte isFirstSearchMap = 1;
    private byte isFirestJoinLegion = 1;
    private byte isFirstPay = 1;
    private byte isFirstGift = 1;
    private byte isFirstActive = 1;
    private byte isFirstWelfare = 1;
    /// <summary>
    /// Holds the last tutorial step passed to SaveStep. Tutorial steps at or below it are not
    /// reported.
    /// </summary>
    private int gensusStep = 0;

    /// <summary>
    /// 游戏加载完毕
    /// </summary>
    public const ushort LoadGame = 1;
    /// <summary>
    /// 进入主场景
    /// </summary>
    public const ushort EnterCity = 2;
    /// <summary>
    /// 对话开始
    /// </summary>
    public const ushort EnterCityTalk = 3;
    /// <summary>
    /// 伐木场对话
    /// </summary>
    public const ushort BuildWoodTalk = 4;
    /// <summary>
    /// 空白区域点击
    /// </summary>
    public const ushort ClickSpace = 5;
    /// <summary>
    /// 建造伐木场
    /// </summary>
    public const ushort BuildWood = 6;
    /// <summary>
    /// 兵营对话
    /// </summary>
    public const ushort FireLockTalk = 7;
    /// <summary>
    /// 兵营解锁
    /// </summary>
    public const ushort FireLockUnlock = 8;
    /// <summary>
    /// 进入兵营
    /// </summary>
    public const ushort FireLockEnter = 9;
    /// <summary>
    /// 训练
    /// </summary>
    public const ushort FireLockTrain = 10;
    /// <summary>
    /// 资源不足弹出
    /// </summary>
    public const ushort FireLockGoldOver = 11;
    /// <summary>
    /// 获取兵营
    /// </summary>
    public const ushort GetFireLock = 12;
    /// <summary>
    /// 屠龙
    /// </summary>
    public const ushort ToulonTalk = 13;
    /// <summary>
    /// 点击战神像
    /// </summary>
    public const ushort WarStatueClick = 14;
    /// <summary>
    /// 战神像上阵
    /// </summary>
    public const ushort WarStatueTalk = 15;
    /// <summary>
    /// 战神像上阵
    /// </summary>
    public const ushort WarStatueFirst = 16;
    /// <summary>
    /// 战神像上阵
    /// </summary>
    public const ushort WarStatueFirstTalk = 17;
    /// <summary>
    /// 战神像
    /// </summary>
    public const ushort WarStatueFirstFirst = 18;
    /// <summary>
    /// 战神像
    /// </summary>
    public const ushort WarStatueFirstFirstTalk = 19;
    /// <summary>
    /// 战神像
    /// </summary>
    public const ushort WarStatueFirstFirstAttack = 20;
    /// <summary>
    /// 配将界面进入
    /// </summary>
    public const ushort FormationClick = 21;
    /// <summary>
    /// 上阵武将
    /// </summary>
    public const ushort FormationHero = 22;
    /// <summary>
    /// 上阵一键统御
    /// </summary>
    public const ushort FormationMaxPower = 23;
    /// <summary>
    /// 点击确定
    /// </summary>
    public const ushort FormationSure = 24;
    /// <summary>
    /// 点击开战
    /// </summary>
    public const ushort FormationAttack = 25;
    /// <summary>
    /// 战斗结束
    /// </summary>
    public const ushort WarOverTalk = 26;
    /// <summary>
    /// 点击返会场景
    /// </summary>
    public const ushort WarBackMain = 27;
    /// <summary>
    /// 点击武将升级
    /// </summary>
    public const ushort UpCityTalk = 28;
    /// <summary>
    /// 武将升级界面
    /// </summary>
    public const ushort UpCityClick = 29;
    /// <summary>
    /// 武将升级完成
    /// </summary>
    public const ushort UpCityFreeOver = 30;
    /// <summary>
    /// 武将升级完成对话
    /// </summary>
    public const ushort UpCityFreeOverTalk = 31;
    /// <summary>
    /// 进入戏楼
    /// </summary>
    public const ushort OperaHouseClick = 32;
    /// <summary>
    /// 点击戏楼提示屏蔽对话
    /// </summary>
    public const ushort OperaHouseTalk = 33;

    /// <summary>
    /// 伶人选角界面
    /// </summary>
    public const ushort OperaHouseStart = 34;
    /// <summary>
    /// 伶人选角
    /// </summary>
    public const ushort OperaHouseStartTalk = 35;
    /// <summary>
    /// 选伶人
    /// </summary>
    public const ushort OperaHouseGamb = 36;
    /// <summary>
    /// 选角
    /// </summary>
    public const ushort OperaHouseGambTalk = 37;

    /// <summary>
    /// 跳转换装文本
    /// </summary>
    public const ushort OperaHouseChange = 38;
    /// <summary>
    /// 穿衣服
    /// </summary>
    public const ushort OperaHouseClothes = 39;
    /// <summary>
    /// 换装成功
    /// </summary>
    public const ushort OperaHouseClothesSure = 40;
    /// <summary>
    /// 换装成功
    /// </summary>
    public const ushort OperaHouseClothesTalk = 41;
    /// <summary>
    /// 选角返会场景
    /// </summary>
    public const ushort OperaHouseBackCity = 42;
    /// <summary>
    /// 返会对话
    /// </summary>
    public const ushort OperaHouseBackCityTalk = 43;
    /// <summary>
    /// 任务完成
    /// </summary>
    public const ushort TaskClick = 44;

    /// <summary>
    /// 第一次点击世界
    /// </summary>
    public const ushort FirstMap = 101;
    /// <summary>
    /// 第一次搜索野外
    /// </summary>
    public const ushort FirstSearchMap = 102;
    /// <summary>
    /// 第一次加入军团
    /// </summary>
    public const ushort FirestJoinLegion = 103;
    /// <summary>
    /// 第一次进入首充界面
    /// </summary>
    public const ushort FirstPay = 104;
    /// <summary>
    /// 第一次进入礼包界面
    /// </summary>
    public const ushort FirstGift = 105;
    /// <summary>
    /// 第一次进入活动界面
    /// </summary>
    public const ushort FirstActive = 106;
    /// <summary>
    /// 第一次进入福利界面
    /// </summary>
    public const ushort FirstWelfare = 107;

   
  

    /// <summary>
    /// Restores saved flags and step, then reports EnterCity. With no stored entry the defaults
    /// apply: every milestone flag is 1 and the step is 0, so all can still be reported.
    /// </summary>
    public void Init()
    {
        if (LocalUserData.Instance.ContainsKey(GUIDE_CENSUS_KEY))
        {
            JsonData data = LocalUserData.Instance.GetPlayerJsonData(GUIDE_CENSUS_KEY);
            // Each value is cast through int because it is stored as a JSON int. SaveStep always
            // writes all eight keys, so each is present whenever the entry exists.
            isFirstMap = (byte)(int)data["isFirstMap"];
            isFirstSearchMap = (byte)(int)data["isFirstSearchMap"];
            isFirestJoinLegion = (byte)(int)data["isFirestJoinLegion"];
            isFirstPay = (byte)(int)data["isFirstPay"];
            isFirstGift = (byte)(int)data["isFirstGift"];
            isFirstActive = (byte)(int)data["isFirstActive"];
            isFirstWelfare = (byte)(int)data["isFirstWelfare"];
            gensusStep = (int)data["gensusStep"];
        }
        // Runs on every Init, but is only sent while the saved step is below EnterCity (2).
        SendCensus(GuideCensusManager.EnterCity);
    }

    /// <summary>
    /// Reports a step; the request records it (SaveStep) once the server has it, and until then
    /// the same step can be reported again. Steps up to 100 are tutorial steps compared with gensusStep; each step above
    /// 100 is a one-time milestone with its own flag.
    /// </summary>
    public void SendCensus(ushort step)
    {
        bool isSend = false;

        if (step <= 100)
        {
            // Only steps past the saved one are sent, and none while UnEnable is set. For example,
            // with 10 saved, step 10 is skipped and step 11 is sent.
            if (gensusStep < step && !GuideTriggerControl.Instance.UnEnable)
            {
                isSend = true;
            }
        }
        else
        {
            switch (step)
            {
                case GuideCensusManager.FirstMap:
                    isSend = isFirstMap > 0;
                    break;
                case GuideCensusManager.FirstSearchMap:
                    isSend = isFirstSearchMap > 0;
                    break;
                case GuideCensusManager.FirestJoinLegion:
                    isSend = isFirestJoinLegion > 0;
                    break;
                case GuideCensusManager.FirstPay:
                    isSend = isFirstPay > 0;
                    break;
                case GuideCensusManager.FirstGift:
                    isSend = isFirstGift > 0;
                    break;
                case GuideCensusManager.FirstActive:
                    isSend = isFirstActive > 0;
                    break;
                case GuideCensusManager.FirstWelfare:
                    isSend = isFirstWelfare > 0;
                    break;
                // Values above 100 that are not listed leave isSend false, so they are never
                // reported.
                default:
                    break;
            }
        }

        if (isSend)
        {
            new NetGuideCensus(step).Exec();
        }
    }

    /// <summary>
    /// Records a step and persists the whole state. A tutorial step overwrites gensusStep even when
    /// it is lower than the saved one, which lets later steps be reported again.
    /// </summary>
    public void SaveStep(ushort step)
    {
        if (step <= 100)
        {
            gensusStep = step;
        }
        else
        {
            switch (step)
            {
                case GuideCensusManager.FirstMap:
                    isFirstMap = 0;
                    break;
                case GuideCensusManager.FirstSearchMap:
                    isFirstSearchMap = 0;
                    break;
                case GuideCensusManager.FirestJoinLegion:
                    isFirestJoinLegion = 0;
                    break;
                case GuideCensusManager.FirstPay:
                    isFirstPay = 0;
                    break;
                case GuideCensusManager.FirstGift:
                    isFirstGift = 0;
                    break;
                case GuideCensusManager.FirstActive:
                    isFirstActive = 0;
                    break;
                case GuideCensusManager.FirstWelfare:
                    isFirstWelfare = 0;
                    break;
                default:
                    break;
            }
        }

        // All eight values are rewritten each time, so the stored entry stays complete for Init.
        JsonData pdata = new JsonData()
        {
            ["isFirstMap"] = (int)isFirstMap,
            ["isFirstSearchMap"] = (int)isFirstSearchMap,
            ["isFirestJoinLegion"] = (int)isFirestJoinLegion,
            ["isFirstPay"] = (int)isFirstPay,
            ["isFirstGift"] = (int)isFirstGift,
            ["isFirstActive"] = (int)isFirstActive,
            ["isFirstWelfare"] = (int)isFirstWelfare,
            ["gensusStep"] = gensusStep,
        };
        LocalUserData.Instance.SavePlayerData(GUIDE_CENSUS_KEY, pdata, false);
    }
}
