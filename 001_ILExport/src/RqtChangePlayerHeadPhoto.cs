using UnityEngine;
using Core;

// 改变玩家头像
// 下行数据说明：
//		body byte type        2
//		body byte code        结果码

public class RqtChangePlayerHeadPhoto : MyNetRequester
{
	public const byte TYPE = 2;

	protected string _newHeadPhoto;

	public RqtChangePlayerHeadPhoto(string newHeadPhoto)
		: base(NetChannels.Aliyun, NetConnectName.Default)
	{
		this._newHeadPhoto = newHeadPhoto;
	}

	protected override void Encode(ByteArray data)
	{
		data.WriteUTF8(_newHeadPhoto);
	}

	/// <summary>
	/// The header comes from base.Decode; the local head photo changes only on code 0.
	/// </summary>
	protected override INetResponse Decode(ByteArray data)
	{
		base.Decode(data);

		if (_code == 0)
		{
			Player.Instance.UpdateHeadPhoto (_newHeadPhoto);
		}

		// A refused change reaches handlers as an error response; success returns null.
		return _code == 0 ? null : new MyErrResponse(this, _code);
	}
}
