/*
 * Downloads the resource-update description from Main.Version to newVersion and passes the decoded
 * ResUpdateInfo to the callback. A failed download or any parse or decode exception yields null
 * instead, and onComplete is still called.
 */
using System;
using LitJson;
using UnityEngine;

public sealed class UpdateInfoGetter
{
    public static void Startup(string newVersion, Action<ResUpdateInfo> onComplete)
    {
        // The request URL is built from the running version and the target version, so the server
        // returns the changes between those two.
        ResItemUpdater.Startup(UpdateUtils.ResUpdateInfoUrl(Main.Version, newVersion), null, 
            (ResItemUpdater updater, byte[] data) =>
            {
                ResUpdateInfo info = null;
                if (data != null)
                {
                    try
                    {
                        string jsonString = System.Text.Encoding.UTF8.GetString(data);
                        JsonData json = JsonMapper.ToObject(jsonString);
                        info = new ResUpdateInfo().Decode(json);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                if (null != onComplete)
                    onComplete(info);
            }, null);
    }
}
