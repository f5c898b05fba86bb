/*
 * Start-up scene that loads configuration and language, reports device info on Android, preloads
 * the launcher atlas, then moves to the next scene. DoStart stops early if LoadCfg fails, so none
 * of the later steps run.
 */
using System;
using Core;
using LitJson;
using UnityEngine;
using Object = UnityEngine.Object;

public class LaunchScene : UIScene
{
    private void Start()
    {
        if (Debug.unityLogger.logEnabled)
        {
            UIManager.Instance.ShowLogBtn();
        }
    }

    public void DoStart()
    {
        if (!LoadUtils.LoadCfg())
        {
            return;
        }

        this.SendLogInfo();
        LoadUtils.LoadLanguage();
        this.PreLoadResource();
        // Asset bundle builds go to UpdateScene; all other builds go straight to LoadingScene.
        this.Repeat(0, 1, _ =>
        {
            if (ResourceManager.Instance.IsUseAssetBundle)
            {
                UIManager.Instance.GotoScene(SCENE_DEF.UpdateScene);
            }
            else
            {
                UIManager.Instance.GotoScene(SCENE_DEF.LoadingScene);
            }
        });
    }

    private void SendLogInfo()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On an empty or null reply, only an error is logged and nothing is sent.
            string info = NativeBridge.Call<string>("GetSysteInfoJson");
            if (string.IsNullOrEmpty(info))
            {
                Debug.LogErrorFormat("GetSysteInfoJson Failure!");
                return;
            }
            JsonData json = JsonMapper.ToObject(info);
            // The JSON is sent inside the query string, with "&needsign=true" added when the
            // stored user has no UID.
            json["iType"] = 1;
            ResItemUpdater.Startup(
                AppCfg.LogSubmissionUrl + "/action/log?log=" + json.ToJson() +
                (String.IsNullOrEmpty(Cookie.GetUserInfo().UID) ? "&needsign=true" : ""), null, null, null);
        }
    }

    private void PreLoadResource()
    {
        // The atlas is held in the persistent cache, so it is kept past this scene.
        ResourceManager.Instance.LoadSync<Object>("launcher/atlas.bytes", ResourceManager.CacheType.Persistent);
        
    }
}
