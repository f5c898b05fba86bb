/*
 * Keeps the signed-in user's uid, server id, server address and port in memory and persists them
 * as JSON under the "UserInfo" key through Core.LocalUserData. GetUserInfo loads the record on
 * first use and caches it in a static field, which Save later encodes back to storage. Save needs
 * Load or GetUserInfo to have run first, because it calls Encode on that cached field. Clear wipes
 * both the cached copy and the stored entry. GetMobileFalseData stands apart and returns a fixed
 * device-description JSON string.
 */
using System;
using UnityEngine;

/// <summary>
/// 本地缓存数据类
/// </summary>
public class Cookie
{
    /// <summary>
    /// Holds the storage key shared by Load, Save and Clear, so all three read and write the same
    /// entry.
    /// </summary>
    public class SaveKey
    {
        public const string UserInfo = "UserInfo";
    }

    public class UserInfo
    {
        protected string _uid;
        protected int _serverID;
        protected string _serverAddr;
        protected int _serverPort;

        public string UID { get { return _uid; } }
        public int ServerID { get { return _serverID; } }
        public string ServerAddr { get { return _serverAddr; } }
        public int ServerPort { get { return _serverPort; } }

        public UserInfo Set(string uid, int serverID, string serverAddr, int serverPort)
        {
            _uid = uid;
            _serverID = serverID;
            _serverAddr = serverAddr;
            _serverPort = serverPort;
            return this;
        }

        /// <summary>
        /// Resets to the empty state: null strings, server id -1 and port 0. A server id of -1
        /// rather than 0 marks "no server". Returns this for chaining.
        /// </summary>
        public UserInfo Clear()
        {
            _uid = null;
            _serverID = -1;
            _serverAddr = null;
            _serverPort = 0;
            return this;
        }

        /// <summary>
        /// Reads the four fields by name from a JSON object. Null data, or any exception while
        /// reading (a missing key or a value of the wrong type), leaves the object cleared. Fields
        /// read before the failure are wiped by Clear too, so a half-filled record never survives.
        /// Returns this so Load can construct and decode in one expression.
        /// </summary>
        public UserInfo Decode(LitJson.JsonData data)
        {
            if (data != null)
            {
                try
                {
                    _uid = (string)data["UID"];
                    _serverID = (int)data["ServerID"];
                    _serverAddr = (string)data["ServerAddr"];
                    _serverPort = (int)data["ServerPort"];
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Clear();
                }
            }
            else
            {
                Clear();
            }
            return this;
        }

        /// <summary>
        /// Writes the same four keys that Decode reads, so Encode followed by Decode restores the
        /// same values.
        /// </summary>
        public LitJson.JsonData Encode()
        {
            return new LitJson.JsonData
            {
                ["UID"] = _uid,
                ["ServerID"] = _serverID,
                ["ServerAddr"] = _serverAddr,
                ["ServerPort"] = _serverPort,
            };
        }
    }

    /// <summary>
    /// Cached instance shared by GetUserInfo, Save and Clear; it stays null until Load runs.
    /// </summary>
    static UserInfo _userInfo;


    /// <summary>
    /// Builds a new JSON object of fixed device fields on every call and returns it serialized to a
    /// string.
    /// </summary>
    public static string GetMobileFalseData()
    {
        var json = new LitJson.JsonData
            {
                ["vCountry"] = "CN",
                ["vClientVersion"] = "1.0.0",
                ["vPackageName"] = "com.example.gameclient",
                ["vOS"] = "1",
                ["vDeviceName"] = "vivo",
                ["vOsVersion"] = "7.0.0",
                ["vTelecomOper"] = "cmss",
                ["iscreenWidth"] = 1280,
                ["iscreenHight"] = 760,
                ["iMemory"] = 8000,
                ["vMAC"] = "00:00:00:00",
                ["vGAID"] = "pcgaid",
                ["vAndroidID"] = "pcAndroidID",
                ["vUDID"] = "pcUDID",
                 ["vIMEI"] = "pcIMEI",
                 ["vIDFA"] = "pcIDFA",
                 ["vOpenUDID"] = "pcOpenUDID",
            };
        return json.ToJson();
    }



    public static UserInfo GetUserInfo()
    {
        if (_userInfo == null) { Load(); }
        return _userInfo;
    }   

    public static void Load()
    {
        _userInfo = new UserInfo().Decode(Core.LocalUserData.Instance.GetJsonData(Cookie.SaveKey.UserInfo));
    }

    public static void Save()
    {
        Core.LocalUserData.Instance.SaveData(Cookie.SaveKey.UserInfo, _userInfo.Encode(), true);
    }

    public static void Clear()
    {
        _userInfo?.Clear();
        // Stores null under the user key, so the next Load decodes null and yields a cleared
        // record. It also overwrites the "Version" entry with an empty string.
        Core.LocalUserData.Instance.SaveData(Cookie.SaveKey.UserInfo, null, true);
        Core.LocalUserData.Instance.SaveData("Version", "", false);
    }
}
