/// <summary>
/// Holds the four credential strings, which are read-only from outside and set once in the
/// constructor; RqtAliyunToken and AccessTokenRequester build it from JSON, and GetPhotoAndCrop
/// copies the strings into ossInfo.
/// </summary>
public class AliyunAccessToken
{			
	protected string _AccessKeyId;
	protected string _AccessKeySecret;
	protected string _SecurityToken;
	protected string _Expiration;

	public string AccessKeyId
	{
		get{ return _AccessKeyId;}
	}

	public string AccessKeySecret
	{
		get{ return _AccessKeySecret;}
	}

	public string SecurityToken
	{
		get{ return _SecurityToken;}
	}

	public string Expiration
	{
		get{ return _Expiration;}
	}

	public AliyunAccessToken(string accessKeyId, string accessKeySecret, string securityToken, string expiration)
	{
		_AccessKeyId = accessKeyId;
		_AccessKeySecret = accessKeySecret;
		_SecurityToken = securityToken; 
		_Expiration = expiration;
	}
}
