using System;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Asks the login server (AppCfg.ServerInfoGetUrl) for the player's uid and server list; the
/// decoded reply is kept as LastUserResponse, which stays null when the request or decode fails.
/// </summary>
public class ServerInfoGetter_Default
{
    private static UserInfoResponse _lastUserResponse = null;
    public static UserInfoResponse LastUserResponse { get { return _lastUserResponse; } }

    public static void SetLastUserResponse(UserInfoResponse response)
    {
        _lastUserResponse = response;
    }

    public static void Clear()
    {
        _lastUserResponse = null;
    }

    public static void Startup(Action<UserInfoResponse> onComplete)
    {
        ResItemUpdater.Startup(UpdateUtils.GetServerInfoUrl, null, (ResItemUpdater updater, byte[] data) =>
        {
            UserInfoResponse response = null;
            if (data != null)
            {
                try
                {
                    string str = Encoding.UTF8.GetString(data, 0, data.Length);
                    Debug.Log(str);
                    response = new UserInfoResponse().Decode(JsonMapper.ToObject(str));
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            _lastUserResponse = response;
            if (onComplete != null)
                onComplete(response);
        }, null);
    }
}
