/*
 * Scene singleton that passes calls and events between the game and native Android code. Awake
 * registers the instance and creates a child GetPhotoAndCrop whose GameObject name matches the
 * callback object name that GetPhotoAndCrop sends to native code. CallAndroid forwards calls to
 * the current activity only on Android with isDebug off. NativeMessage parses JSON from native
 * code and routes it by its type field to back-key, purchase-query, purchase-result or login
 * handling.
 */
using System;
using UnityEngine;
using LitJson;
using Core;

public class NativeSDKManager : MonoBehaviour
{
	public static bool isDebug = false;

	private const string GooglePay = "GooglePay";
	private const string GoogleQuery = "GoogleQuery";
	private const string GoogleLogin = "GoogleLogin";

	private static NativeSDKManager _instance;
	public static NativeSDKManager Instance
	{
		get { return _instance; }
	}

	protected GetPhotoAndCrop getPhotoAndCrop = null;
	public GetPhotoAndCrop GetPhotoAndCrop
	{
		get { return getPhotoAndCrop; }
	}

	protected void Awake()
	{
		// A second instance throws, so only one NativeSDKManager may exist and the first one stays
		// registered.
		if (_instance != null) 
		{
			throw new Exception (string.Format ("{0}: The instance has already existed", this.GetType().Name));
		}
		_instance = this;
		getPhotoAndCrop = new GameObject (typeof(GetPhotoAndCrop).Name).AddComponent<GetPhotoAndCrop> ();
		getPhotoAndCrop.transform.SetParent (this.transform, false);
	}

	public void CallAndroid(string callName, params System.Object[] args)
	{
		// On other platforms, or with isDebug set, the call is skipped without notice and the
		// generic overload returns default(T).
		if (Application.platform == RuntimePlatform.Android && !isDebug)
		{
			AndroidJavaClass _JavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var activity = _JavaClass?.GetStatic<AndroidJavaObject>("currentActivity");
			if (activity == null)
			{
				TipsCoontrol.Show("activity is Error!");
			}
			else
			{
				try
				{
					activity.Call(callName, args);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}

	public T CallAndroid<T>(string callName, params System.Object[] args)
	{
		T result = default(T);
		if (Application.platform == RuntimePlatform.Android && !isDebug)
		{
			AndroidJavaClass _JavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var activity = _JavaClass?.GetStatic<AndroidJavaObject>("currentActivity");
			if (activity == null)
			{
				TipsCoontrol.Show("activity is Error!");
			}
			else
			{
				try
				{
					result = activity.Call<T>(callName, args);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
		return result;
	}

	protected void NativeMessage(string jsonString)
	{
		Debug.LogFormat ("{0}:NativeMessage:{1}", this.GetType ().Name, jsonString);
		JsonData jd = JsonMapper.ToObject (jsonString);

		string type = (string)jd ["type"];
		if (type.Equals ("onKeyDown"))
		{
			var keyCode = (int)jd ["keyCode"];
			// Only keyCode 4 is handled, and the back command fires only once the forced guide is
			// complete.
			if (keyCode == 4)
			{
				if (GuideTriggerControl.Instance.IsCompleteForceGuide())
				{
					CMDCenter.DispatchCmd("Native_KeyDown_Back");
				}
			}
		}
		else if(type.Equals(GoogleQuery)){
			var querys = (string)jd ["querys"];
			Player.Instance.PayGroup.UpdateMoney (querys);
		}
		else if (type.Equals(GooglePay)) 
		{
			var succ = (bool)jd ["result"];
			if (succ) 
			{
				// LitJson holds the number as an int, so it is cast to int first and then narrowed
				// to ushort. In an unchecked context this keeps the low 16 bits: 70000 becomes
				// 4464.
				var payId = (ushort)(int)jd ["payId"];
				var original = (string)jd ["original"];
				var signature = (string)jd ["signature"];

				Player.Instance.PayGroup.GooglePayBack (payId, original, signature);
			} 
			else 
			{
				TipsCoontrol.Show (Language.Trans("##3192"));
			}
		}
		else if (type.Equals (GoogleLogin)) 
		{
			var succ = (bool)jd ["result"];
			if (succ) 
			{
				var id = (string)jd ["id"];
				var token = (string)jd ["token"];

				// On success the id and token go to whatever handles PlatForm_LoginComplete,
				// tagged as GooglePlay.
				CMDCenter.DispatchCmd ("PlatForm_LoginComplete", BindPlatForm.GooglePlay, id, token);
			} 
			else 
			{
				TipsCoontrol.Show (Language.Trans("##3193"));
			}
		}
	}
}
