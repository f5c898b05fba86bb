/*
 * Caches translated sentences in a JSON file, keyed first by source sentence and then by language
 * code. The singleton loads the file lazily on the first Get or Put, and each Put rewrites the
 * whole file with every cached sentence. Sentence holds a source and its per-language Translated
 * entries. The file is an array of objects with Source and an optional Translateds list, whose
 * items carry CachedTime, LangID and Value.
 */
using System.Collections.Generic;
using LitJson;
using Core;

public class LangTranslateCacher
{

    /// <summary>
    /// Created on first access of Instance, with no locking.
    /// </summary>
    private static LangTranslateCacher _instance;

    public static LangTranslateCacher Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LangTranslateCacher();
            }
            return _instance;
        }
    }

    protected const string FileName = "LangTranslate.json";

    /// <summary>
    /// Stays null until Load runs, and Load treats null as "file not read yet", so the file is read
    /// only once while this stays set.
    /// </summary>
    protected Dictionary<string, Sentence> sentenceDict;

    /// <summary>
    /// 获取原句被翻译后的句子
    /// </summary>
    /// <param name="source">原句</param>
    /// <param name="langCode">目标语言代号</param>
    public string Get(string source, string langCode)
    {
        // Returns null both for an unknown sentence and for a known sentence with no entry for
        // langCode, so callers cannot tell these cases apart.
        Load();

        Sentence cachedSentence;
        if (sentenceDict.TryGetValue(source, out cachedSentence))
        {
            return cachedSentence.Get(langCode);
        }
        return null;
    }

    /// <summary>
    /// 存储翻译后的句子
    /// </summary>
    /// <param name="source">原句</param>
    /// <param name="langCode">目标语言代号</param>
    /// <param name="value">翻译结果</param>
    public LangTranslateCacher Put(string source, string langCode, string value)
    {
        Load();

        Sentence cachedSentence;
        if (sentenceDict.TryGetValue(source, out cachedSentence))
        {
            cachedSentence.Put(langCode, value);
        }
        else
        {
            // Sentence.Put returns the sentence itself, so a new sentence can be built and added
            // in one expression.
            sentenceDict.Add(source, new Sentence(source).Put(langCode, value));
        }

        // Writes the full cache every time, so the cost of each Put grows with the number of
        // cached sentences.
        Save();

        return this;
    }

    protected void Load()
    {
        if (sentenceDict != null)
        {
            return;
        }

        sentenceDict = new Dictionary<string, Sentence>();
        // A missing file gives null content and leaves an empty cache; the next Put creates the
        // file.
        var content = ResourceManager.Instance.FileReadTry(FileName);
        if (content != null)
        {
            Decode(JsonMapper.ToObject(content));
        }
    }

    protected void Save()
    {
        // Lets Encode run even if Save is reached before any Load.
        if (sentenceDict == null)
        {
            sentenceDict = new Dictionary<string, Sentence>();
        }

        ResourceManager.Instance.FileWrite(FileName, Encode().ToJson());
    }

    protected void Decode(JsonData json)
    {
        foreach (JsonData sentenceJson in json)
        {
            var sentence = new Sentence(sentenceJson);
            // A duplicate Source in the file makes Dictionary.Add throw, leaving sentenceDict
            // non-null but only partly filled.
            sentenceDict.Add(sentence.Source, sentence);
        }
    }

    protected JsonData Encode()
    {
        JsonData json = new JsonData();

        foreach (var pair in sentenceDict)
        {
            json.Add(pair.Value.Encode());
        }

        return json;
    }

    public class Sentence
    {
        public string Source { get; protected set; }

        public Dictionary<string, Translated> Translateds { get; protected set; }

        public Sentence(string source)
        {
            Source = source;
        }

        public Sentence(JsonData json)
        {
            Decode(json);
        }

        public string Get(string langCode)
        {
            Translated result;
            // A sentence built with the source-only constructor has no Translateds until its first
            // Put.
            if (Translateds != null && Translateds.TryGetValue(langCode, out result))
            {
                return result.Value;
            }
            return null;
        }

        public Sentence Put(string langCode, string value)
        {
            if (Translateds == null)
            {
                Translateds = new Dictionary<string, Translated>();
            }

            Translated translated;
            // An existing entry is updated in place and keeps its CachedTime; a new one starts
            // with CachedTime 0, because neither non-JSON constructor sets it.
            if (!Translateds.TryGetValue(langCode, out translated))
            {
                translated = new Translated(langCode, value);
            }
            else
            {
                translated.SetValue(value);
            }

            // Stores a new entry, and simply reassigns the same object for an existing one.
            Translateds[translated.LangID] = translated;

            return this;
        }

        public Sentence Decode(JsonData json)
        {
            Source = (string)json["Source"];

            JsonData translatedListJson;
            // Translateds is optional in the JSON; without it the property stays null, which Get
            // and Put both handle.
            if (json.TryGet("Translateds", out translatedListJson))
            {
                Translateds = new Dictionary<string, Translated>();

                foreach (JsonData translatedJson in translatedListJson)
                {
                    var translated = new Translated(translatedJson);
                    // A duplicate LangID within one sentence makes Add throw.
                    Translateds.Add(translated.LangID, translated);
                }
            }

            return this;
        }

        public JsonData Encode()
        {
            var json = new JsonData
            {
                ["Source"] = Source,
            };

            // Leaves out Translateds when it is null, which matches Decode treating the key as
            // optional.
            if (Translateds != null)
            {
                JsonData translatedListJson = new JsonData();

                foreach (var pair in Translateds)
                {
                    translatedListJson.Add(pair.Value.Encode());
                }

                json["Translateds"] = translatedListJson;
            }

            return json;
        }
    }

    public class Translated
    {
        /// <summary>
        /// Assigned only in Decode, so entries created through Put are saved with 0.
        /// </summary>
        public int CachedTime { get; protected set; }
        public string LangID { get; protected set; }
        public string Value { get; protected set; }

        public Translated(string langCode)
        {
            LangID = langCode;
        }

        public Translated(string langCode, string value)
        {
            LangID = langCode;
            Value = value;
        }

        public Translated(JsonData json)
        {
            Decode(json);
        }

        public Translated SetValue(string value)
        {
            Value = value;
            return this;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public Translated Decode(JsonData json)
        {
            // Each of the three keys must be present, and its stored JSON type must match the
            // cast.
            CachedTime = (int)json["CachedTime"];
            LangID = (string)json["LangID"];
            Value = (string)json["Value"];
            return this;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public JsonData Encode()
        {
            return new JsonData
            {
                ["CachedTime"] = CachedTime,
                ["LangID"] = LangID,
                ["Value"] = Value,
            };
        }
    }
}
