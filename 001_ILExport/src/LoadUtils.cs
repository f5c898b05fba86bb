using System;
using Core;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads what the launcher needs before the config tables: the app config (AppCfg) and the
/// language strings.
/// </summary>
public class LoadUtils
{
    public const string AppCfgUrl = "Config/AppCfg.json";

    /// <summary>
    /// Language folder used until the player picks one in the language window.
    /// </summary>
    public const string DefaultLanguagePath = "cn";

    /// <summary>
    /// False when the file is missing or does not decode; AppCfg then keeps its defaults.
    /// </summary>
    public static bool LoadCfg()
    {
        var asset = ResourceManager.Instance.LoadSync<TextAsset>(AppCfgUrl);
        if (asset == null)
        {
            Debug.LogErrorFormat("load cfg error => url:{0}", AppCfgUrl);
            return false;
        }
        try
        {
            AppCfg.Decode(JsonMapper.ToObject(asset.text));
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return false;
        }
        finally
        {
            ResourceManager.Instance.UnloadFile(AppCfgUrl);
        }
        return true;
    }

    /// <summary>
    /// Loads the language the player saved under "Change_Language", or the default one.
    /// </summary>
    public static void LoadLanguage()
    {
        string path = LocalUserData.Instance.GetString("Change_Language");
        if (string.IsNullOrEmpty(path))
        {
            path = DefaultLanguagePath;
        }
        string url = "Config/Language/" + path + "/languageIns.txt";
        Language.LoadConfig(url, () => Debug.LogFormat("load language complete => url:{0}", url));
    }
}
