/*
 * Requests temporary credentials on the Aliyun channel and turns the reply into an RspAliyunToken.
 * The user data is passed along unchanged so the handler, such as GetPhotoAndCrop, can continue
 * its work. Decode reads a UTF-8 JSON string only when the transport code is 0.
 */
using System;
using UnityEngine;
using Core;


// 请求阿里云token
// 上行数据说明：
//		body byte type        1

// 下行数据说明：
//		body byte type        1
//		body byte code        结果码
//		body RspToken result  返回token对象

public class RqtAliyunToken : MyNetRequester 
{
	public const byte TYPE = 1;

	public class RspAliyunToken : INetResponse
	{
		protected AliyunAccessToken _token;

		public AliyunAccessToken Token
		{
			get { return _token; }
		}

		public RspAliyunToken(NetRequester requester, AliyunAccessToken token) : base(requester)
		{
			_token = token;
		}


	}

	protected object _userData;
	public object UserData { get { return _userData; } }

	public RqtAliyunToken(object userData = null)
		: base(NetChannels.Aliyun, NetConnectName.Default)
	{
		this._userData = userData;		
	}

	protected override void Encode(ByteArray data)
	{
		// The request is the type byte alone (上行数据说明 above); the user data stays for the reply.
	}



	protected override INetResponse Decode(ByteArray data)
	{
		base.Decode(data);
		if(_code == 0)
		{
			string result = data.ReadUTF8();

			Debug.LogFormat ("{0} request result received", this.GetType().Name);
			var obj = LitJson.JsonMapper.ToObject (result);

			// StatusCode arrives as a string and is parsed, so "200" becomes 200. Any other value
			// produces an error response with code -1, which GetPhotoAndCrop reports as
			// HeadPhoto_RequestTokenFail.
			int statusCode = Convert.ToInt32 ((string)obj ["StatusCode"]);
			if (statusCode == 200) 
			{
				var AccessKeyId = (string)obj ["AccessKeyId"];
				var AccessKeySecret = (string)obj ["AccessKeySecret"];
				var SecurityToken = (string)obj ["SecurityToken"];
				var Expiration = (string)obj ["Expiration"];
				
				Debug.LogFormat ("AccessKeyId:{0}, Expiration:{1}", AccessKeyId, Expiration);
				return new RspAliyunToken (this, new AliyunAccessToken (AccessKeyId, AccessKeySecret, SecurityToken, Expiration));
			}
			else
			{
				Debug.LogErrorFormat("{0} Request Error , reuslt string = {1}", this.GetType().Name, result);
				return new MyErrResponse (this, -1);
			}
		}

		// A nonzero transport code returns null and no error response.
		return null;
	}
}
