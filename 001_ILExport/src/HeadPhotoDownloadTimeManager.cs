using System.Collections.Generic;

/// <summary>
/// Server time (ServerUTC) of the last head-photo download per user; 0 for a user never fetched.
/// </summary>
public class HeadPhotoDownloadTimeManager
{
    private static HeadPhotoDownloadTimeManager sInstance = null;
    public static HeadPhotoDownloadTimeManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new HeadPhotoDownloadTimeManager();
            }
            return sInstance;
        }
    }

    private readonly Dictionary<int, int> _times = new Dictionary<int, int>();

    public int GetTime(int userID)
    {
        int time;
        _times.TryGetValue(userID, out time);
        return time;
    }

    public void SetTime(int userID)
    {
        _times[userID] = ServerDateSync.Instance.ServerUTC;
    }
}
