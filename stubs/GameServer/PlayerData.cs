// Plain stand-in of the game's servers, written for this project: the one player it serves, as
// read from its data file (data/GameServer/player.json). Keys missing from the file stay 0/empty.
using System.IO;
using LitJson;

namespace GameServer
{
    public class PlayerData
    {
        public string uid = "";
        public int serverId;
        public string serverName = "";
        public int timeZoneHours;

        public string serverVersion = "";
        public int userId;
        public string name = "";
        public int gold;
        public int actionPoints;
        public int vipLevel;
        public int vipPoint;
        public string headPhoto = "";
        public int worldX;
        public int worldY;
        public int wallValue;
        public int wood;
        public int iron;
        public int silver;
        public int chapterAction;
        public int rose;

        /// <summary>
        /// The ids of the troops sent at login, each empty.
        /// </summary>
        public int[] troops = new int[0];

        /// <summary>
        /// Functional buildings sent at login; the city keeps the rest at their default state.
        /// </summary>
        public BuildingData[] buildings = new BuildingData[0];

        /// <summary>
        /// The sids of the heroes sent at login, each new (level 1).
        /// </summary>
        public int[] heroes = new int[0];

        /// <summary>
        /// The missions sent at login, each with its value (complete at the mission's count).
        /// </summary>
        public MissionData[] missions = new MissionData[0];

        /// <summary>
        /// The sids of the hero equipment sent at login, each new (level 1), numbered from 1.
        /// </summary>
        public int[] equips = new int[0];

        /// <summary>
        /// The common activities of the login packet (CommonActivityManager.LOGIN_COUNT of them),
        /// each sent closed.
        /// </summary>
        public int[] activitySids = new int[0];

        public static PlayerData Load(string path)
        {
            return JsonMapper.ToObject<PlayerData>(File.ReadAllText(path));
        }
    }

    public class BuildingData
    {
        public int sid;
        public int level;
        public int loc;
    }

    public class MissionData
    {
        public int sid;
        public int value;
    }
}
