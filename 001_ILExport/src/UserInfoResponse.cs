/*
 * Holds a player info response: an id, the server list parsed from JSON with LitJson, the selected
 * index into that list and the UTC time of parsing. Decode fills the object in place and returns
 * it, and it uses the cookie's stored id when the JSON has no "uid". Server resolves the selection
 * and resets an out-of-range index to 0 when the list is not empty. ServerInfo reads and writes
 * one entry with the same four keys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

/// <summary>
/// 玩家信息
/// </summary>
public class UserInfoResponse
{
#region 字段及属性

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string UID_;
    /// <summary>
    /// 玩家ID
    /// </summary>
    public string UID { get { return UID_; } private set { UID_ = value; } }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ServerInfo> ServerList_;
    /// <summary>
    /// 服务器列表
    /// </summary>
    public List<ServerInfo> ServerList { get { return ServerList_; } private set { ServerList_ = value; } }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int SelectedServerIndex_;
    /// <summary>
    /// 选中的服务器索引
    /// </summary>
    public int SelectedServerIndex { get { return SelectedServerIndex_; } private set { SelectedServerIndex_ = value; } }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime GetTime_;
    public DateTime GetTime { get { return GetTime_; } private set { GetTime_ = value; } }



    public ServerInfo Server
    {
        get
        {
            var i = SelectedServerIndex;
            // With three servers and index 5, the index is reset to 0 and the first server is
            // returned; with no servers the result is null.
            if (i >= 0 && i < ServerList.Count)
            {
                return ServerList[i];
            }
            else if (ServerList.Count > 0)
            {
                // The assignment inside the indexer keeps the reset index for later calls.
                return ServerList[SelectedServerIndex = 0];
            }
            else
                return null;
        }
    }
#endregion

#region 结果解析

    public class ServerInfo
    {
        /// <summary>
        /// 服务器编号
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// 服务器名称
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 服务器IP地址
        /// </summary>
        public string Addr { get; private set; }
        /// <summary>
        /// 服务器端口号
        /// </summary>
        public int Port { get; private set; }


        public ServerInfo Decode(JsonData json)
        {
            // Each key is read directly, without the presence check that uid gets.
            Id = (int)json["id"];
            Name = (string)json["name"];
            Addr = (string)json["addr"];
            Port = (int)json["port"];
            return this;
        }

        public JsonData Encode()
        {
            // Writes the same four keys that Decode reads, so an encoded entry can be decoded
            // back.
            var data = new JsonData();
            data["id"] = Id;
            data["name"] = Name;
            data["addr"] = Addr;
            data["port"] = Port;
            return data;
        }
    }

    public UserInfoResponse Decode(JsonData json)
    {
        JsonData result;
        if (json.TryGet("uid", out result))
        {
            this.UID = (string)result;
        }
        else
        {
            // Without a uid in the JSON, the id stored in the cookie is used.
            this.UID = Cookie.GetUserInfo().UID;
        }
        // Reusing and clearing the list makes a second Decode replace the servers instead of
        // appending to them.
        if (this.ServerList != null)
            this.ServerList.Clear();
        else
            this.ServerList = new List<ServerInfo>();
        var list = json["serverList"];
        foreach (JsonData item in list)
        {
            this.ServerList.Add(new ServerInfo().Decode(item));
        }

        // The selection restarts at the first server after every decode.
        SelectedServerIndex = 0;

        // Records when this response was decoded, in UTC.
        GetTime = DateTime.UtcNow;
        return this;
    }
#endregion
};
