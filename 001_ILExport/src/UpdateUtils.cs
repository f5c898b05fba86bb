/*
 * Builds the query URLs used by the update flow and compares dotted version strings. The check and
 * server-info URLs encode the platform as 1 for Android, 2 for iPhone and 0 for anything else.
 * Every URL ends with a random v value, so each request has a distinct query string. The resource
 * URLs join the configured base, a version folder from FolderNameGenerate and a platform folder
 * picked from PlatformsFolderName.
 */
using UnityEngine;
using Core;

public class UpdateUtils
{

    /// <summary>
    /// Indexed by the integer value of Application.platform, so the entry order must follow the
    /// RuntimePlatform enum. A platform value past the last entry throws IndexOutOfRangeException.
    /// </summary>
    public readonly static string[] PlatformsFolderName={
                        "Other",
                        "IOS",
                        "Windows" ,
                        "Web" ,
                        "Other",
                        "Web",
                        "Other",
                        "Windows",
                        "IOS",
                        "Other",
                        "Windows",
                        "Android",
                        "Other",
                        "Android",
                        "Other",
                        "Other",
                        "Android",
                        "Web",
                        "Other",
                        "Other",
                        "Other",
                        "Windows",
                        "Other",
                        "Other",
                        "Other",
                        "Other",
                        "Other",
                        "Windows",
                        "Other",
                        "Other",
                        "Other",
                        "Other",
                        "Other"
                        };

    /// <summary>
    /// Only toVersion reaches the result, after an empty segment: toVersion "1.2.3" gives
    /// "Version__1.2.3".
    /// </summary>
    public static string FolderNameGenerate(string fromVersion, string toVersion)
    {
        return string.Format("Version_{0}_{1}", "", toVersion);
    }

    public static string UpdateCheckUrl
    {
        get
        {
            var channelId = AppCfg.DistributionChannelId;
            var platform = 0;
            if(UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                platform = 1;
            }
            else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platform = 2;
            }

            return AppCfg.UpdateCheckUrl + "?channel=" + channelId + "&platform=" +  platform  + "&version=" + Main.Version + "&v=" + UnityEngine.Random.value;
        }
    }

    public static string GetServerInfoUrl
    {
        get
        {
            var channelId = AppCfg.DistributionChannelId;
            var platform = 0;
            if(UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                platform = 1;
            }
            else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platform = 2;
            }

            var userInfo = Cookie.GetUserInfo();
            
            // A user with a UID sends the stored server id. Without one, the request asks for
            // needsign instead.
            if(!string.IsNullOrEmpty(userInfo.UID))
            {  
                return AppCfg.ServerInfoGetUrl + "?channel=" + channelId + "&platform=" +  platform  + "&version=" + Main.Version + "&serverId=" + userInfo.ServerID + "&v=" + UnityEngine.Random.value;
            }
            else
            {
                return AppCfg.ServerInfoGetUrl + "?channel=" + channelId + "&platform=" +  platform  + "&version=" + Main.Version + "&needsign=true&v=" + UnityEngine.Random.value;
            }
        }
    }

    public static string ResUpdateInfoUrl(string fromVersion, string toVersion)
    {
        return AppCfg.ResUpdateUrl + "/" + FolderNameGenerate(fromVersion, toVersion) + "/" + PlatformsFolderName[(int)UnityEngine.Application.platform] + "/UpdateInfo.txt" + "?v=" + UnityEngine.Random.value;
    }

    public static string ResUpdateUrl(string fromVersion, string toVersion, string filename)
    {
        return AppCfg.ResUpdateUrl + "/" + FolderNameGenerate(fromVersion, toVersion) + "/" + PlatformsFolderName[(int)UnityEngine.Application.platform] + "/" + filename + "?v=" + UnityEngine.Random.value;
    }

	/// <summary>
	/// Compares the versions component by component as integers, treating a missing component as 0.
	/// It returns the first nonzero difference rather than just its sign: "1.10" vs "1.9" returns
	/// 1, "1.2" vs "1.3.1" returns -1, and "1.2" vs "1.2.0" returns 0. A non-numeric or empty
	/// component, including an empty version string, makes int.Parse throw FormatException.
	/// </summary>
	public static int VersionCompare(string version1, string version2)
	{
		var split1 = version1.Split(new char[]{ '.' });
		var split2 = version2.Split(new char[]{ '.' });
        var len1 = split1.Length;
        var len2 = split2.Length;
		for(int i = 0, imax = Mathf.Max(len1, len2); i < imax; ++i)
		{
            int s1num = i < len1 ? int.Parse(split1[i]) : 0;
            int s2num = i < len2 ? int.Parse(split2[i]) : 0;
			if(s1num != s2num)
			{  
				return s1num - s2num;
			}
		}

		return 0;
	}

}
