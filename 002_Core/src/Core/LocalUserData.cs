using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Settings kept on the device, in a JSON file under Application.persistentDataPath: values of
    /// the device (GetString, SaveData, ...) and, after InitPlayerData, values of the logged-in
    /// player (GetPlayerString, SavePlayerData, ...), each player under his own id. A save with
    /// flush false stays in memory until the next save that flushes.
    /// </summary>
    public class LocalUserData
    {
        const string FileName = "LocalUserData.json";
        const string PlayersKey = "players";

        static LocalUserData instance;

        public static LocalUserData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LocalUserData();
                }
                return instance;
            }
        }

        readonly JsonData data;
        JsonData playerData;

        LocalUserData()
        {
            string file = FilePath;
            data = File.Exists(file) ? JsonMapper.ToObject(File.ReadAllText(file)) : new JsonData();
            data.SetJsonType(JsonType.Object);
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        /// <summary>
        /// Selects the player whose values the Player methods use, and notes when he logged in.
        /// </summary>
        public void InitPlayerData(int userID, int loginTime)
        {
            if (!data.ContainsKey(PlayersKey))
            {
                data[PlayersKey] = new JsonData();
                data[PlayersKey].SetJsonType(JsonType.Object);
            }
            JsonData players = data[PlayersKey];
            string key = userID.ToString();
            if (!players.ContainsKey(key))
            {
                players[key] = new JsonData();
                players[key].SetJsonType(JsonType.Object);
            }
            playerData = players[key];
            playerData["loginTime"] = loginTime;
            Flush();
        }

        /// <summary>
        /// Whether the key holds a value of the device or of the current player.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return data.ContainsKey(key) || (playerData != null && playerData.ContainsKey(key));
        }

        public string GetString(string key)
        {
            return AsString(Get(data, key));
        }

        public int GetInteger(string key)
        {
            return AsInteger(Get(data, key));
        }

        public JsonData GetJsonData(string key)
        {
            return Get(data, key);
        }

        /// <summary>
        /// A null value removes the key.
        /// </summary>
        public void SaveData(string key, object value, bool flush)
        {
            Set(data, key, value, flush);
        }

        public string GetPlayerString(string key)
        {
            return AsString(Get(playerData, key));
        }

        public int GetPlayerInteger(string key)
        {
            return AsInteger(Get(playerData, key));
        }

        public JsonData GetPlayerJsonData(string key)
        {
            return Get(playerData, key);
        }

        public void SavePlayerData(string key, object value, bool flush = true)
        {
            Set(playerData, key, value, flush);
        }

        static JsonData Get(JsonData target, string key)
        {
            return target != null && target.ContainsKey(key) ? target[key] : null;
        }

        /// <summary>
        /// A missing key reads as "", as PlayerPrefs.GetString gives it.
        /// </summary>
        static string AsString(JsonData value)
        {
            return value == null ? "" : value.IsString ? (string)value : ToJson(value);
        }

        /// <summary>
        /// JsonData.ToJson() keeps its first text even after a value under it changes; writing
        /// through a JsonWriter always reads the values.
        /// </summary>
        static string ToJson(JsonData value)
        {
            JsonWriter writer = new JsonWriter();
            value.ToJson(writer);
            return writer.ToString();
        }

        static int AsInteger(JsonData value)
        {
            return value != null && value.IsInt ? (int)value : 0;
        }

        void Set(JsonData target, string key, object value, bool flush)
        {
            if (target == null)
            {
                Debug.LogErrorFormat("LocalUserData: no player data for key {0}, InitPlayerData first", key);
                return;
            }
            if (value == null)
            {
                if (target.ContainsKey(key))
                {
                    target.Remove(key);
                }
            }
            else if (value is JsonData || value is string || value is bool)
            {
                target[key] = value as JsonData ?? new JsonData(value);
            }
            else
            {
                // Numbers of any integer type are kept as ints, which GetInteger reads.
                target[key] = Convert.ToInt32(value);
            }
            if (flush)
            {
                Flush();
            }
        }

        void Flush()
        {
            string file = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, ToJson(data));
        }
    }
}
