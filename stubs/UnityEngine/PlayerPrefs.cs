// Stand-in of the Unity engine written for this project: UnityEngine.PlayerPrefs, kept in the file
// "PlayerPrefs" under Application.persistentDataPath.
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static void DeleteAll()
        {
            File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs"));
        }
    }
}
