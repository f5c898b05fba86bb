/*
 * Decodes the update-check JSON into an update level, per-platform download links and a new
 * version string. Decode reads the required "forceUpdate" integer first, and that level decides
 * which optional fields are read: the links only for Suggest or Must, and the version only when
 * the level is not Must. Decode fills this instance in place and returns it, so it can be chained
 * after construction.
 */
using LitJson;

/// <summary>
/// 获取游戏版本信息的返回
/// </summary>
public class GameVersionResponse
{
    /// <summary>
    /// 强制更新等级
    /// </summary>
    public enum ForceUpdateLevel
    {
        /// <summary>
        /// 不强制更新
        /// </summary>
        No = 0,

        /// <summary>
        /// 建议更新（可关闭）
        /// </summary>
        Suggest = 1,

        /// <summary>
        /// 强制更新（不能关闭）
        /// </summary>
        Must = 2
    }

    /// <summary>
    /// 强制更新等级
    /// </summary>
    public ForceUpdateLevel UpdateLevel { get; private set; }

    /// <summary>
    /// Assigned only when the level is Suggest or Must; for No they keep their earlier values,
    /// which are null on a new instance.
    /// </summary>
    public string AppDownloadUrl_ios { get; private set; }
    public string AppDownloadUrl_android { get; private set; }

    /// <summary>
    /// 新版本号
    /// </summary>
    public string NewVersion { get; private set; }

    public GameVersionResponse Decode(JsonData json)
    {
        // The integer is cast without range checks; a value such as 3 matches neither Must nor
        // Suggest, so no links are read but newVersion is.
        UpdateLevel = (ForceUpdateLevel)(int)json["forceUpdate"];
        if (UpdateLevel == ForceUpdateLevel.Must || UpdateLevel == ForceUpdateLevel.Suggest)
        {
            JsonData reslution;
            if (json.TryGet("updateUrl_ios", out reslution))
            {
                AppDownloadUrl_ios = (string)reslution;
            }
            else
            {
                AppDownloadUrl_ios = null;
            }
            if (json.TryGet("updateUrl_android", out reslution))
            {
                AppDownloadUrl_android = (string)reslution;
            }
            else
            {
                AppDownloadUrl_android = null;
            }
        }
        // Must clears NewVersion even when the JSON contains newVersion.
        if (UpdateLevel == ForceUpdateLevel.Must)
        {
            NewVersion = null;
        }
        else
        {
            JsonData version;
            if (json.TryGet("newVersion", out version))
            {
                NewVersion = (string)version;
            }
            else
            {
                NewVersion = null;
            }
        }
        return this;
    }
}
