/*
 * Downloads an optional hotfix DLL into local resources and applies it through
 * HotIL.HotFixManager. Startup either fetches the file via ResItemUpdater under the local name
 * fixdll.bytes, or, given a null URL, goes straight to ExecFix on whatever copy is already stored.
 * ExecFix returns true when no local file exists or initialisation succeeds, and returns false
 * only when initialisation throws.
 */
using System;
using UnityEngine;
using Core;

/// <summary>
/// 从服务器上更新"热修复dll"
/// </summary>
public sealed class HotfixDllUpdater
{
    /// <summary>
    /// 允许被修复代码的程序集白名单
    /// 如果比较大，记得修改为Hashtable方式
    /// </summary>
    public static readonly string[] FixableAssemblyWhiteList =
    { 
        "CSharp-Demo"// 项目名称
    };

    /// <summary>
    /// 热修复dll在本地的文件名
    /// </summary>
    public const string HotfixDllLocalUrl = "fixdll.bytes";

    public static void Startup(string hotfixDllUrl, Action<bool> onComplete)
    {
        if (null != hotfixDllUrl)
        {
            // A null data array means the download failed; onComplete then gets false and ExecFix
            // is not run, even if an older local copy exists.
            ResItemUpdater.Startup(hotfixDllUrl, HotfixDllLocalUrl,
                (ResItemUpdater updater, byte[] data) =>
                {
                    if (null != data)
                    {
                        if (null != onComplete)
                            onComplete(ExecFix());
                    }
                    else
                    {
                        if (null != onComplete)
                            onComplete(false);
                    }
                }, null);
        }
        else
        {
            if (null != onComplete)
                onComplete(ExecFix());
        }
    }

    public static bool ExecFix()
    {
        if (ResourceManager.Instance.ResourceExists(HotfixDllLocalUrl, true))
        {
            try
            {
                // Init receives the full local path of the stored DLL and the whitelist as the
                // assemblies it may patch.
                HotIL.HotFixManager.Init(
                        ResourceManager.Instance.GetFullUrl(HotfixDllLocalUrl),
                        FixableAssemblyWhiteList,
                        null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }
        return true;
    }
}
