/*
 * Asks the map channel to remove a collect entry by sending its X and Y as two UInt16 values; the
 * local entry is removed only when the server code is 0.
 */
using Core;
using UnityEngine;

public class NetMapRemoveCollect : MyNetRequester
{
	public const byte TYPE = 11;

	MapCollectInfo info;

	public NetMapRemoveCollect(MapCollectInfo info)
		: base(NetChannels.Maps, NetConnectName.Default)
	{
		this.info = info;
	}

	protected override void Encode(ByteArray data)
	{
		data.WriteUInt16(info.X);
		data.WriteUInt16(info.Y);
	}

	protected override INetResponse Decode(ByteArray data)
	{
		base.Decode(data);
		if (_code == 0) 
		{
			MapCollectManager.Instance.RemoveCollect (info);
		} 
		else 
		{
			Debug.LogErrorFormat ("{0} Response Error ,channel = {1},type = {2}, server result code = {3}", this.GetType ().Name, _channel, TYPE, _code);
		}
		return null;
	}
}
