/*
 * Fetches the update-check response and hands a decoded GameVersionResponse, or null, to the
 * callback. The body is read as UTF-8; a failed download, the literal "server closed" or any
 * decode exception yields null, and onComplete is called in every case.
 */
using System;
using System.Text;
using LitJson;
using UnityEngine;

public static class UpdateChecker
{
    public static void Startup(Action<GameVersionResponse> onComplete)
    {
        ResItemUpdater.Startup(UpdateUtils.UpdateCheckUrl, null, (ResItemUpdater Updater, byte[] data) =>
        {
            GameVersionResponse response = null;
            if (data != null)
            {
                try
                {
                    string str = Encoding.UTF8.GetString(data, 0, data.Length);
                    Debug.Log(str);

                    if (str == "server closed")
                    {
                        Debug.LogErrorFormat("服务器已关闭！");
                    }
                    else
                    {
                        JsonData json = JsonMapper.ToObject(str);
                        // The version fields are read from the "resInfo" object inside the
                        // top-level JSON.
                        response = new GameVersionResponse().Decode(json["resInfo"]);
                    }
                }
                catch(Exception e)
                {
                    Debug.LogException(e);
                }
            }
            if (onComplete != null)
                onComplete(response);
        }, null);
    }
}
