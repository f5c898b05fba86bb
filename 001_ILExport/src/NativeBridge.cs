/*
 * Static helpers that reach the current Android activity through UnityPlayer.currentActivity and
 * invoke a Java method on it. Each call looks up the activity again and logs the result. Any
 * exception is logged instead of thrown, and the call then returns null or default(T).
 */
using System;
using UnityEngine;

public class NativeBridge
{
	public static string Call(string type, string content = null)
	{
		string result = null;
		try
		{
			AndroidJavaClass _JavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var activity = _JavaClass?.GetStatic<AndroidJavaObject>("currentActivity");
			// Every string call goes through the single Java method unity2android, with type
			// choosing the action and content carrying its JSON or text payload.
			result = activity?.Call<string>("unity2android", type, content);
			Debug.LogFormat ("Call Native => {0}", result);
		}
		catch (Exception e)
		{
			Debug.LogException (e);
		}
		return result;
	}

	public static T Call<T>(string functionName)
	{
		T result = default(T);
		try
		{
			AndroidJavaClass _JavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var activity = _JavaClass?.GetStatic<AndroidJavaObject>("currentActivity");
			if (activity != null) 
			{
				// The generic forms call functionName directly, and a missing activity just leaves
				// default(T).
				result = activity.Call<T> (functionName);
			}
			Debug.LogFormat ("Call Native => {0}", result);
		}
		catch (Exception e)
		{
			Debug.LogException (e);
		}
		return result;
	}

	public static T Call<T>(string functionName, string param)
	{
		T result = default(T);
		try
		{
			AndroidJavaClass _JavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var activity = _JavaClass?.GetStatic<AndroidJavaObject>("currentActivity");
			if (activity != null) 
			{
				result = activity.Call<T> (functionName, param);
			}
			Debug.LogFormat ("Call Native => {0}", result);
		}
		catch (Exception e)
		{
			Debug.LogException (e);
		}
		return result;
	}
}
