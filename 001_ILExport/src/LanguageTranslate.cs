/*
 * Translates text through a list of web translation endpoints, one request at a time, with
 * LangTranslateCacher in front. Translate answers from the cache when it can; otherwise it merges
 * the call into a matching queued request or enqueues a new one. _requestNext sends the head of
 * the queue through a child MyHttpRequest. RequestComplete parses the reply, caches it and
 * notifies the callbacks; on failure it rotates to the next endpoint before giving up.
 * ChatTranslate and SocialMailTranslate are the public entry points and broadcast
 * Translate_Complete.
 */
using System;
using System.Collections.Generic;
using Core;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 语言翻译
/// </summary>
public class LanguageTranslate : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance is null until this component has awoken.
    /// </summary>
    private static LanguageTranslate _instance;

    public static LanguageTranslate Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 语言枚举
    /// </summary>
    public static readonly string[] Language = new string[]
    {
        "af"    //  Afrikaans
        , "ar"  //  Arabic
        , "eu"  //  Basque
        , "be"  //  Byelorussian
        , "bg"  //  Bulgarian
        , "ca"  //  Catalan
        , "zh-CN"  //  Chinese
        , "cs"  //  Czech
        , "da"  //  Danish
        , "nl"  //  Dutch
        , "en"  //  English
        , "et"  //  Estonian
        , "fo"  //  Faeroese
        , "fi"  //  Finnish
        , "fr"  //  French
        , "de"  //  German
        , "el"  //  Greek
        , "iw"  //  Hebrew
        , "hu"  //  Hungarian
        , "is"  //  Icelandic
        , "id"  //  Indonesian
        , "it"  //  Italian
        , "ja"  //  Japanese
        , "ko"  //  Korean
        , "lv"  //  Latvian
        , "lt"  //  Lithuanian
        , "no"  //  Norwegian
        , "pl"  //  Polish
        , "pt"  //  Portuguese
        , "ro"  //  Romanian
        , "ru"  //  Russian
        , "sr"  //  SerboCroatian
        , "sk"  //  Slovak
        , "sl"  //  Slovenian
        , "es"  //  Spanish
        , "sv"  //  Swedish
        , "th"  //  Thai
        , "tr"  //  Turkish
        , "uk"  //  Ukrainian
        , "vi"  //  Vietnamese
        , "zh-CN"  //  Chinese, Simplified
        , "zh-TW"  //  Chinese, Traditional
        , "auto" // Auto
    };

    /// <summary>
    /// Endpoint templates: {0} is the source code, {1} the target code and {2} the escaped text;
    /// tryIndex selects the current one.
    /// </summary>
    protected static readonly string[] TranslateURLs =
    {
        "https://translate.google.net/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
        "https://translate.google.com/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
        "https://translate.google.cn/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
        "https://translate.google.hk/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
        "https://translate.google.jp/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
    };

    /// <summary>
    /// Used instead of TranslateURLs when the device language is Chinese or ChineseSimplified; its
    /// four entries allow up to four attempts per item.
    /// </summary>
    protected static readonly string[] TranslateURLs_cn =
    {
        "https://translate.google.cn/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
        "https://translate.google.net/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
        "https://translate.google.cn/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
        "https://translate.google.net/translate_a/single?client=gtx&sl={0}&tl={1}&ie=UTF-8&oe=UTF-8&dt=t&q={2}",
    };


    /// <summary>
    /// Endpoint index for the head item; reset to 0 after a success, or after every endpoint has
    /// failed for that item.
    /// </summary>
    protected int tryIndex = 0;

    protected readonly List<Pair<string, string>> Headers = new List<Pair<string, string>>
    {
        new Pair<string, string>("user-agent", @"Mozilla/5.0 (Macintosh; Intel Mac OS X 10_11_6) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/56.0.2924.87 Safari/537.36")
    };

    protected Action<string> _complateCall;

    protected MyHttpRequest _request;

    /// <summary>
    /// The head item stays queued while its request is in flight and is removed only in
    /// RequestComplete.
    /// </summary>
    protected readonly Queue<QueueItem> _waitingQueue = new Queue<QueueItem>();

    /// <summary>
    /// Reused across replies and cleared before each parse.
    /// </summary>
    protected readonly System.Text.StringBuilder resultBuilder = new System.Text.StringBuilder(1024);

    protected void Awake()
    {
        _instance = this;

        // 创建HTTP组件
        _request = new GameObject(typeof(MyHttpRequest).Name).AddComponent<MyHttpRequest>();
        // Parented to this object, so the HTTP helper is destroyed along with it.
        _request.transform.SetParent(transform, false);
    }

    /// <summary>
    /// 翻译
    /// </summary>
    /// <param name="content">原句</param>
    /// <param name="desLang">目标语言</param>
    /// <param name="srcLang">原句语言（auto自动检测）</param>
    protected void Translate(string content, SystemLanguage desLang, Action<string> completeCall, SystemLanguage srcLang = SystemLanguage.Unknown)
    {
        // Language is indexed by the enum's integer value, so its entries must stay in
        // SystemLanguage order; the default Unknown source goes through the same lookup.
        var desLangStr = Language[(int)desLang];

        // 查看本地是否有缓存
        string translatedString = LangTranslateCacher.Instance.Get(content, desLangStr);
        // A cache hit completes synchronously, before Translate returns.
        if (translatedString != null)
        {
            completeCall?.Invoke(translatedString);
            return;
        }
        // queue有则追加回叫
        foreach (var t in _waitingQueue)
        {
            // Only an identical content and language pair is merged; the OnComplete accessor
            // ignores a callback that is already attached.
            if (t.DesLang == desLang
                && t.Content == content
                && t.SrcLang == srcLang
                )
            {
                t.OnComplete += completeCall;
                return;
            }
        }

        _waitingQueue.Enqueue(new QueueItem(content, desLang, srcLang, completeCall));

        // Has no effect while a request is in flight, since _requestNext returns early;
        // RequestComplete then restarts the chain.
        RequestNext();
    }

    protected void RequestNext()
    {
        // Goes through the Repeat helper with zero delay and a count of 1, rather than calling
        // _requestNext directly.
        this.Repeat(0f, 1, i => _requestNext());
    }

    protected void _requestNext()
    {
        if (_request.Requesting)
        {
            return;
        }

        if (_waitingQueue.Count > 0)
        {
            // Peek, not Dequeue: RequestComplete relies on this item still being at the head of
            // the queue.
            var item = _waitingQueue.Peek();

            // The same device-language test as in RequestComplete picks the list, so tryIndex is
            // bounded by the list it is counted against.
            _request.Get(
                string.Format(
                    (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese) ? TranslateURLs_cn[tryIndex] : TranslateURLs[tryIndex],
                    Language[(int)item.SrcLang],
                    Language[(int)item.DesLang],
                    UnityWebRequest.EscapeURL(item.Content)),
            RequestComplete,
            Headers);
        }
    }

    protected void RequestComplete(string url, byte[] bytes)
    {
        // Null bytes mean MyHttpRequest saw a network or HTTP error.
        if (bytes != null)
        {
            tryIndex = 0; 
            var item = _waitingQueue.Dequeue();

            var str = System.Text.Encoding.UTF8.GetString(bytes);
            Debug.LogFormat("Translate => {0}", str);
            JsonData data = JsonMapper.ToObject(str);
            resultBuilder.Length = 0;
            // The reply's first element is a list of segments whose first field is translated
            // text; for example, segments ["Hello, ",...] and ["world",...] join to "Hello,
            // world".
            var data0 = data[0];
            for (int i = 0, imax = data0.Count; i < imax; i++)
            {
                resultBuilder.Append((string)data0[i][0]);
            }
            string result = resultBuilder.ToString();

            // Cached under the source text and target code only, so the source language is not
            // part of the key.
            LangTranslateCacher.Instance.Put(item.Content, Language[(int)item.DesLang], result);

            item.Complete(result);
        }
        else
        {
            var urlCount = (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese) ? TranslateURLs_cn.Length : TranslateURLs.Length;
            // With the four-entry list, failures at indices 0 to 3 bring tryIndex to 4; the item
            // is then dropped and its callbacks get null. Earlier failures retry the same item on
            // the next endpoint.
            if (++tryIndex >= urlCount)
            {
                tryIndex = 0;
                _waitingQueue.Dequeue().Complete(null);
            }
        }

        // Runs after both branches, so the queue keeps draining after successes and failures
        // alike.
        RequestNext();
    }

    public class QueueItem
    {
        protected Action<string> _onComplete;

        public string Content { get; private set; }

        public SystemLanguage DesLang { get; private set; }

        public SystemLanguage SrcLang { get; private set; }

        /// <summary>
        /// Remove-then-add keeps each delegate at most once, so a repeated Translate with the same
        /// callback does not fire it twice.
        /// </summary>
        public event Action<string> OnComplete
        {
            add
            {
                _onComplete -= value;
                _onComplete += value;
            }
            remove
            {
                _onComplete -= value;
            }
        }

        public QueueItem(string content, SystemLanguage desLang, SystemLanguage srcLang, Action<string> completeCall)
        {
            Content = content;
            DesLang = desLang;
            SrcLang = srcLang;
            OnComplete += completeCall;
        }

        public void Complete(string translated)
        {
            _onComplete?.Invoke(translated);
        }
    }


    /// <summary>
    /// The message is updated first, then onComplete runs, then Translate_Complete is broadcast
    /// with the message; if every endpoint fails, the translated text is null.
    /// </summary>
    public void ChatTranslate(ChatMessage message, SystemLanguage desLang, Action onComplete = null)
    {
        Translate(message.Message, desLang, retString =>
        {
            message.SetTranslatedMessage(retString);
            onComplete?.Invoke();
            CMDCenter.DispatchCmd("Translate_Complete", message);
        });
    }

    /// <summary>
    /// Same flow as ChatTranslate, but the result is stored in TransMessage.
    /// </summary>
    public void SocialMailTranslate(SocialMail message, SystemLanguage desLang, Action onComplete = null)
    {
        Translate(message.Message, desLang, retString =>
        {
            message.TransMessage = retString;
            onComplete?.Invoke();
            CMDCenter.DispatchCmd("Translate_Complete", message);
        });
    }
}
