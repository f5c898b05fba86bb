using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// The game's strings. A text "##key" is looked up by key; any text then has its {arg0},
    /// {arg1}, ... filled with the arguments. An unknown key comes back as given. A strings file
    /// has one "key&lt;TAB&gt;text" per line; empty lines and lines starting with // are skipped.
    /// </summary>
    public static class Language
    {
        const string KeyPrefix = "##";

        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string Trans(string text, params object[] args)
        {
            string ret = text;
            string value;
            if (text != null && text.StartsWith(KeyPrefix) && strings.TryGetValue(text.Substring(KeyPrefix.Length), out value))
            {
                ret = value;
            }
            if (ret != null && args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    ret = ret.Replace("{arg" + i + "}", args[i] == null ? string.Empty : args[i].ToString());
                }
            }
            return ret;
        }

        /// <summary>
        /// Replaces the strings with those of the file at path (in data/), then calls back.
        /// </summary>
        public static void LoadConfig(string path, Action callback)
        {
            ResourceManager.Instance.Load<TextAsset>(path, asset =>
            {
                strings.Clear();
                if (asset != null)
                {
                    DynamicAddLanguage(asset.text);
                }
                ResourceManager.Instance.UnloadFile(path);
                callback?.Invoke();
            }, ResourceManager.CacheType.None);
        }

        /// <summary>
        /// Adds the strings of a file's text; a key given again takes the new text.
        /// </summary>
        public static void DynamicAddLanguage(string text)
        {
            string[] lines = text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                int index = line.IndexOf('\t');
                if (line.StartsWith("//") || index < 1)
                {
                    continue;
                }
                strings[line.Substring(0, index)] = line.Substring(index + 1);
            }
        }
    }
}
