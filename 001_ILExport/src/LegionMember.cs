/*
 * Holds one legion member's state, which Decode fills from a ByteArray and read-only properties
 * expose. After decoding, only SetPost changes the state, and it broadcasts a post-changed
 * command. Both Decode and SetPost return the same instance, so calls can be chained.
 */
using Core;

///<summary>
///   <para>军团成员。</para>
///</summary>
public class LegionMember
{
	protected int _playerID;
	protected string _playerName;
	protected string _playerHead;
	/// <summary>
	/// Stays Member until Decode or SetPost sets it.
	/// </summary>
	protected LegionPost.Value _post = LegionPost.Value.Member;
	protected int _development = 0;
	protected int _lastOnlineTime = 0;
	private int _lastWeekDonateHonor = 0;
	private int _weekDonateHonor = 0;

	public int PlayerID
	{
		get
		{
			return this._playerID;
		}
	}
	public string PlayerName
	{
		get
		{
			return this._playerName;
		}
	}
	public string PlayerHead
	{
		get
		{
			return this._playerHead;
		}
	}
	public LegionPost.Value Post
	{
		get
		{
			return this._post;
		}
	}
	///<summary>
	///   <para>军团贡献。</para>
	///</summary>
	public int Development
	{
		get
		{
			return this._development;
		}
	}

	///<summary>
	///   <para>最后在线时间。</para>
	///</summary>
	public int LastOnlineTime
	{
		get
		{
			return this._lastOnlineTime;
		}
	}

	/// <summary>
	/// Ignores key and always gives the contribution value, so member[0] and member[5] both return
	/// Development.
	/// </summary>
	public int this[int key]
	{
		get
		{
			return this._development;
		}
	}

	///<summary>
	///   <para>上轮科技贡献。</para>
	///</summary>
	public int LastWeekTecDonateHonor
	{
		get
		{
			return this._lastWeekDonateHonor;
		}
	}
	///<summary>
	///   <para>本轮科技贡献。</para>
	///</summary>
	public int WeekTecDonateHonor
	{
		get
		{
			return this._weekDonateHonor;
		}
	}

	///<summary>
	///   <para>设置职位。</para>
	///</summary>
	///<param name="post"></param>
	public LegionMember SetPost(LegionPost.Value post)
	{
		this._post = post;
		// The command carries no arguments, so listeners have to read Post from the member. It is
		// sent even when the post is unchanged.
		CMDCenter.DispatchCmd("LegionPost_Post_Changed", new object[0]);
		return this;
	}

	///<summary>
	///   <para>数据解码。</para>
	///</summary>
	///<param name="data"></param>
	public LegionMember Decode(ByteArray data)
	{
		// The read order is fixed: an int32 ID, two UTF-8 strings, one byte for the post, then
		// four int32 values. This week's honor comes before last week's, so the order must match
		// the sender byte for byte.
		this._playerID = data.ReadInt32();
		this._playerName = data.ReadUTF8();
		this._playerHead = data.ReadUTF8();
		this._post = (LegionPost.Value)data.ReadUInt8();
		this._development = data.ReadInt32();
		this._weekDonateHonor = data.ReadInt32();
		this._lastWeekDonateHonor = data.ReadInt32();
		this._lastOnlineTime = data.ReadInt32();
		return this;
	}
}
