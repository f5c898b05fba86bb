/*
 * Decodes the resource-update description between two versions into a DLL address and a list of
 * files to download. Decode must read fromVersion and toVersion first, because both the DLL URL
 * and every ResItem URL are built from them by UpdateUtils.ResUpdateUrl, which is why each ResItem
 * is handed the parent instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public class ResUpdateInfo
{
    public string FromVersion { get; private set; }
    public string ToVersion { get; private set; }

    public string DllUrl { get; private set; }

    public List<ResItem> ResList { get; private set; }

    public ResUpdateInfo Decode(JsonData json)
    {
        FromVersion = (string)json["fromVersion"];
        ToVersion = (string)json["toVersion"];
        JsonData value;
        if (json.TryGet("dllUrl", out value))
        {
            // The raw dllUrl value is combined with both versions; when the key is missing, DllUrl
            // is null.
            DllUrl = UpdateUtils.ResUpdateUrl(FromVersion, ToVersion, (string)value);
        }
        else
        {
            DllUrl = null;
        }
        if (json.TryGet("resList", out value))
        {
            // Reusing an instance clears the old list rather than appending to it; if resList is
            // absent, the list becomes null, not empty.
            if (null != ResList)
            {
                ResList.Clear();
            }
            else
            {
                ResList = new List<ResItem>();
            }
            foreach (JsonData resItemJson in value)
            {
                ResList.Add(new ResItem().Decode(resItemJson, this));
            }
        }
        else
        {
            ResList = null;
        }
        return this;
    }

    public class ResItem
    {
        /// <summary>
        /// 名称（暂时只有硬盘空间检查才需要，其他地方没用）
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 相对于资源目录的文件名
        /// </summary>
        public string File { get; private set; }

        public string Url { get; private set; }

        public string Md5 { get; private set; }

        public int Size { get; private set; }

        public ResItem Decode(JsonData json, ResUpdateInfo resUpdateInfo)
        {
            JsonData resolution;
            if (json.TryGet("name", out resolution))
            {
                Name = (string)resolution;
            }
            else
            {
                Name = null;
            }

            // file and url are read without TryGet, unlike name and md5.
            File = (string)json["file"];
            Url = UpdateUtils.ResUpdateUrl(resUpdateInfo.FromVersion, resUpdateInfo.ToVersion, (string)json["url"]);

            if (json.TryGet("md5", out resolution))
            {
                Md5 = (string)resolution;
                // The md5 field carries the size after a '|', so "abc|2048" gives Size 2048;
                // int.Parse throws when there is no second part or it is not a number. Without
                // md5, Size keeps its earlier value, which is 0 on a new item.
                Size = int.Parse(Md5.Split('|')[1]);
            }
            else
            {
                Md5 = null;
            }

            return this;
        }
    }
}
