// Part of the Unity engine stand-in written for this project: UnityEngine.Networking.UnityWebRequest
// over System.Net.Http.HttpClient. SendWebRequest starts the request in the background; the returned
// operation is done (and a coroutine yielding on it resumes) on the frame after the response or the
// failure is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Requests go through one shared HttpClient: Get and Post build a request, SendWebRequest runs
    /// Run on a worker thread, and Run fills the download handler, the error text and the response
    /// code before handing the operation back through SetDone.
    /// </summary>
    public class DownloadHandler
    {
        private byte[] m_Data;

        public byte[] data
        {
            get { return m_Data; }
        }

        public string text
        {
            get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); }
        }

        internal void SetData(byte[] bytes)
        {
            m_Data = bytes;
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// HttpClient's default 100-second timeout applies here, so a slower response ends as a
        /// network error; Unity's UnityWebRequest has no timeout unless one is set.
        /// </summary>
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly string m_Method;
        private readonly HttpContent m_Content;
        private readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
        private UnityWebRequestAsyncOperation m_Operation;
        private string m_Error;
        private bool m_IsNetworkError;
        private long m_ResponseCode;

        private UnityWebRequest(string url, string method, HttpContent content)
        {
            this.url = url;
            m_Method = method;
            m_Content = content;
            downloadHandler = new DownloadHandlerBuffer();
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", null);
        }

        // The fields go as an application/x-www-form-urlencoded body.
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            return new UnityWebRequest(uri, "POST", new FormUrlEncodedContent(formFields));
        }

        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }

        public string url { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        // Done at the start of the frame after the response came in, as the operation is.
        public bool isDone
        {
            get { return m_Operation != null && m_Operation.isDone; }
        }

        /// <summary>
        /// Progress jumps from 0 to 1 on completion, while Unity reports partial values as the body
        /// downloads.
        /// </summary>
        public float downloadProgress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return m_Error; }
        }

        // No connection or no complete response.
        public bool isNetworkError
        {
            get { return m_IsNetworkError; }
        }

        public bool isHttpError
        {
            get { return responseCode >= 400; }
        }

        public long responseCode
        {
            get { return m_ResponseCode; }
        }

        public void Dispose()
        {
            if (m_Content != null)
            {
                m_Content.Dispose();
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            m_Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its method cannot be changed");
            }
            m_Operation = new UnityWebRequestAsyncOperation();
            Task.Run(() => Run());
            return m_Operation;
        }

        private async Task Run()
        {
            try
            {
                HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(m_Method), url);
                message.Content = m_Content;
                foreach (KeyValuePair<string, string> header in m_Headers)
                {
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && m_Content != null)
                    {
                        m_Content.Headers.Remove(header.Key);
                        m_Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(message))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    int code = (int)response.StatusCode;
                    if (downloadHandler != null)
                    {
                        downloadHandler.SetData(body);
                    }
                    if (code >= 400)
                    {
                        m_Error = string.Format("HTTP/{0} {1} {2}", response.Version, code, response.ReasonPhrase);
                    }
                    m_ResponseCode = code;
                }
            }
            catch (Exception e)
            {
                m_Error = e.GetBaseException().Message;
                m_IsNetworkError = true;
            }
            m_Operation.SetDone();
        }
    }
}
