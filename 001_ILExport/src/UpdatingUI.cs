/*
 * Runs the launcher update screen: it checks the version, offers a new app download when needed,
 * runs the in-game update with progress, and then moves to the loading scene. UpdateCheck starts
 * UpdateChecker. A null result leads to a retry prompt, Must to an update-only prompt, Suggest to
 * a choice between ForceUpdate and ExecUpdate, and any other level straight to ExecUpdate.
 * ExecUpdate hands Updater its completion, status, progress and failure callbacks. Both failure
 * paths offer a retry that starts again from UpdateCheck.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class UpdatingUI: MonoBehaviour
{
    [SerializeField] protected GameObject uiProgressContainer;
    [SerializeField] protected ProgressBar uiProgressBar;
    [SerializeField] protected Text uiProgressText;
    [SerializeField] protected Text uiUpdatingText;
    [SerializeField] protected Text uiUpdatingVersion;

    protected void Start()
    {
        // The progress bar stays hidden until the updater reports the ResName_UpdateInfo item.
        uiProgressContainer.SetActive(false);
        uiUpdatingText.text = Language.Trans("##UpdateScene_CheckUpdate");
        uiUpdatingVersion.text = string.Format("v:{0}", Main.Version);

        Debug.LogFormat("CoreVersion:{0} , HotfixVersion:{1}", "0.0.11", Main.HotfixVersion);
        uiProgressBar.Duration = 1f;
        uiProgressBar.Listener += delegate(ProgressBar bar, ProgressEvent ename, float percent)
        {
            // The percent is shown with two decimals, so 0.4567 becomes 45.67%.
            uiProgressText.text = (percent * 100).ToString("0.00") + "%";
        };
        UpdateCheck();
    }

    /// <summary>
    /// 初始化检查
    /// </summary>
    private void UpdateCheck()
    {
        UIManager.Instance.ShowMask(Language.Trans("##UpdateScene_CheckUpdate"), 60);
        UpdateChecker.Startup((gameVersion) =>
        {
            Debug.Log("Update Check Complete!");
            // Loading music plays only when the stored Change_AudioState value is 0.
            if(LocalUserData.Instance.GetInteger("Change_AudioState") == 0)
            {
                AudioManager.Instance.PlayMusic("Launcher/Audio/LoadingMusic.mp3", 0.1f);
            }
            UIManager.Instance.HideMask();
            if (gameVersion != null)
            {
                uiUpdatingVersion.text = string.Format("v:{0}", Main.Version);

                //强制更新
                if (gameVersion.UpdateLevel == GameVersionResponse.ForceUpdateLevel.Must)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        SplashUtils.Hide();
                    }
                    LaunchPromptPop.PromtInfo info = new LaunchPromptPop.PromtInfo();
                    // The player cannot close this prompt by touch. Only OK does anything here: it
                    // calls ForceUpdate. Other results lead to no action in this callback, and the
                    // flow never reaches ExecUpdate from this branch.
                    info.touchClose = false;
                    info.text = Language.Trans("##UpdateScene_ForceUpdateTip");
                    info.buttonStatus = 1;
                    info.confirmBtnName = Language.Trans("##UpdateScene_immediatelyUpdate");
                    info.callback = (result) =>
                    {
                        if (LaunchPromptPop.Result.OK == result)
                        {
                            ForceUpdate(gameVersion);
                        }
                    };
                    LaunchPromptPop.Show(info);
                }
                //建议更新
                else if (gameVersion.UpdateLevel == GameVersionResponse.ForceUpdateLevel.Suggest)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        SplashUtils.Hide();
                    }
                    LaunchPromptPop.PromtInfo info = new LaunchPromptPop.PromtInfo();
                    info.touchClose = false;
                    info.text = Language.Trans("##UpdateScene_SuggestUpdateTip");
                    info.buttonStatus = 3;
                    info.cancelBtnName = Language.Trans("##UpdateScene_Cancel");
                    info.confirmBtnName = Language.Trans("##UpdateScene_immediatelyUpdate");
                    // OK sends the player to the app download page. Any other result, such as
                    // Cancel, continues with the in-game update.
                    info.callback = (result) =>
                    {
                        if (LaunchPromptPop.Result.OK == result)
                        {
                            ForceUpdate(gameVersion);
                        }
                        else
                        {
                            ExecUpdate(gameVersion);
                        }
                    };
                    LaunchPromptPop.Show(info);
                }
                //不更新
                else
                {
                    ExecUpdate(gameVersion);
                }
            }
            else
            {
                UpdateCheckFail();
            }
        });
    }

    private void UpdateCheckFail()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            SplashUtils.Hide();
        }
        LaunchPromptPop.PromtInfo info = new LaunchPromptPop.PromtInfo();
        info.text = Language.Trans("##UpdateScene_CheckUpdateFail");
        info.buttonStatus = 1;
        info.confirmBtnName = Language.Trans("##UpdateScene_RetryCheck");
        info.callback = (result) =>
        {
            // Any result restarts from UpdateCheck, through Repeat with a zero first argument and
            // a count of 1.
            this.Repeat(0f, 1, (i) => { UpdateCheck(); });
        };
        LaunchPromptPop.Show(info);
    }

    /// <summary>
    /// 检查成功，进行更新
    /// </summary>
    private void ExecUpdate(GameVersionResponse gameVersion)
    {
        // The callbacks are passed in this order: completion, per-item status, overall progress,
        // and failure.
        Updater.Startup(gameVersion, () =>
        {
            Debug.Log("Update Complete!");
            // Fills the bar to 100% before the scene changes.
            uiProgressBar.PercentTo(1, 0);
            UpdateCompleted();
        }, (itemName, remainingCount) =>
        {
            Debug.Log("Updating: " + itemName);
            if (itemName == "ResName_Dll")
            {
                // Counts the DLL item itself along with the items still remaining, so 3 remaining
                // gives 4.
                resItemCount = remainingCount + 1;
                uiUpdatingText.text = Language.Trans("##UpdateScene_UpdateDll");
            }
            else if (itemName == "ResName_UpdateInfo")
            {
                uiUpdatingText.text = Language.Trans("##UpdateScene_GetUpdateInfo");
                uiProgressContainer.SetActive(true);
                if (Application.platform == RuntimePlatform.Android)
                {
                    SplashUtils.Hide();
                }
            }
            else if (itemName == "ResName_Upack")
            {
                uiUpdatingText.text = Language.Trans("##UpdateScene_Unpack");
            }
            else
            {
                uiUpdatingText.text = Language.Trans("##UpdateScene_UpdateRes", itemName);
            }

        }, (percent) =>
        {
            uiProgressBar.PercentTo(percent, 0);
        }, ExecUpdateFail);
    }

    /// <summary>
    /// Offers the same retry as a failed check. A failure at any item therefore restarts the whole
    /// flow from UpdateCheck rather than resuming that item.
    /// </summary>
    private void ExecUpdateFail(string itemName, string detail)
    {
        Debug.LogErrorFormat("Updating Failure:{0},{1}", itemName, detail);
        LaunchPromptPop.PromtInfo info = new LaunchPromptPop.PromtInfo();
        info.text = Language.Trans("##UpdateScene_CheckUpdateFail");
        info.buttonStatus = 1;
        info.confirmBtnName = Language.Trans("##UpdateScene_RetryCheck");
        info.callback = (result) =>
        {
            this.Repeat(0f, 1, (i) => { UpdateCheck(); });
        };
        LaunchPromptPop.Show(info);
    }

    /// <summary>
    /// 更新完成
    /// </summary>
    private void UpdateCompleted()
    {
        // Reinit runs before GotoScene, so LoadingScene is entered only after the resource manager
        // has been reset.
        ResourceManager.Instance.Reinit();
        UIManager.Instance.GotoScene(SCENE_DEF.LoadingScene);
    }

    /// <summary>
    /// 强制更新,需要客户端自己更新
    /// (如果对应渠道地址是空 使用客户端配置地址)
    /// </summary>
    /// <param name="gameVersion"></param>
    private void ForceUpdate(GameVersionResponse gameVersion)
    {
        string appDownloadUrl = null;
        // The URL from the version response takes priority over the AppCfg default. iOS and macOS
        // players share the iOS URL. On any other platform no URL is chosen, so nothing opens.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!string.IsNullOrEmpty(gameVersion.AppDownloadUrl_android))
            {
                appDownloadUrl = gameVersion.AppDownloadUrl_android;
            }
            else
            {
                appDownloadUrl = AppCfg.AppDownloadUrl_android;
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (!string.IsNullOrEmpty(gameVersion.AppDownloadUrl_ios))
            {
                appDownloadUrl = gameVersion.AppDownloadUrl_ios;
            }
            else
            {
                appDownloadUrl = AppCfg.AppDownloadUrl_ios;
            }
        }
        if (!string.IsNullOrEmpty(appDownloadUrl))
        {
            Application.OpenURL(appDownloadUrl);
        }
    }

    /// <summary>
    /// In the code shown, this is set only from the ResName_Dll status callback.
    /// </summary>
    protected int resItemCount = 0;//需要更新资源的条数
}
