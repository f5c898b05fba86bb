/*
 * Runs one UnityWebRequest at a time and reports on it by polling in Update. Get and Post store
 * the callbacks, send the request and hold it in _request. Each frame, Update either reports
 * progress or, once the request is done, calls the completion callback with the response bytes
 * (null on error). It then clears _request so the next request can start.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 用于HTTP请求
/// </summary>
public class MyHttpRequest : MonoBehaviour
{

    public bool Requesting
    {
        // True from the send until Update has finished delivering the completion callback.
        get { return _request != null; }
    }

    protected UnityWebRequest _request;

    protected Action<string, byte[]> _completeCall;

    protected Action<string, float> _progressCall;

    public void Get(string url, Action<string, byte[]> completeCall, List<Pair<string, string>> headers = null, Action<string, float> progressCall = null)
    {
        // A second call while busy is logged and dropped, and its callback never runs.
        if (_request != null)
        {
            Debug.LogErrorFormat("request is exist!");
            return;
        }

        _completeCall = completeCall;
        _progressCall = progressCall;

        var request = UnityWebRequest.Get(url);
        
        // A null header list counts as zero headers.
        for (int i = 0, imax = headers == null ? 0 : headers.Count; i < imax; i++)
        {
            request.SetRequestHeader(headers[i].Key, headers[i].Value);
        }

        _request = request;
        request.SendWebRequest();

        Debug.LogFormat("http GET => {0}", url);
    }

    public void Post(string url, Dictionary<string, string> form, Action<string, byte[]> completeCall, List<Pair<string, string>> headers = null, Action<string, float> progressCall = null)
    {
        if (_request != null)
        {
            Debug.LogErrorFormat("request is exist!");
            return;
        }

        _completeCall = completeCall;
        _progressCall = progressCall;

        var request = UnityWebRequest.Post(url, form);

        for (int i = 0, imax = headers == null ? 0 : headers.Count; i < imax; i++)
        {
            request.SetRequestHeader(headers[i].Key, headers[i].Value);
        }

        _request = request;
        request.SendWebRequest();

        Debug.LogFormat("http POST => {0}", url);
    }

    protected void Update()
    {
        if (_request != null)
        {
            if (_request.isDone)
            {
                if (_request.isNetworkError || _request.isHttpError)
                {
                    Debug.LogErrorFormat("http request failure => url:{0}\n error:\n{1}", _request.url, _request.error);
                    // Callback exceptions are logged, so _request is still cleared below.
                    try
                    {
                        _completeCall?.Invoke(_request.url, null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                else
                {
                    Debug.LogFormat("http request success => url:{0}", _request.url);
                    try
                    {
                        _completeCall?.Invoke(_request.url, _request.downloadHandler.data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                // Cleared only after the callback returns, so a callback that calls Get or Post
                // still sees a request and is rejected.
                _request = null;
            }
            else if (_progressCall != null)
            {
                // Progress is reported once per frame while the request is unfinished.
                try
                {
                    _progressCall.Invoke(_request.url, _request.downloadProgress);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
