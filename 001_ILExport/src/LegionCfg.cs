/*
 * Holds the legion rule values as static data: name and short-name length bounds, creation and
 * donation costs, donation and tech timing, wage ratio caps, a daily honor limit and a change
 * flag. Each value starts from a built-in default in the fields at the end of the class and is
 * replaced when Init reads the matching common config entry. Code that reads the properties before
 * Init has run gets those defaults. Init queries the common config by id directly, so it must run
 * after that table can be looked up. The properties are read-only, and only Init writes the
 * backing fields.
 */
using Core;
using UnityEngine;
using UnityEngine.Events;
using System.Runtime.CompilerServices;

public class LegionCfg
{
    /// <summary>
    /// Read-only views of the backing fields; each returns its default until Init overwrites it.
    /// </summary>
    public static int LegionNameMaxLength { get { return _legionNameMaxLength; } }
    public static int LegionNameMinLength { get { return _legionNameMinLength; } }

    public static int LegionShortNameMaxLength { get { return _legionShortNameMaxLength; } }
    public static int LegionShortNameMinLength { get { return _legionShortNameMinLength; } }

    /// <summary>
    /// Read from config id 204 by Init, with 100 as the value before that.
    /// </summary>
    public static int LegionGoldCostForCreate { get { return _legionGoldCostForCreate; } }

    public static int LegionIntroductionMaxLength { get { return _legionIntroductionMaxLength; } }

    public static int LegionMailMaxLength { get { return _legionMailMaxLength; } }

    /// <summary>
    /// Stored as ushort and parsed with ushort.Parse, so the config text must be a whole number
    /// from 0 to 65535 or Init throws.
    /// </summary>
    public static ushort LegionDonationPropSid { get { return _legionDonationPropSid; } }

    public static int LegionGoldDonationCost { get { return _legionGoldDonationCost; } }

    public static ushort LegionTechTreePositionRootSid { get { return _legionTechTreePositionRootSid; } }

    public static int LegionDonationPropMaxCount { get { return _legionDonationPropMaxCount; } }

    /// <summary>
    /// The interval, in the units of ServerDateSync.ServerUTC, that GetPropDonationInfo multiplies
    /// by LegionDonationPropMaxCount to get the full recovery time.
    /// </summary>
    public static int LegionTechReplayOnePointInterval { get { return _legionTechReplayOnePointInterval; } }

    public static int LegionWagesMarshalMaxRatio { get { return _legionWagesMarshalMaxRatio; } }
    public static int LegionWagesPostedMaxRatio { get { return _legionWagesPostedMaxRatio; } }
    public static int LegionWagesMemberMaxRatio { get { return _legionWagesMemberMaxRatio; } }

    /// <summary>
    /// Unlike the others, these are writable public fields with no backing field; Init never sets
    /// them, so they keep 10 and 180 unless other code assigns them.
    /// </summary>
    public static int LegionTimeHelpListUpdateMinInterval = 10;
    public static int LegionTimeHelpListUpdateMaxInterval = 180;

    public static int LegionHonorPerDayGetedLimit { get { return _legionHonorPerDayGetedLimit; } }

    public static int LegionChangeFlag { get { return _legionChangeFlag; } }

