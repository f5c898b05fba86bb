/*
 * Runs the hot update as a queue of steps. On success a step calls NextStep to run the next one;
 * on failure it calls onFailure and stops. Startup replaces any earlier instance under the
 * application root and fixes the cache folder under persistentDataPath. Resources are first
 * downloaded into that cache. Only after the download steps finish are they unpacked or copied
 * into ResourceManager's update path, and then the cache is deleted. Timings and byte counts
 * gathered in _record_Json are logged at the end, and on Android the download speed is submitted.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
using LitJson;

public sealed class Updater : MonoBehaviour
{
    public const string ResName_UpdateInfo = "ResName_UpdateInfo";
    public const string ResName_Dll = "ResName_Dll";
    public const string ResName_Unpack = "ResName_Upack";

    GameVersionResponse _versionResponse;

    ResUpdateInfo _resUpdateInfo;
    Queue<ResUpdateInfo.ResItem> _resQueue;
    /// <summary>
    /// Pending steps. A running step may append more steps, and NextStep treats an empty queue as
    /// success.
    /// </summary>
    Queue<Action> _steps = new Queue<Action> ();
    /// <summary>
    /// _resAllBytes sums the Size of every listed item. _downloadedBytes grows by an item's Size
    /// when it is fetched or skipped, and progress and the completion check compare the two.
    /// </summary>
    long _resAllBytes = 0;
    long _downloadedBytes = 0;
    float _record_StartTime = 0f;
    float _record_ResDownloadStartTime = 0f;
    /// <summary>
    /// Size of items skipped because a matching MD5 was found. It is subtracted from the total in
    /// speed figures, so those reflect only bytes actually fetched.
    /// </summary>
    long _ingoreDownloadBytes = 0;

    static string _updateCachePath = null;

    Action _onComplete;
    Action<string, int> _onResItemStart;
    Action<float> _onProgress;
    Action<string, string> _onFailure;

    LitJson.JsonData _record_Json;

    static string InstanceName
    {
        get
        {
            return typeof(Updater).Name;
        }
    }

    public static void Startup(GameVersionResponse updateInfo, Action onComplete, Action<string, int> onResItemStart, Action<float> onResItemProgress, Action<string, string> onFailure)
    {
        Shutdown();

        if (_updateCachePath == null)
        {
            _updateCachePath = Path.Combine(Application.persistentDataPath, "UpdateCache");
        }

        var updater = new GameObject(InstanceName).AddComponent<Updater>();
        updater.transform.SetParent(UApplication.Instance.transform, false);
        updater._startup(updateInfo, onComplete, onResItemStart, onResItemProgress, onFailure);
    }

    static void Shutdown()
    {
        var trans = UApplication.Instance.transform.Find(InstanceName);
        if (trans != null)
        {
            GameObject.Destroy(trans.gameObject);
        }
    }

    void _startup(GameVersionResponse updateInfo, Action onComplete, Action<string, int> onResItemStart, Action<float> onProgress, Action<string, string> onFailure)
    {
        this._versionResponse = updateInfo;
        this._onComplete = onComplete;
        this._onResItemStart = onResItemStart;
        this._onProgress = onProgress;
        this._onFailure = onFailure;
        this._record_StartTime = Time.time;
        this._record_Json = new LitJson.JsonData();

        HotUpdate();
    }

    /// <summary>
    /// GetUpdateInfo runs only when the new version is higher than Main.Version. It appends its
    /// UpdateRes and UnpackFile steps while UpdateDll is already queued, so the real order is
    /// ClearInvaidResources, GetUpdateInfo, UpdateDll, one UpdateRes per item, then UnpackFile.
    /// </summary>
    void HotUpdate()
    {
        _steps = new Queue<Action>();
        
        _steps.Enqueue(ClearInvaidResources);
        this._record_Json["CoreVersion"] = "0.0.11";
        this._record_Json["Version"] = Main.Version;
        this._record_Json["NewVersion"] = _versionResponse.NewVersion;
        if (UpdateUtils.VersionCompare(Main.Version, _versionResponse.NewVersion) < 0)
        {
            _steps.Enqueue(GetUpdateInfo);
        }
        _steps.Enqueue(UpdateDll);

        NextStep();
    }

    /// <summary>
    /// When the queue is empty, the new version is stored as HotfixVersion before the summary and
    /// onComplete run. It is stored only once the queue drains.
    /// </summary>
    void NextStep()
    {
        this.Repeat(0, 1, i =>
        {
            if(_steps.Count > 0)
            {
                _steps.Dequeue().Invoke();
            }
            else
            {
                Main.HotfixVersion = _versionResponse.NewVersion;
                UpdateComplete();
                this._onComplete?.Invoke();
            }
        });
    }
    
    /// <summary>
    /// Average speed is the bytes fetched, excluding skipped items, divided by the total elapsed
    /// seconds. ResDownloadSpeed is in bytes per second and is rounded to KB per second for
    /// submission, so 51200 becomes 50. Errors here are logged and do not prevent onComplete.
    /// </summary>
    void UpdateComplete()
    {
        this._record_Json["UpdateComplete"] = Time.time - this._record_StartTime;
        this._record_Json["UpdateAverageSpeed"] = (_resAllBytes - _ingoreDownloadBytes) / (Time.time - this._record_StartTime);
        UnityEngine.Debug.LogFormat("Update => {0}", _record_Json.ToJson());

        try
        {
            JsonData speedData;
            if (_record_Json.TryGet("ResDownloadSpeed", out speedData))
            {
                SendLogInfo((int)Math.Round((double)speedData / 1024d));
            }
        }
        catch(Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Only Android submits. The native system-info JSON gets iType 1 and goes into the query with
    /// the speed, plus needsign when no UID is stored. ResItemUpdater is started with no save path
    /// and no callback.
    /// </summary>
    void SendLogInfo(int speed)
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            var systeInfoJson = NativeBridge.Call<string>("GetSysteInfoJson");

            if(string.IsNullOrEmpty(systeInfoJson))
            {
                UnityEngine.Debug.LogErrorFormat("GetSysteInfoJson Failure!");
                return;
            }

            var data = JsonMapper.ToObject(systeInfoJson);
            data["iType"] = 1;

            ResItemUpdater.Startup(AppCfg.LogSubmissionUrl + "/action/loadspeed?log=" + data.ToJson() + 
                (string.IsNullOrEmpty(Cookie.GetUserInfo().UID) ? "&needsign=true" : "") + 
                "&speed=" + speed, null, null);
        }
    }

    /// <summary>
    /// When the stored HotfixVersion is lower than 0.0.11, the update path and the download cache
    /// are both emptied and the version is raised to 0.0.11.
    /// </summary>
    void ClearInvaidResources()
    {
        if (UpdateUtils.VersionCompare("0.0.11", Main.HotfixVersion) > 0)
        {
            ResourceManager.Instance.ClearUpdatePath();
            
            ResourceManager.Instance.DeleteDirectory(_updateCachePath);

            Main.HotfixVersion = "0.0.11";
        }

        NextStep();
    }

    /// <summary>
    /// The count passed to onResItemStart is the number of steps still queued. A null info reports
    /// failure and halts. An empty or null ResList adds no download steps. Otherwise the counters
    /// are reset and each item gets exactly one UpdateRes step, so every UpdateRes call finds an
    /// item in _resQueue.
    /// </summary>
    void GetUpdateInfo()
    {
        this._onResItemStart?.Invoke(ResName_UpdateInfo, _steps.Count);
        this._record_Json["GetUpdateInfo"] = Time.time - this._record_StartTime;
        UpdateInfoGetter.Startup(_versionResponse.NewVersion, info =>
        {
            if (info != null)
            {
                this._record_Json["GetUpdateInfoComplete"] = Time.time - this._record_StartTime;
                this._resUpdateInfo = info;
                var resList = _resUpdateInfo.ResList;
                if (resList != null && resList.Count > 0)
                {
                    _resQueue = new Queue<ResUpdateInfo.ResItem>();
                    _resAllBytes = 0;
                    _downloadedBytes = 0;
                    _ingoreDownloadBytes = 0;
                    for (int i = 0, imax = resList.Count; i < imax; ++i)
                    {
                        var resItem = resList[i];
                        _resAllBytes += resItem.Size;
                        _resQueue.Enqueue(resItem);
                        _steps.Enqueue(UpdateRes);
                    }

                    _steps.Enqueue(UnpackFile);
                }
                NextStep();
            }
            else
            {
                this._onFailure?.Invoke(ResName_UpdateInfo, null);
            }
        });
    }
    
    /// <summary>
    /// If GetUpdateInfo did not run, _resUpdateInfo is null and null is passed as the DLL URL.
    /// </summary>
    void UpdateDll()
    {
        this._onResItemStart?.Invoke(ResName_Dll, _steps.Count);
        this._record_Json["UpdateDll"] = Time.time - this._record_StartTime;
        HotfixDllUpdater.Startup(_resUpdateInfo?.DllUrl, succ =>
        {
            if (succ)
            {
                this._record_Json["UpdateDllComplete"] = Time.time - this._record_StartTime;
                NextStep();
            }
            else
            {
                this._onFailure?.Invoke(ResName_Dll, null);
            }
        });
    }

    void UpdateRes()
    {
        if(this._downloadedBytes == 0)
        {
            this._record_Json["UpdateRes"] = Time.time - this._record_StartTime;
            this._record_ResDownloadStartTime = Time.time - this._record_StartTime;
        }
        if (_resQueue.Count > 0)
        {
            var resItem = _resQueue.Dequeue();
            this._onResItemStart?.Invoke(resItem.Name ?? resItem.File, _steps.Count);
            var rm = ResourceManager.Instance;

            // Rejects a File that resolves outside either folder, such as one containing "../",
            // before anything is read or written.
            if (!IsInsideFolder(_updateCachePath, Path.Combine(_updateCachePath, resItem.File)) ||
                !IsInsideFolder(rm.UpdatePath, Path.Combine(rm.UpdatePath, resItem.File)))
            {
                UnityEngine.Debug.LogErrorFormat("Resource path outside update folder: {0}", resItem.File);
                this._onFailure?.Invoke(resItem.Name ?? resItem.File, null);
                return;
            }

            // An item with an MD5 is skipped when the installed resource or the cached copy
            // already matches it. Its size still counts toward the downloaded and ignored totals,
            // so progress reaches the full size. Items without an MD5 are always downloaded.
            if(resItem.Md5 != null && 
            ((rm.ResourceExists(resItem.File, true) && rm.ResourceMd5(resItem.File) == resItem.Md5) || 
            (File.Exists(Path.Combine(_updateCachePath, resItem.File)) && rm.FileMd5(Path.Combine(_updateCachePath, resItem.File)) == resItem.Md5)))
            {
                _downloadedBytes += resItem.Size;
                _ingoreDownloadBytes += resItem.Size;
                NextStep();
                return;
            }
            
            // The download is held in memory with no save path and is written to the cache by
            // CacheFile. A write failure reports the item and halts.
            ResItemUpdater.Startup
            (
                resItem.Url,
                null,
                (updater, data) =>
                {
                    if (data != null)
                    {
                        _downloadedBytes += resItem.Size;
                        try
                        {
                            CacheFile(Path.Combine(Updater._updateCachePath, resItem.File), data);
                        }
                        catch (Exception)
                        {
                            this._onFailure?.Invoke(resItem.Name ?? resItem.File, null);
                            return;
                        }

                        // Statistics are recorded only when this download brings the total up to
                        // _resAllBytes. If the final items were skipped instead, ResDownloadSpeed
                        // stays unset.
                        if(_downloadedBytes >= this._resAllBytes)
                        {
                            this._record_Json["UpdateResComplete"] = Time.time - this._record_StartTime;
                            this._record_Json["UpdatedBytes"] = _downloadedBytes;
                            this._record_Json["IngoreUpdatedBytes"] = _ingoreDownloadBytes;
                            this._record_Json["ResDownloadSpeed"] = (_resAllBytes - _ingoreDownloadBytes) / (Time.time - this._record_ResDownloadStartTime);
                        }

                        NextStep();
                    }
                    else
                    {
                        this._onFailure?.Invoke(resItem.Name ?? resItem.File, null);
                    }
                },
                (updater, percent) =>
                {
                    // Overall progress is the finished bytes plus the current item's fraction.
                    // With 300 of 1000 bytes done, a 200-byte item at 0.5 gives (300 + 100) / 1000
                    // = 0.4.
                    double allRead = _downloadedBytes + resItem.Size * percent;
                    double allSize = _resAllBytes;
                    var progress = (float)(allRead / allSize);                    
                    this._onProgress?.Invoke(progress);
                }
            );
        }
    }

    /// <summary>
    /// Both paths are made absolute, and the root gets exactly one trailing separator, so
    /// "/data/UpdateCache2/x" is not taken as inside "/data/UpdateCache". An empty base means the
    /// current directory, and the ordinal comparison is case-sensitive.
    /// </summary>
    private static bool IsInsideFolder(string baseDir, string path)
    {
        var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        var full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Creates missing parent folders, and after logging rethrows write errors so UpdateRes can
    /// report the item.
    /// </summary>
    void CacheFile(string cacheUrl, byte[] data)
    {
        var directoryName = Path.GetDirectoryName(cacheUrl);
        if (!Directory.Exists(directoryName))
        {
            Directory.CreateDirectory (directoryName);
        }

        try
        {
            File.WriteAllBytes(cacheUrl, data);
        }
        catch(Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
            throw;
        }
    }

    /// <summary>
    /// Goes through the whole ResList, including items skipped in UpdateRes, and leaves alone any
    /// item without a cached file. Files ending in .pack, in any letter case, are expanded by
    /// FilePackUtils into the update path. Other files replace the file at the same relative path
    /// there.
    /// </summary>
    void UnpackFile()
    {
        this._onResItemStart?.Invoke(ResName_Unpack, _steps.Count);
        this._record_Json["UnpackFile"] = Time.time - this._record_StartTime;
        var resMgr = ResourceManager.Instance;
        var resList = _resUpdateInfo.ResList;
        for (var i = 0; i < resList.Count; ++i)
        {
            var resItem = resList[i];
            try
            {
                var cacheUrl = Path.Combine(Updater._updateCachePath, resItem.File);
                if (!IsInsideFolder(Updater._updateCachePath, cacheUrl))
                {
                    throw new IOException("Resource path outside update folder: " + resItem.File);
                }
                if (!File.Exists(cacheUrl))
                {
                    continue;
                }

                if(Path.GetExtension(cacheUrl).ToLower() == ".pack")
                {
                    FilePackUtils.Unpack(cacheUrl, resMgr.UpdatePath);
                }
                else
                {
                    var updateFile = Path.Combine(resMgr.UpdatePath, resItem.File);
                    if (!IsInsideFolder(resMgr.UpdatePath, updateFile))
                    {
                        throw new IOException("Resource path outside update folder: " + resItem.File);
                    }
                    if (File.Exists(updateFile))
                    {
                        // Clearing attributes lets a read-only file be deleted, which has to
                        // happen first because File.Copy without overwrite throws when the target
                        // exists.
                        File.SetAttributes(updateFile, FileAttributes.Normal);
                        File.Delete(updateFile);
                    }
                    var directoryName = Path.GetDirectoryName(updateFile);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory (directoryName);
                    }
                    File.Copy(cacheUrl, updateFile);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
                // The first failing item is reported and the step stops, which leaves the cache in
                // place and the remaining items unprocessed.
                this._onFailure?.Invoke(ResName_Unpack, resItem.Name ?? resItem.File);
                return;
            }
        }

        ResourceManager.Instance.DeleteDirectory(Updater._updateCachePath);

        this._record_Json["UnpackFileComplete"] = Time.time - this._record_StartTime;
        NextStep();
    }
}
