/*
 * Runs the loading screen as a fixed queue of load steps, and moves a progress bar to each step's
 * target percentage when that step finishes. Each step function ends by calling NextStep, either
 * directly or from an async callback, so the steps run strictly in order. LoadData and
 * LoadResource also fill the bar toward their own target as their sub-items load. After the login
 * step reports success, the bar reaches 100%, and the LoginUI on this object then moves to the
 * home scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LitJson;
using Core;
using DG.Tweening.Core;
using Random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
///
/// scene加载
/// 
public class LoadingUI : CmdComponent
{
    /// <summary>
    /// Pairs a step's load function with the bar percentage that is shown once that step has
    /// finished.
    /// </summary>
    protected class LoadItem
    {
        public float Percent { get; private set; }
        public Action LoadFunction { get; private set; }
        public LoadItem( Action loadFunction, float percent)
        {
            Percent = percent;
            LoadFunction = loadFunction;
        }
    }

    [SerializeField]
    protected ProgressBar uiProgressBar;
    [SerializeField]
    protected Text uiProgressText;
    [SerializeField]
    protected Text uiLoadingText;
    [SerializeField]
    protected Text uiVersionText;

    /// <summary>
    /// The head of the queue is the step that is running or has just finished, and the item behind
    /// it is the next step to start.
    /// </summary>
    protected Queue<LoadItem> _steps = new Queue<LoadItem>();

    /// <summary>
    /// Percentage reached by the last finished step, used as the base when a running step reports
    /// partial progress.
    /// </summary>
    protected float currentPercent = 0;

    protected void Start()
    {
        uiLoadingText.text =  Language.Trans("##LoadingScene_Init");
        uiVersionText.text = string.Format("V:{0}", Main.Version);

        uiProgressBar.Duration = 1f;
        // Fires as the bar animates. When the bar reaches 1 within a small tolerance, it hands
        // over to the LoginUI that LoginServer adds to this object.
        uiProgressBar.Listener += (bar, ename, percent) =>
        {
            uiProgressText.text = ((int)(percent * 100)).ToString() + "%";
            if (Mathf.Abs(percent - 1f) <= 0.00001f)
            {
                GetComponent<LoginUI>().GotoHomeScene();
            }
        };

        // The null head lets the first NextStep call move the bar to 0 and then start
        // SimulatedProgress0, the first real step.
        _steps.Enqueue(null);
        _steps.Enqueue(new LoadItem(SimulatedProgress0, 0.25f));
        _steps.Enqueue(new LoadItem(SimulatedProgress1, 0.5f));
        _steps.Enqueue(new LoadItem(LoadCfg, 0.55f));
        _steps.Enqueue(new LoadItem(LoadLanguage, 0.60f));
        _steps.Enqueue(new LoadItem(LoadData, 0.65f));
        _steps.Enqueue(new LoadItem(LoadResource, 0.8f));
        _steps.Enqueue(new LoadItem(LoadEmojis, 0.9f));
        _steps.Enqueue(new LoadItem(LoginServer, 1f));
        NextStep();
    }

    /// <summary>
    /// Finishes the head step: moves the bar to its percentage (0 for the null head), dequeues it,
    /// and invokes the new head's function. When LoginServer finishes, the bar goes to 1 and
    /// nothing more is invoked.
    /// </summary>
    private void NextStep()
    {
        MonoBehaviourEx_Repeat.Repeat(this, 0, 1, (i) =>
        {
            if (_steps.Count > 0)
            {
                var item = _steps.Peek();
                currentPercent = item == null ? 0 : item.Percent;
                uiProgressBar.PercentTo(currentPercent, 0, false);
                _steps.Dequeue();
                if (_steps.Count > 0)
                {
                    _steps.Peek().LoadFunction?.Invoke();
                }
            }
        });
    }

    protected void SimulatedProgress0()
    {
        NextStep();
    }

    protected void SimulatedProgress1()
    {
        MonoBehaviourEx_Repeat.Repeat(this,1f, 1, (i) =>
        {
            NextStep();
        });
    }

    protected void LoadCfg()
    {
        uiLoadingText.text =  Language.Trans("##1000");
        LoadUtils.LoadCfg();
        NextStep();
    }

    protected void LoadLanguage()
    {
        LoadUtils.LoadLanguage();
        NextStep();
    }

    protected void LoadData()
    {
        uiLoadingText.text =  Language.Trans("##1000");
        SampleLoader.LoadAll("Config/configIns.txt", (len, index) =>
        {
            // The running step is still the queue head, so its Percent is the target. For example,
            // going from 0.60 toward 0.65 with index 5 of len 10 puts the bar at 0.625. The last
            // index finishes config setup and advances.
            if (index == len - 1)
            {
                AppCfg.Add();
                LegionCfg.Init();
                ConfigFactory<LegionFlagFactory>.Instance.Init();
                NextStep();
            }
            else
                uiProgressBar.PercentTo(currentPercent + (_steps.Peek().Percent - currentPercent) * (index / (1f * len)), 0, false);
        });
    }

    protected void LoadResource()
    {
        uiLoadingText.text =  Language.Trans("##1001");
        string url = "Config/PreLoadCfg.txt";
        var textAsset = ResourceManager.Instance.LoadSync<TextAsset>(url);
        if (textAsset == null)
        {
            Debug.LogErrorFormat("load list is not exsit => url:{0}", url);
            // Returning here skips NextStep, so the loading sequence stops at this step.
            return;
        }

        Queue<Pair<string, bool>> resQueue = new Queue<Pair<string, bool>>();

        foreach (JsonData o in JsonMapper.ToObject(textAsset.text))
        {
            resQueue.Enqueue(new Pair<string, bool>((string) o["path"], (bool) o["isCacheAssets"]));
        }

        int resCount = resQueue.Count;
        ResourceManager.Instance.UnloadFile(url);

        Action<string> func = null;
        // func is its own preload callback, so files load one after another. Before each load the
        // bar shows the share already loaded; with 4 files that is 0/4, 1/4, 2/4, then 3/4 of the
        // step's range. An empty list goes straight to NextStep, so the division never runs.
        func = resUrl =>
        {
            if (resQueue.Count > 0)
            {
                uiProgressBar.PercentTo(currentPercent + (_steps.Peek().Percent - currentPercent) * ((resCount - resQueue.Count) /
                                                                                        (1.0f * resCount)), 0, false);
                var item = resQueue.Dequeue();
                ResourceManager.Instance.PreloadFile(item.Key, func, item.Value);
            }
            else
            {
                NextStep();
            }
        };

        func(null);
    }

    protected void LoadEmojis()
    {
        uiLoadingText.text =  Language.Trans("##1001");
        EmojisElementManager.Instance.Template = ResourceManager.Instance.LoadSync<GameObject>("UPrefabs/RichTextElements/Emoji.prefab")?.GetComponent<RichTextEmoji>();

        string emojisUrl = "Atlas/Emojis/Emojis.png";
        // Each sprite in the atlas is registered under its own name and other asset types are
        // skipped. The atlas file is then unloaded.
        ResourceManager.Instance.LoadAssets(emojisUrl, null, assets =>
        {
            var manager = EmojisElementManager.Instance;
            for (int i = 0, n = assets.Length; i < n; i++)
            {
                var sprite = assets[i] as Sprite;
                if (sprite != null)
                {
                    manager.AddEmoji(sprite.name, sprite);
                }
            }

            ResourceManager.Instance.UnloadFile(emojisUrl);
            NextStep();
        });
    }

    protected void LoginServer()
    {
        ///跳转登录服登录
        ///切换到登录服登录界面
        ExtensionICmdReceiver.RegistCmd(this, "CmdLoginSucc");
        // This step advances only when CmdLoginSucc reaches HandlerCmd. The LoginUI added here is
        // also the one the bar listener uses at 100%.
        gameObject.AddComponent<LoginUI>().IsReconnected = false;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "CmdLoginSucc")
        {
            NextStep();
        }
    }
}
