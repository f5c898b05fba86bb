/// <summary>
/// A hero's talent: a skill row of the skill table that opens once the hero reaches
/// t_unlockQuality and then follows the hero's level. A halo talent adds to the whole army
/// (HeroManager.GetAllHaloStatusProperty), the others only to their hero.
/// </summary>
public class TalentSkill : HeroSkill
{
    //解锁需要的品质
    public readonly byte t_unlockQuality;

    //光环：1 - 全军生效 0 - 只对本英雄生效
    protected readonly byte t_halo;

    public bool IsUnlock { set; get; }

    public void SetLevel(byte level)
    {
        Level = level;
    }

    public bool IsHalo()
    {
        return t_halo == 1;
    }
}
