/*
 * Defines two config records: legion posts, each with a translated name, an icon and a long
 * jurisdiction value, and legion jurisdictions, each pairing a translated name with a code from
 * LegionJurisdiction.Value. Every Value member is a distinct power of two, so any set of
 * permissions fits in one long.
 */
using Core;

public class LegionPostFactory : ConfigFactory<LegionPostFactory>
{
}

///<summary>
///   <para>军团职位。</para>
///</summary>
public class LegionPost : BaseConfig<LegionPost, LegionPostFactory>
{
    /// <summary>
    /// A byte enum numbered 1 to 7. LegionMember defaults to Member and casts one raw byte from its
    /// Decode into this type.
    /// </summary>
    public enum Value : byte
    {
        ///<summary>
        ///<para>军团元帅。</para>
        ///</summary>
        Marshal = 1,

        ///<summary>
        ///<para>军团战教。</para>
        ///</summary>
        WarGuidance = 2,

        ///<summary>
        ///<para>军团内政官。</para>
        ///</summary>
        InteriorOfficer = 3,

        ///<summary>
        ///<para>军团科教。</para>
        ///</summary>
        TechGuidance = 4,

        ///<summary>
        ///<para>军团外交官。</para>
        ///</summary>
        Diplomat = 5,

        ///<summary>
        ///<para>军团财政官。</para>
        ///</summary>
        FinancialOfficer = 6,

        ///<summary>
        ///<para>普通团员。</para>
        ///</summary>
        Member = 7,
    }

    protected readonly string t_name;

    /// <summary>
    /// Held as a long, the same underlying type as LegionJurisdiction.Value.
    /// </summary>
    protected readonly long t_jurisdiction;

    protected readonly string t_icon;

    public string Name
    {
        get
        {
            // The text is not cached: each get builds the key "##" + t_name and translates it
            // again.
            return Language.Trans("##" + t_name);
        }
    }

    public long Jurisdiction
    {
        get
        {
            return this.t_jurisdiction;
        }
    }

    public string Icon
    {
        get
        {
            return this.t_icon;
        }
    }

}

///<summary>
///   <para>军团权限。</para>
///</summary>
public class LegionJurisdiction : BaseConfig<LegionJurisdiction, LegionJurisdictionFactory>
{
    /// <summary>
    /// Each bit stands alone, so a combination is a sum. For example, Invitation | LegionChat |
    /// ChangeFlag = 1 + 4 + 64 = 69, and (69 &amp; 4) != 0 shows that LegionChat is present.
    /// </summary>
    public enum Value : long
    {
        Invitation = 1L,
        ProcessingApplication = 2L,
        LegionChat = 4L,
        ChangeSuperemeCommander = 8L,
        OutOfLegion = 16L, // 0x0000000000000010
        ChangeLanguage = 32L, // 0x0000000000000020
        ChangeFlag = 64L, // 0x0000000000000040
        RecruitmentSwitch = 128L, // 0x0000000000000080
        KickingOutMembers = 256L, // 0x0000000000000100
        ChangePost = 512L, // 0x0000000000000200
        ChangeNotice = 1024L, // 0x0000000000000400
        AlternateSuperemeCommander = 2048L, // 0x0000000000000800
        ChangeLegionBase = 4096L, // 0x0000000000001000
        CrossServer = 8192L, // 0x0000000000002000
        SelectTech = 16384L, // 0x0000000000004000
        RegionalExpulsion = 32768L, // 0x0000000000008000
        BuyLegionNormalGoods = 65536L, // 0x0000000000010000
        BuyLegionSpecialGoods = 131072L, // 0x0000000000020000
        ResourceAssistance = 262144L, // 0x0000000000040000
        SoldierAssistance = 524288L, // 0x0000000000080000
        PayWages = 1048576L, // 0x0000000000100000
        SwitchWarBuff = 2097152L, // 0x0000000000200000
        SwitchinteriorBuff = 4194304L, // 0x0000000000400000
        SwitchTechBuff = 8388608L, // 0x0000000000800000
        SwitchdiplomacyBuff = 16777216L, // 0x0000000001000000
        SwitchfinanceBuff = 33554432L, // 0x0000000002000000
        GroupMail = 67108864L, // 0x0000000004000000
    }

    protected readonly string t_name;

    protected readonly long t_code;

    public string Name
    {
        get
        {
            return Language.Trans("##" + t_name);
        }
    }

    public Value Code
    {
        get
        {
            // The code is cast without any check, so a config code that adds up several bits gives
            // a combined value instead of one named member.
            return (Value)this.t_code;
        }
    }

}
