/// <summary>
/// 闯关任务条件类型（ChapterMissionCondition.type）
/// </summary>
public static class CONDITION_TYPE
{
    ///<summary>通关关卡</summary>
    public const byte CHECK_POINT = 1;
    ///<summary>金币</summary>
    public const byte GOLD = 2;
    ///<summary>玩家等级</summary>
    public const byte LEVEL = 3;
    ///<summary>人口</summary>
    public const byte PEOPLE = 4;
    ///<summary>军团等级</summary>
    public const byte LEGION_LEVEL = 5;
    ///<summary>建筑升级</summary>
    public const byte BUILD_UPGRADE = 6;
    ///<summary>英雄等级</summary>
    public const byte HERO_LEVEL = 7;
    ///<summary>英雄星级</summary>
    public const byte HERO_STAR = 8;
    ///<summary>英雄品阶</summary>
    public const byte HERO_QUALITY = 9;
    ///<summary>医院治疗士兵数量</summary>
    public const byte HOS_CURE_ARMY_NUM = 10;
    ///<summary>医院看护士兵数量</summary>
    public const byte HOS_TEND_ARMY_NUM = 11;
    ///<summary>医院看护士兵总数</summary>
    public const byte HOS_TEND_ALL_ARMY = 12;
    ///<summary>医院治疗士兵总数</summary>
    public const byte HOS_CURE_ALL_ARMY = 13;
    ///<summary>唤醒训练士兵数量</summary>
    public const byte TRAIN_WAKE_ARMY_NUM = 14;
    ///<summary>训练士兵数量</summary>
    public const byte TRAIN_ARMY_NUM = 15;
    ///<summary>训练士兵总数</summary>
    public const byte TRAIN_ALL_ARMY = 16;
    ///<summary>唤醒训练士兵总数</summary>
    public const byte TRAIN_WAKE_ALL_ARMY = 17;
    ///<summary>科技</summary>
    public const byte TECHNOLOGY = 18;
    ///<summary>城池PVP次数</summary>
    public const byte CITY_PVP_NUM = 19;
    ///<summary>限时活动次数</summary>
    public const byte TIME_TRIF_NUM = 20;
    ///<summary>黑市代币数量</summary>
    public const byte MILLIARY_BLACK_MARKET_COIN_NUM = 21;
}