    /// <summary>
    /// Loads every value from the common config by fixed id, parsing each entry's subDatas text.
    /// int.Parse and ushort.Parse throw on text that is null, not a number or out of range. A throw
    /// stops Init part way, leaving the fields already assigned updated and the rest at their
    /// defaults.
    /// </summary>
    public static void Init()
    {
        _legionNameMaxLength = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(200).subDatas);
        _legionNameMinLength = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(201).subDatas);

        _legionShortNameMaxLength = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(202).subDatas);
        _legionShortNameMinLength = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(203).subDatas);

        _legionGoldCostForCreate = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(204).subDatas);

        _legionIntroductionMaxLength = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(205).subDatas);

        _legionMailMaxLength = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(206).subDatas);

        _legionDonationPropSid = ushort.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(207).subDatas);

        _legionGoldDonationCost = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(208).subDatas);

        _legionTechTreePositionRootSid = ushort.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(209).subDatas);

        _legionDonationPropMaxCount = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(210).subDatas);

        _legionTechReplayOnePointInterval = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(211).subDatas);
        //222
        _legionWagesMarshalMaxRatio = ushort.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(222).subDatas);
        //223
        _legionWagesPostedMaxRatio = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(223).subDatas);
        //224
        _legionWagesMemberMaxRatio = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(224).subDatas);
        //HonorPerDayGetedLimit
        _legionHonorPerDayGetedLimit = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(225).subDatas);
        //LegionChangeFlag
        _legionChangeFlag = int.Parse(BaseConfig<CommonConfig, CommonConfigFactory>.GetConfig(228).subDatas);
        // Logs through the properties, so the output shows exactly what callers will read.
        Debug.Log("Load Legion cfg complete => "+
            string.Format("\n\t{0}:{1}", "LegionNameMaxLength", LegionNameMaxLength)+
            string.Format("\n\t{0}:{1}", "LegionNameMinLength", LegionNameMinLength)+
            string.Format("\n\t{0}:{1}", "LegionShortNameMaxLength", LegionShortNameMaxLength)+
            string.Format("\n\t{0}:{1}", "LegionShortNameMinLength", LegionShortNameMinLength)+
            string.Format("\n\t{0}:{1}", "LegionGoldCostForCreate", LegionGoldCostForCreate)+
            string.Format("\n\t{0}:{1}", "LegionIntroductionMaxLength", LegionIntroductionMaxLength)+
            string.Format("\n\t{0}:{1}", "LegionMailMaxLength", LegionMailMaxLength)+
            string.Format("\n\t{0}:{1}", "LegionDonationPropSid", LegionDonationPropSid) +
            string.Format("\n\t{0}:{1}", "LegionGoldDonationCost", LegionGoldDonationCost) +
            string.Format("\n\t{0}:{1}", "LegionTechTreePositionRootSid", LegionTechTreePositionRootSid) +
            string.Format("\n\t{0}:{1}", "LegionDonationPropMaxCount", LegionDonationPropMaxCount) +
            string.Format("\n\t{0}:{1}", "LegionTechReplayOnePointInterval", LegionTechReplayOnePointInterval) +
            string.Format("\n\t{0}:{1}", "LegionWagesMarshalMaxRatio", LegionWagesMarshalMaxRatio) +
            string.Format("\n\t{0}:{1}", "LegionWagesPostedMaxRatio", LegionWagesPostedMaxRatio) +
            string.Format("\n\t{0}:{1}", "LegionWagesMemberMaxRatio", LegionWagesMemberMaxRatio) +
            string.Format("\n\t{0}:{1}", "LegionHonorPerDayGetedLimit", LegionHonorPerDayGetedLimit)
            );
    }

    /// <summary>
    /// Defaults used until Init runs; Init overwrites every field from here to the end of the
    /// class.
    /// </summary>
    private static int _legionNameMaxLength = 12;
    private static int _legionNameMinLength = 3;

    private static int _legionShortNameMaxLength = 12;
    private static int _legionShortNameMinLength = 3;

    private static int _legionGoldCostForCreate = 100;

    private static int _legionIntroductionMaxLength = 300;

    private static int _legionMailMaxLength = 300;

    private static ushort _legionDonationPropSid = 0;

    private static int _legionGoldDonationCost = 100;

    /// <summary>
    /// Protected rather than private, so a derived class can read or change these defaults.
    /// </summary>
    protected static ushort _legionTechTreePositionRootSid = 1;
    protected static int _legionDonationPropMaxCount = 10;
    protected static int _legionTechReplayOnePointInterval = 20;
    protected static int _legionWagesMarshalMaxRatio = 30;
    protected static int _legionWagesPostedMaxRatio = 50;
    protected static int _legionWagesMemberMaxRatio = 60;
    protected static int _legionHonorPerDayGetedLimit = 1000;
    private static int _legionChangeFlag = 100;
}
