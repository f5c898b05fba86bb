/*
 * Downloads one URL with a browser user-agent header, optionally saves the bytes through
 * ResourceManager, and hands the result to a caller callback. Startup creates the component on a
 * new GameObject under the application root, and _Startup stores the URL, save path and callbacks
 * before starting Download. A null result leads to delayed retries. A non-null result, or running
 * out of retries, ends in one onComplete call followed by Shutdown, which destroys the GameObject
 * found by InstanceName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
using LitJson;

/// <summary>
/// 资源下载
/// </summary>
public sealed class ResItemUpdater : MyHttpRequest
{
    /// <summary>
    /// 文件需要下载的Url
    /// </summary>
    public string Url { get; private set; }

    /// <summary>
    /// 文件的拷贝路径
    /// </summary>
    public string SaveUrl { get; private set; }
    
    /// <summary>
    /// 重试间隔
    /// </summary>
    float[] retryIntervals = new float[]
    {
        0.5f,
        2.5f,
        5,
        5,
        5,
    };

    /// <summary>
    /// 重试次数
    /// </summary>
    int retryCount = 0;

    /// <summary>
    /// Sent with every Get call, including retries.
    /// </summary>
    List<Pair<string, string>> Headers = new List<Pair<string, string>> {
        new Pair<string, string> ("user-agent", "Mozilla/5.0 (Macintosh; Intel Mac OS X 10_11_6) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/56.0.2924.87 Safari/537.36"),
    };

    Action<ResItemUpdater, byte[]> _onComplete = null;
    Action<ResItemUpdater, float> _onProgress = null;

    /// <summary>
    /// The fields must be set before Download runs, because the completion and progress handlers
    /// read them.
    /// </summary>
    void _Startup(string url, string SaveUrl, Action<ResItemUpdater, byte[]> onComplete, Action<ResItemUpdater, float> onProgress)
    {
        Url = url;
        this.SaveUrl = SaveUrl;
        this._onComplete = onComplete;
        this._onProgress = onProgress;
        Download();
    }

    void Download()
    {
        this.Repeat(0f, 1, i =>
        {
            Get(Url, DownloadComplete, Headers, DownloadProgress);
        });
    }

    /// <summary>
    /// A null payload counts as a failure. Each failure takes the next entry of retryIntervals as
    /// Repeat's first argument, so the waits go 0.5, 2.5, 5, 5, 5 and the request is tried six
    /// times before onComplete receives null.
    /// </summary>
    void DownloadComplete(string url, byte[] data)
    {
        if (data != null)
        {
            if (SaveUrl != null)
            {
                ResourceManager.Instance.ResourceSave(SaveUrl, data);
            }

            this.Repeat(0f, 1, i =>
            {
                _onComplete?.Invoke(this, data);
                Shutdown();
            });
        }
        else
        {
            if (retryCount < retryIntervals.Length)
            {
                this.Repeat(retryIntervals[retryCount++], 1, i =>
                {
                    Download();
                });
            }
            else
            {
                this.Repeat(0f, 1, i =>
                {
                    _onComplete?.Invoke(this, null);
                    Shutdown();
                });
            }
        }
    }

    void DownloadProgress(string url, float percent)
    {
        _onProgress?.Invoke(this, percent);
    }

    static string InstanceName
    {
        get
        {
            return typeof(HotfixDllUpdater).Name;
        }
    }

    public static void Startup(string url, string SaveUrl, Action<ResItemUpdater, byte[]> onComplete, Action<ResItemUpdater, float> onProgress = null)
    {
        // Destroys any earlier instance found under the same name before the new one is added.
        Shutdown();

        var updater = new GameObject(InstanceName).AddComponent<ResItemUpdater>();
        updater.transform.SetParent(UApplication.Instance.transform, false);
        updater._Startup(url, SaveUrl, onComplete, onProgress);
    }

    static void Shutdown()
    {
        var trans = UApplication.Instance.transform.Find(InstanceName);
        if (trans != null)
        {
            GameObject.Destroy(trans.gameObject);
        }
    }
}
