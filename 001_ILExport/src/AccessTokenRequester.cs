/*
 * Fetches a credential JSON with an HTTP GET inside a coroutine and hands an AliyunAccessToken to
 * the caller's callback. Exec only starts the coroutine, so the result arrives on a later frame.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class AccessTokenRequester : MonoBehaviour {

	public void Exec(string url, Action<AliyunAccessToken> call)
	{
		StartCoroutine (_Exec (url, call));
	}
	
	System.Collections.IEnumerator _Exec(string url, Action<AliyunAccessToken> call)
	{
		UnityWebRequest uwr = UnityWebRequest.Get(url);
		yield return uwr.SendWebRequest();

		if (uwr.isNetworkError || uwr.isHttpError)
		{
			Debug.LogErrorFormat ("http request failure! => error:\n{0}", uwr.error);
			// On a network or HTTP error the callback receives null, so every caller must handle a
			// missing token.
			call?.Invoke (null);
		} 
		else 
		{				
			var result = uwr.downloadHandler.text;

			Debug.LogFormat ("Respones => code:{0}, url:{1}", uwr.responseCode, url);
			var data = LitJson.JsonMapper.ToObject (result);

			var AccessKeyId = (string)data ["AccessKeyId"];
			var AccessKeySecret = (string)data ["AccessKeySecret"];
			var SecurityToken = (string)data ["SecurityToken"];
			var Expiration = (string)data ["Expiration"];

			Debug.LogFormat ("AccessKeyId:{0}, Expiration:{1}", AccessKeyId, Expiration);
			call?.Invoke (new AliyunAccessToken (AccessKeyId, AccessKeySecret, SecurityToken, Expiration));
		}
	}
}
