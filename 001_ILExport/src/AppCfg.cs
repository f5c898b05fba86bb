/*
 * Holds client settings that are loaded outside the general config module, as static fields behind
 * read-only properties filled in two separate steps. Decode takes a JSON object and sets the
 * service URLs, download links, channel id, ping interval, head-photo limits and a list of
 * language ids, deriving one URL from another when a key is missing. Add later overwrites the
 * name, chat and source-building limits by parsing entries from CommonConfig. A property read
 * before its step has run returns the initial default shown on its field. Both steps end by
 * writing the loaded values to the Unity log.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 客户端需要特殊加载的那部分配置,由于生命周期的问题,这部分配置不放到GameConfig模块进行统一管理
/// </summary>
public class AppCfg
{
    //本地的一部分配置

    private static string _updateCheckUrl = null; //服务器状态更新地址
    /// <summary>
    /// Each property only returns its field, and the fields are written solely by Decode and Add,
    /// so values read before those run are the initializers given here.
    /// </summary>
    public static string UpdateCheckUrl { get { return _updateCheckUrl; } }

    private static string _serverInfoGetUrl = null; //客户端连接Login Server地址
    public static string ServerInfoGetUrl { get { return _serverInfoGetUrl; } }

    private static string _resUpdateUrl = null; //资源更新的地址,根据新旧版本动态构造相应的URL
    public static string ResUpdateUrl { get { return _resUpdateUrl; } }

    private static string _logSubmissionUrl = null; // 日志提交到Server的地址
    public static string LogSubmissionUrl { get { return _logSubmissionUrl; } }


    private static string _distributionChannelId = null; //分发渠道标识
    public static string DistributionChannelId { get { return _distributionChannelId; } }

    private static string _appDownloadUrl_ios = null; //app下载地址
    public static string AppDownloadUrl_ios { get { return _appDownloadUrl_ios; } }

    private static string _appDownloadUrl_andorid = null; //app下载地址
    public static string AppDownloadUrl_android { get { return _appDownloadUrl_andorid; } }

    /// <summary>
    /// The default of 5 seconds holds until Decode replaces it from the PingIntervalSec key.
    /// </summary>
    private static float _pingIntervalSec = 5; //多少秒ping一次服务器
    public static float PingIntervalSec { get { return _pingIntervalSec; } }

    private static int _playerHeadPhotoSize = 52;        //玩家头像从资源服务器请求头像的大小
    public static int PlayerHeadPhotoSize { get { return _playerHeadPhotoSize; } }

    private static string _aliyunEndpoint = "";          //玩家头像信任服务器地址域名
    public static string AliyunEndpoint { get { return _aliyunEndpoint; } }

    private static string _aliyunBucketName = "";        //玩家临时头像访问Bucket名
    public static string AliyunBucketName { get { return _aliyunBucketName; } }

    private static int _maxDownloadForHeadPhotoAtSameTime = 4;        //其他玩家拉取头像最大同时拉取数量
    public static int MaxDownloadForHeadPhotoAtSameTime { get { return _maxDownloadForHeadPhotoAtSameTime; } }


    /// <summary>
    /// Both head-photo intervals default to 0 until Decode reads them.
    /// </summary>
    private static int _secondForUpdateOtherHeadPhoto = 0;        //更新其他玩家头像的间隔
    public static int SecondForUpdateOtherHeadPhoto { get { return _secondForUpdateOtherHeadPhoto; } }


    private static int _secondForRetryDownloadHeadPhoto = 0;        //下载头像失败重试间隔
    public static int SecondForRetryDownloadHeadPhoto { get { return _secondForRetryDownloadHeadPhoto; } }

    /// <summary>
    /// The fields from here down keep their defaults until Add copies them from CommonConfig.
    /// </summary>
    private static int _playerNameMinLength = 2;          //玩家昵称长度下限(汉字算2个字符)
    public static int PlayerNameMinLength { get { return _playerNameMinLength; } }

    private static int _playerNameMaxLength = 16;          //玩家昵称长度上限
    public static int PlayerNameMaxLength { get { return _playerNameMaxLength; } }

    private static int _sourceBuildingCollectInterval = 600;//原矿收集间隔s
    public static int SourceBuildingCollectInterval { get { return _sourceBuildingCollectInterval; } }

    private static int _chatMessageMaxLength = 60;         //聊天发言长度
    public static int ChatMessageMaxLength { get { return _chatMessageMaxLength; } }

    private static ushort _modifyNamePropSid = 2245;        //玩家改名需要消耗的道具

    public static ushort ModifyNamePropSid { get { return _modifyNamePropSid; } }

    private static int _sourceBuildingMaxCountPerType = 5;  //一个军团某种矿厂的最大建造数量
    public static int SourceBuildingMaxCountPerType { get { return _sourceBuildingMaxCountPerType; } }

    private static string[] _excessiveTipLangSids = null; //过多刷新提醒的语言配置ID
    public static string[] ExcessiveTipLangSids { get { return _excessiveTipLangSids; } }

    /// <summary>
    /// 解析数据
    /// </summary>
    /// <param name="json"></param>
    public static void Decode(JsonData json)
    {
        // UpdateCheckUrl must be present: it is cast straight to string and, if ServerInfoGetUrl
        // is absent, it is also reused below.
        _updateCheckUrl = (string)json["UpdateCheckUrl"];

        JsonData jd;
        if (json.TryGet("ServerInfoGetUrl", out jd))
        {
            _serverInfoGetUrl = (string)jd;
        }
        else
        {
            // Without a ServerInfoGetUrl key, the one configured URL serves both roles. It becomes
            // the server-info URL unchanged, and the update-check URL is rebuilt by replacing
            // every "verify" with "version", so a path ending in verify now ends in version. A URL
            // that contains no "verify" stays the same for both.
            _serverInfoGetUrl = _updateCheckUrl;
            _updateCheckUrl = _updateCheckUrl.Replace("verify", "version");
        }

        _resUpdateUrl = (string)json["ResUpdateUrl"];
        _logSubmissionUrl = (string)json["LogSubmissionUrl"];
        _distributionChannelId = (string)json["DistributionChannelId"];

        _appDownloadUrl_ios = (string)json["AppDownloadUrl_ios"];
        _appDownloadUrl_andorid = (string)json["AppDownloadUrl_android"];
        // The ping interval is read as a long and widened to float.
        _pingIntervalSec = (long)json["PingIntervalSec"];
        _playerHeadPhotoSize = (int)json["PlayerHeadPhotoSize"];
        _aliyunEndpoint = (string)json["AliyunEndpoint"];
        _aliyunBucketName = (string)json["AliyunBucketName"];
        _maxDownloadForHeadPhotoAtSameTime = (int)json["MaxDownloadForHeadPhotoAtSameTime"];
        _secondForUpdateOtherHeadPhoto = (int)json["SecondForUpdateOtherHeadPhoto"];
        _secondForRetryDownloadHeadPhoto = (int)json["SecondForRetryDownloadHeadPhoto"];
        // The comma-separated list is split without trimming, so "a, b" yields "a" and " b", and
        // an empty string yields one empty entry.
        _excessiveTipLangSids = ((string)json["ExcessiveTipLangSids"]).Split(',');

        // Writes each decoded value on its own tab-indented line.
        Debug.Log("Load cfg complete => "
    + string.Format("\n\t{0}:{1}", "UpdateCheckUrl", UpdateCheckUrl)
    + string.Format("\n\t{0}:{1}", "ServerInfoGetUrl", ServerInfoGetUrl)
    + string.Format("\n\t{0}:{1}", "ResUpdateUrl", ResUpdateUrl)
    + string.Format("\n\t{0}:{1}", "DistributionChannelId", DistributionChannelId)
    + string.Format("\n\t{0}:{1}", "AppDownloadUrl_ios", AppDownloadUrl_ios)
    + string.Format("\n\t{0}:{1}", "AppDownloadUrl_android", AppDownloadUrl_android)
    + string.Format("\n\t{0}:{1}", "PingIntervalSec", PingIntervalSec)
    + string.Format("\n\t{0}:{1}", "PlayerHeadPhotoSize", PlayerHeadPhotoSize)
    + string.Format("\n\t{0}:{1}", "AliyunEndpoint", AliyunEndpoint)
    + string.Format("\n\t{0}:{1}", "AliyunBucketName", AliyunBucketName)
    + string.Format("\n\t{0}:{1}", "MaxDownloadForHeadPhotoAtSameTime", MaxDownloadForHeadPhotoAtSameTime)
    + string.Format("\n\t{0}:{1}", "SecondForUpdateOtherHeadPhoto", SecondForUpdateOtherHeadPhoto)
    + string.Format("\n\t{0}:{1}", "SecondForRetryDownloadHeadPhoto", SecondForRetryDownloadHeadPhoto)
    + string.Format("\n\t{0}:{1}", "ExcessiveTipLangSids", ExcessiveTipLangSids));
    }

    /// <summary>
    /// 拉取原来在服务器的常量配置
    /// </summary>
    public static void Add()
    {
        // Add must run after CommonConfig holds these entries. Each subDatas string is parsed as a
        // plain number, and the parse throws on non-numeric text; ushort.Parse also throws above
        // 65535. When a parse throws, the fields assigned earlier in this method stay changed.
        _playerNameMaxLength = int.Parse(CommonConfig.GetConfig(CommonCfgType.PLAYER_NAME_MAX_CHAR_COUNT).subDatas);
        _playerNameMinLength = int.Parse(CommonConfig.GetConfig(CommonCfgType.PLAYER_NAME_MIN_CHAR_COUNT).subDatas);
        _sourceBuildingCollectInterval = int.Parse(CommonConfig.GetConfig(CommonCfgType.SOURCE_BUILDING_COLLECT_INTERVAL).subDatas);
        _chatMessageMaxLength = int.Parse(CommonConfig.GetConfig(CommonCfgType.CHAT_MESSAGE_MAX_CHAR_COUNT).subDatas);
        _modifyNamePropSid = ushort.Parse(CommonConfig.GetConfig(CommonCfgType.MODIFY_NAME_PROP_SID).subDatas);
        _sourceBuildingMaxCountPerType = int.Parse(CommonConfig.GetConfig(CommonCfgType.SOURCE_BUILDING_MAX_COUNT_PER_TYPE).subDatas);

        Debug.Log("Add cfg complete => "
    + string.Format("\n\t{0}:{1}", "PlayerNameMinLength", PlayerNameMinLength)
    + string.Format("\n\t{0}:{1}", "PlayerNameMaxLength", PlayerNameMaxLength)
    + string.Format("\n\t{0}:{1}", "SourceBuildingCollectInterval", SourceBuildingCollectInterval)
    + string.Format("\n\t{0}:{1}", "ChatMessageMaxLength", ChatMessageMaxLength)
    + string.Format("\n\t{0}:{1}", "ModifyNamePropSid", ModifyNamePropSid));
    } 
}
