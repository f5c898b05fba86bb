/*
 * Resolves the picture, frame and decoration sprites for a player's head photo and keeps a
 * player's custom photo downloaded and cached. A head photo string is split into three IDs;
 * GetHeadPhoto looks them up in the config tables and loads the icons through ResourceManager.
 * Custom photos (ID 0) are read from a local file, and downloads are started when the file is
 * missing or stale. The player's own photo uses one guarded download with a failure timestamp.
 * Other users go through a shared static queue that caps how many downloads run at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
public class HeadPhotoUtils
{
	public const ushort CUSTOM_HEAD_HPOTO_ID = 0;//0表示头像使用自定义的
	public const ushort DEFAULT_HEAD_PHOTO_ID = 1;//默认头像图标
	public const ushort UNKNOWN_HEAD_PHOTO_ID = DEFAULT_HEAD_PHOTO_ID;//未知头像图标
	public const ushort DEFAULT_HEAD_FRAME_ID = 1;//默认头像框id
	public const ushort NONE_HEAD_DECORATION_ID = 2;//closer id, "无"
	// 玩家自定义头像的存放位置
	public static string GetCustomHeadPhotoName(int userID)
	{
		return string.Format("heads/head_{0}.png", userID);
	}

	public static string GetCustomHeadPhotoURL(int userID)
	{
		// The OSS image-processing parameter crops the stored file into a circle whose radius is
		// half the configured size, for example a size of 128 gives r_64.
		return string.Format("http://{0}.{1}/{2}?x-oss-process=image/circle,r_{3}",
			AppCfg.AliyunBucketName,
			AppCfg.AliyunEndpoint,
			GetCustomHeadPhotoName(userID),
			AppCfg.PlayerHeadPhotoSize / 2//圆，半径
		);
	}
	//默认头像
	public static Sprite GetDefaultHeadPhoto()
	{
		return ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<HeadPhoto, HeadPhotoFactory>.GetConfig(DEFAULT_HEAD_PHOTO_ID).Icon);
	}
	//未知头像
	public static Sprite GetUnknowHeadPhoto()
	{
		return ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<HeadPhoto, HeadPhotoFactory>.GetConfig(UNKNOWN_HEAD_PHOTO_ID).Icon);
	}

	/// <summary>
	/// The picture, frame and decoration of a head photo string (see DecodeHeadPhotoString);
	/// decoration is null for the "none" decoration.
	/// </summary>
	public static Sprite GetHeadPhoto(string headPhotoString, int userID, out Sprite frame, out Sprite decoration)
	{
		ushort frameID, decorationID;
		ushort headID = DecodeHeadPhotoString(headPhotoString, out frameID, out decorationID);
		frame = ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<HeadDecoration, HeadDecorationFactory>.GetConfig(frameID).Icon);
		// Decoration ID 2 means "none", so no config lookup is made and the out parameter is null.
		decoration = decorationID == NONE_HEAD_DECORATION_ID
			? null : ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<HeadDecoration, HeadDecorationFactory>.GetConfig(decorationID).Icon);
		return GetHeadPhoto(headID, userID);
	}

	// 获取玩家头像
	public static Sprite GetHeadPhoto(ushort headID, int userID)
	{
		if (headID != CUSTOM_HEAD_HPOTO_ID)
		{
			HeadPhoto head = BaseConfig<HeadPhoto, HeadPhotoFactory>.GetConfig(headID);
			var sprite = ResourceManager.Instance.GetAsset<Sprite>(head.Icon);
			// A config entry whose icon is not found as an asset falls back to the default picture
			// instead of returning null.
			return sprite ?? GetDefaultHeadPhoto();
		}
		else
		{
			// 特殊处理自己的，因为自定义头像可能存在，但是没显示出来的情况
			if (userID == Player.Instance.UserID)
			{
				string fileName = GetCustomHeadPhotoName(Player.Instance.UserID);
				var tex2d = ResourceManager.Instance.FileExists(fileName) 
					? ResourceManager.Instance.LoadTexture(fileName) : null;

				// A nonzero failure time means the last download of the player's own photo failed.
				// A retry is made only after the retry interval, even if an older file is still on
				// disk.
				if (lastDownloadMyFailTime != 0)
				{
					// 超时，重新下载自身的图片
					if (Time.unscaledTime - lastDownloadMyFailTime > AppCfg.SecondForRetryDownloadHeadPhoto)
					{
						DownloadMyCustomHeadPhoto();
					}
				}
				else if (tex2d == null)
				{
					DownloadMyCustomHeadPhoto();
				}

				if (tex2d == null)
				{
					// Unlike other users, the player's own missing photo returns null rather than
					// the default picture.
					return null;
				}

				// 加载成功
				return Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f));
			}
			else
			{
				string fileName = GetCustomHeadPhotoName(userID);
				// Seconds since this user's photo was last fetched, measured on server time.
				int duration = ServerDateSync.Instance.ServerUTC - HeadPhotoDownloadTimeManager.Instance.GetTime(userID);

				var tex2d = ResourceManager.Instance.FileExists(fileName) 
					? ResourceManager.Instance.LoadTexture(fileName) : null;

				if (tex2d != null)
				{
					// 图片有更新
					if (duration >= AppCfg.SecondForUpdateOtherHeadPhoto)
					{
						// The cached file is still returned now; the refreshed file is picked up
						// on a later call after the download-complete command.
						TryDownloadNext(userID);
					}
					return Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f));
				}
				else
				{
					// 系统是可以直接提交的，这里无需等待（防止外部无限请求）
					if (duration >= AppCfg.SecondForRetryDownloadHeadPhoto)
					{
						TryDownloadNext(userID);
					}
					return GetDefaultHeadPhoto();
				}
			}
		}
	}

	protected readonly static List<int> _downloadingList = new List<int>();
	protected readonly static List<int> _waitForDownloadList = new List<int>();

	/// <summary>
	/// Queues a user for download unless that user is already downloading or waiting. The head of
	/// the queue is started only while fewer than the configured maximum downloads are running.
	/// </summary>
	protected static void TryDownloadNext(int userID)
	{
		if (_downloadingList.Contains(userID))
		{
			return;
		}

		if (_waitForDownloadList.Contains(userID))
		{
			return;
		}

		_waitForDownloadList.Add(userID);

		if (_downloadingList.Count >= AppCfg.MaxDownloadForHeadPhotoAtSameTime
			&& _waitForDownloadList.Count > 0)
		{
			return;
		}

		int firstUserID = _waitForDownloadList[0];
		_waitForDownloadList.RemoveAt(0);

		_downloadingList.Add(firstUserID);

		// The completion callback frees the slot and records the fetch time, so the age checks in
		// GetHeadPhoto restart. It then takes the next waiting user and passes it back through
		// this method so the cap is checked again.
		ResourceManager.Instance.DownloadTexture(
			GetCustomHeadPhotoURL(firstUserID),
			(tex2d) =>
			{
				_downloadingList.Remove(firstUserID);
				HeadPhotoDownloadTimeManager.Instance.SetTime(firstUserID);
				Core.CMDCenter.DispatchCmd("HeadPhoto_DownloadComplete", firstUserID);
				if (_waitForDownloadList.Count > 0)
				{
					int nextUserID = _waitForDownloadList[0];
					_waitForDownloadList.RemoveAt(0);
					TryDownloadNext(nextUserID);
				}
			},
			GetCustomHeadPhotoName(firstUserID),
			true
		);
	}

    // 是否正在下载自己的头像
    private static bool isDownoadingMy = false;
    // 上次下载自己的头像失败的时间
    private static float lastDownloadMyFailTime = 0;
    // 重新下载自己的头像
    public static void DownloadMyCustomHeadPhoto()
	{
		// Only one download of the player's own photo runs at a time; the flag is cleared in the
		// callback whatever the result.
		if (isDownoadingMy)
		{
			return;
		}

		isDownoadingMy = true;

		ResourceManager.Instance.DownloadTexture(
			GetCustomHeadPhotoURL(Player.Instance.UserID),
			(tex2d) =>
			{
				// 成功
				if (tex2d != null)
				{
					lastDownloadMyFailTime = 0f;
				}
				// 失败
				else
				{
					// Stores the failure time so GetHeadPhoto waits for the retry interval before
					// downloading again.
					lastDownloadMyFailTime = Time.unscaledTime;
					// 在Main线程执行提示（不然Unity会报错）
					UICall.AddCall(() =>
					{
                        TipsCoontrol.Show(Language.Trans("##HeadPhoto_DownloadMyFail"), 24);
					});
				}

				Core.CMDCenter.DispatchCmd("HeadPhoto_MyDownloadComplete");

				isDownoadingMy = false;
			},
			GetCustomHeadPhotoName(Player.Instance.UserID),
			true
		);
	}
	// 自定义指定大小的头像
	public static void CustomPhoto(string saveFilename, int width, int height, GetPhotoAndCrop.OpenMethod method = GetPhotoAndCrop.OpenMethod.Select)
	{
		NativeSDKManager.Instance.GetPhotoAndCrop
			.Init(AppCfg.AliyunEndpoint, AppCfg.AliyunBucketName)
			.Open(saveFilename, width, height, method);
	}
	/// <summary>
	/// 解析头像(头像+头像框+头像挂件)
	/// </summary>
	/// <returns>The head photo string.</returns>
	/// <param name="headPhotoString">Head photo string.</param>
	/// <param name="frameID">Frame I.</param>
	/// <param name="decorationID">Decoration I.</param>
	public static ushort DecodeHeadPhotoString(string headPhotoString, out ushort frameID, out ushort decorationID)
	{
		// An empty or null string gives head 1, frame 1 and no decoration. "5|3" gives head 5,
		// frame 3 and decoration 2. A non-numeric field makes ushort.Parse throw.
		ushort headID = 1;//old version headID =1
		frameID = DEFAULT_HEAD_FRAME_ID;//default frame
		decorationID = NONE_HEAD_DECORATION_ID;//default no decoration

		if (!string.IsNullOrEmpty (headPhotoString)) {
			string[] idArray = headPhotoString.Split ('|');
			headID = ushort.Parse (idArray [0]);

			if (idArray.Length > 1) {
				frameID = ushort.Parse (idArray [1]);
			}

			if (idArray.Length > 2) {
				decorationID = ushort.Parse (idArray[2]);
			}
		} 

		return headID;
	}



	/// <summary>
	/// 头像+头像框+小挂件，用‘|’3个字段分割
	/// </summary>
	/// <returns>The head photo string.</returns>
	/// <param name="headID">Head I.</param>
	/// <param name="frameID">Frame I.</param>
	/// <param name="decorationID">Decoration I.</param>
	public static string EncodeHeadPhotoString(ushort headID, ushort frameID, ushort decorationID)
	{
		// Produces the format DecodeHeadPhotoString reads, for example (5, 3, 2) becomes "5|3|2".
		return string.Format("{0}|{1}|{2}", headID, frameID, decorationID);
	}
}
