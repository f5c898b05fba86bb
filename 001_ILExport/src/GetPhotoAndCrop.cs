/*
 * Drives the native photo pick-and-crop flow for the head photo. The token-less Open sends
 * RqtAliyunToken with the caller's settings as user data. HandlerNetWorkCmd receives the reply and
 * calls the other Open with the token, which builds a JSON parameter object and passes it to
 * NativeBridge as editHeadPhoto. The native side answers through NativeMessage, which turns the
 * reported state into a CMDCenter command. Init must set endpoint and bucketName first, or ossInfo
 * carries empty strings.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using Core;

public class GetPhotoAndCrop : NetWorkCmdComponent
{	
	public enum OpenMethod 
	{
		OpenAlbum,
		OpenCamera,
		Select
	}

	/// <summary>
	/// Carries the caller's Open arguments through the token request so they can be reused when the
	/// reply arrives.
	/// </summary>
	protected class AdditionData
	{
		internal string photoName;
		internal int croppedWidth;
		internal int croppedHeight;
		internal OpenMethod openMethod;

		internal AdditionData(string photoName, int croppedWidth, int croppedHeight, OpenMethod openMethod)
		{
			this.photoName = photoName;
			this.croppedWidth = croppedWidth;
			this.croppedHeight = croppedHeight;
			this.openMethod = openMethod;
		}
	}

	protected const string imageTempSaveURL = "Temp/temp.jpg";

	protected string requestTokenURL = "";
	protected string endpoint = "";
	protected string bucketName = "";

	public void Open(string photoName, int croppedWidth, int croppedHeight, AliyunAccessToken token, OpenMethod method)
	{
		JsonData param = new JsonData ();
		param ["method"] = method.ToString ();
		param ["uploadingTip"] = "uploading";
		// Both paths sit under Application.persistentDataPath; photoName serves as both the saved
		// file name and the ossInfo fileName.
		param ["tempSaveURL"] = Path.Combine(Application.persistentDataPath, imageTempSaveURL);
		param ["saveURL"] = Path.Combine(Application.persistentDataPath, photoName);
		// The aspect values are fixed at 1.0 by 1.0 whatever output size is requested.
		param ["aspectX"] = 1.0;
		param ["aspectY"] = 1.0;
		param ["outputX"] = croppedWidth;
		param ["outputY"] = croppedHeight;

		param ["ossInfo"] = GetOssInfo (photoName, token);

		param ["selectDialogTitle"] = Language.Trans("##HeadPhoto_Native_DialogTitle");
		param ["albumText"] = Language.Trans("##HeadPhoto_albumText");
		param ["cameraText"] = Language.Trans("##HeadPhoto_cameraText");
		param ["cancelText"] = Language.Trans("##Public_CancelButton");
		Call (param);
	}

	public void Open(string photoName, int croppedWidth, int croppedHeight, OpenMethod method)
	{
		new RqtAliyunToken (new AdditionData (photoName, croppedWidth, croppedHeight, method)).Exec ();
	}

	protected JsonData GetOssInfo(string fileName, AliyunAccessToken token)
	{
		// A null token gives a null ossInfo entry rather than an exception.
		if (token == null)
		{
			return null;
		}

		JsonData ossInfoJson = new JsonData 
		{
			["endpoint"] = endpoint,
			["bucketName"] = bucketName,
			["fileName"] = fileName,
			["AccessKeyId"] = token.AccessKeyId,
			["AccessKeySecret"] = token.AccessKeySecret,
			["SecurityToken"] = token.SecurityToken,
			["Expiration"] = token.Expiration,
		};
		return ossInfoJson;
	}

	protected void Call(JsonData param)
	{
		// The callback object name is the class name, which is also the name
		// NativeSDKManager.Awake gives this component's GameObject. The method name is read from a
		// NativeMessage delegate, so it follows renames.
		param ["callbackObjectName"] = this.GetType ().Name;
		param ["callbackMethodName"] = ((Action<string>)NativeMessage).Method.Name;
		NativeBridge.Call ("editHeadPhoto", param.ToJson ());
	}
		
	protected void NativeMessage(string paramStr)
	{
		Debug.LogFormat ("NativeMessage:{0}", paramStr);
		JsonData param = JsonMapper.ToObject (paramStr);
		string state = (string)param["state"];
		// Any state other than success or userCancel, including an unknown one, takes the failure
		// branch with errMessage.
		if (state.Equals ("success"))
		{
			JsonData userParam = param ["fromUnityParam"];
			Debug.LogFormat ("{0}: success, fromUnityParam:{1}", this.GetType().Name, userParam.ToJson());
			CMDCenter.DispatchCmd ("HeadPhoto_MyCustomSucc");
		}
		else if (state.Equals ("userCancel"))
		{
			Debug.LogFormat ("{0}: user cancel", this.GetType().Name);
			CMDCenter.DispatchCmd ("HeadPhoto_CustomCancel");
		}
		else
		{
			Debug.LogErrorFormat ("{0}: failure, errMessage:{1}", this.GetType().Name, (string)param["errMessage"]);
			CMDCenter.DispatchCmd ("HeadPhoto_MyCustomFail", (string)param["errMessage"]);
		}
	}


	public GetPhotoAndCrop Init(string endpoint, string bucketName)
	{
		this.endpoint = endpoint;
		this.bucketName = bucketName;
		return this;
	}

	public override void HandlerNetWorkCmd (MyNetRequester requester, INetResponse response)
	{
		if (requester is RqtAliyunToken)
		{
			if (response is MyErrResponse) 
			{
				CMDCenter.DispatchCmd ("HeadPhoto_RequestTokenFail");
			} 
			else 
			{
				// UserData is the AdditionData passed in by the token-less Open.
				var addData = (requester as RqtAliyunToken).UserData as AdditionData;				
				Open (addData.photoName, addData.croppedWidth, addData.croppedHeight, ((RqtAliyunToken.RspAliyunToken)response).Token, addData.openMethod);
			}
		}
	}
}
