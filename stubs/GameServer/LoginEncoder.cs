// Plain stand-in of the game's servers, written for this project: the body of the login reply.
// It mirrors, read for read, what the client decodes (001_ILExport/src):
//   RqtLogin.Decode (after MyNetRequester.Decode's code byte): tz hours, server hour, server seconds;
//   Player.Decode, and in its order: MainState (State.BytesRead), VIPManager.BytesRead, CityWall,
//   BattalionManager.TroopsBytesRead / BaseTroops.BytesRead, HospitalManager.InitBytesRead,
//   TentManager, City.Decode (Building.BytesRead, BuildInfosMgr.Decode), RecruitInfoManager,
//   HospitalManager.InitBytesReadTreat / InitBytesReadFreeTreat, PropManager, TechnologyManager,
//   TechnologyUpgradingManager, HeroManager, LadyManager,
//   PlayerRouteGroup.BytesReadMarch, TowerManager, HeroEquipManager, MissionManager.ByteRead
//   (TimeMissionPage.ByteRead x3, ReadMission), EpicMissionManager.ReadBytes,
//   DailyActiveManager.ReadByte, BaseGainManager.ReadByte, PlayerRouteGroup.BytesReadTransport /
//   BytesReadScout, CommonActivityManager.ReadByte (TotalLogin/SevenDays.ReadByte, closed),
//   TimeGiftManager.ReadByte (AwardData.BytesRead), ChapterBattleManager.ReadBytes, CityState,
//   BattalionManager.UnlockBytesRead, DailyState, IDBindingManager.ReadByte, LegionManager.Decode,
//   MailManager.StatusBytesRead.
// Every list is sent empty except the troops, the buildings, the heroes, the hero equipment, the
// missions and the activities of the data file.
using System;
using Core;

namespace GameServer
{
    public static class LoginEncoder
    {
        const int DaySeconds = 86400;

        /// <summary>
        /// Server time as RqtLogin and ServerTimeRequester read it: the zone in hours, the hour of
        /// the day there, and the UTC seconds.
        /// </summary>
        public static void WriteServerTime(ByteArray data, int timeZoneHours, int now)
        {
            data.WriteInt8(timeZoneHours);
            data.WriteInt8((int)((now + (long)timeZoneHours * 3600) / 3600 % 24));
            data.WriteUInt32((uint)now);
        }

        /// <summary>
        /// The player as Player.Decode reads it. The player was created, and the server opened,
        /// at openTime.
        /// </summary>
        public static void WritePlayer(ByteArray data, PlayerData player, int now, int openTime)
        {
            // The next daily refresh: midnight in the server's zone.
            int zone = player.timeZoneHours * 3600;
            int nextDay = now - (now + zone) % DaySeconds + DaySeconds;

            data.WriteUTF8(player.serverVersion);
            data.WriteUTF8(player.uid);                 // user name
            data.WriteInt32(player.userId);
            data.WriteUTF8(player.name);
            data.WriteInt32(player.gold);
            data.WriteUInt16((ushort)player.actionPoints);
            data.WriteUInt8(0);                         // BindPlatForm.Empty
            data.WriteInt32(openTime);                  // create time
            data.WriteInt32(openTime);                  // server open time
            data.WriteInt16(0);                         // MainState: no keys

            WriteVip(data, player);

            data.WriteUTF8(player.headPhoto);
            data.WriteInt16((short)player.worldX);
            data.WriteInt16((short)player.worldY);
            data.WriteInt32(0);                         // combat effectiveness (the client recomputes it)
            data.WriteInt32(0);                         // sub gold
            data.WriteInt32(player.rose);
            data.WriteUInt8(0);                         // wall: defense troop id
            data.WriteInt32(player.wallValue);
            data.WriteInt32(0);                         // wall: out-fire date
            data.WriteUInt16(0);                        // area code
            data.WriteInt32(player.wood);
            data.WriteInt32(player.iron);
            data.WriteInt32(player.silver);

            WriteTroops(data, player);
            data.WriteUInt8(0);                         // soldiers
            data.WriteUInt8(0);                         // wounded soldiers
            data.WriteInt8(0);                          // tents

            data.WriteUInt8((byte)player.buildings.Length);
            foreach (BuildingData building in player.buildings)
            {
                data.WriteUInt16((ushort)building.sid);     // functional building: its sid
                data.WriteUInt16((ushort)building.sid);     // Building.BytesRead: id, level, location
                data.WriteUInt8((byte)building.level);
                data.WriteUInt8((byte)building.loc);
            }
            data.WriteUInt8(0);                         // build queue

            data.WriteInt8(0);                          // recruiting
            data.WriteInt8(0);                          // treatments
            data.WriteInt8(0);                          // free treatments
            data.WriteInt16(0);                         // props
            data.WriteUInt8(0);                         // technologies
            data.WriteUInt8(0);                         // technologies upgrading
            WriteHeroes(data, player);
            data.WriteUInt8(0);                         // ladies
            data.WriteUInt8(0);                         // march routes
            data.WriteBoolean(false);                   // tower attack warning
            WriteEquips(data, player);

            for (int type = 1; type <= 3; type++)       // time-mission pages
            {
                data.WriteInt8(type);
                data.WriteInt32(nextDay);               // refresh time
                data.WriteBoolean(false);               // no started mission
                data.WriteInt8(0);                      // missions
            }
            WriteMissions(data, player);

            data.WriteBoolean(true);                    // epic missions finished: no chapter follows

            data.WriteInt16(0);                         // daily active: integral
            data.WriteInt32(nextDay);                   // daily active: refresh time
            data.WriteUInt8(0);                         // opened boxes
            data.WriteUInt8(0);                         // activity counts

            data.WriteUInt8(0);                         // gains
            data.WriteUInt8(0);                         // transport routes
            data.WriteUInt8(0);                         // scout routes

            // Each activity: its sid, then its class's ReadByte. The first is open with no day
            // claimed (TotalLogin reads the flag and that byte); the others are closed, which
            // TotalLogin and SevenDays read as a single false flag.
            for (int i = 0; i < player.activitySids.Length; i++)
            {
                data.WriteUInt8((byte)player.activitySids[i]);
                data.WriteBoolean(i == 0);
                if (i == 0)
                {
                    data.WriteUInt8(0);
                }
            }

            data.WriteInt32(0x0004);                    // time gift: an award of 1000 wood (resource mask: wood)
            data.WriteInt32(1000);
            data.WriteInt32(now);                       // time gift: wait start
            data.WriteInt32(nextDay);                   // time gift: claim time

            data.WriteInt16((short)player.chapterAction);
            data.WriteInt32(now);                       // action refresh time
            data.WriteUInt16(0);                        // action prop uses
            data.WriteInt32(nextDay);                   // elite refresh time
            data.WriteUInt16(0);                        // finished battles
            data.WriteUInt16(0);                        // battle stars
            data.WriteUInt8(0);                         // cleared chapters
            data.WriteUInt16(0);                        // battle times today

            data.WriteInt16(0);                         // CityState: no keys
            data.WriteUInt8(0);                         // unlocked soldiers
            data.WriteInt16(0);                         // DailyState: no keys
            data.WriteUInt8(0);                         // bound platforms
            data.WriteUInt8(0);                         // legion: info type 0, no legion
            data.WriteUInt8(0);                         // mail unread counts
        }

        /// <summary>
        /// The troops as BattalionManager.TroopsBytesRead reads them: each its id, then as
        /// NormalizeTroops.BytesRead reads it, empty and not out.
        /// </summary>
        public static void WriteTroops(ByteArray data, PlayerData player)
        {
            WriteList(data, player.troops, id =>
            {
                data.WriteUInt8((byte)id);
                data.WriteUInt8(0);                     // soldiers
                data.WriteInt32(0);                     // queue
                for (int i = 0; i < 6; i++)             // heroes, presets
                {
                    data.WriteUInt16(0);
                }
            });
        }

        /// <summary>
        /// The heroes as HeroManager.BytesRead reads them: each its sid, then as Hero.BytesRead
        /// reads it, new.
        /// </summary>
        public static void WriteHeroes(ByteArray data, PlayerData player)
        {
            WriteList(data, player.heroes, sid =>
            {
                data.WriteUInt16((ushort)sid);
                data.WriteUInt8(1);                     // level
                data.WriteInt32(0);                     // experience
                for (int i = 0; i < 3; i++)             // quality, skills, equipment
                {
                    data.WriteUInt8(0);
                }
            });
        }

        /// <summary>
        /// The missions as MissionManager.ReadMission reads them: no records (none claimed), then
        /// each mission's sid and its value (Mission.ReadByte).
        /// </summary>
        public static void WriteMissions(ByteArray data, PlayerData player)
        {
            data.WriteInt16(0);                         // records
            data.WriteUInt8((byte)player.missions.Length);
            foreach (MissionData mission in player.missions)
            {
                data.WriteUInt16((ushort)mission.sid);
                data.WriteInt32(mission.value);
            }
        }

        /// <summary>
        /// The hero equipment as HeroEquipManager.BytesRead reads it: its count (Int16), then each its
        /// sid and, as HeroEquip.BytesRead reads it, new (level 1), its id its place in the list.
        /// </summary>
        public static void WriteEquips(ByteArray data, PlayerData player)
        {
            data.WriteInt16((short)player.equips.Length);
            for (int i = 0; i < player.equips.Length; i++)
            {
                data.WriteUInt16((ushort)player.equips[i]);
                data.WriteUInt8(1);                     // level
                data.WriteInt32(i + 1);                 // id
            }
        }

        /// <summary>
        /// A list as the login's readers take it: its count (UInt8), then each item.
        /// </summary>
        static void WriteList(ByteArray data, int[] items, Action<int> write)
        {
            data.WriteUInt8((byte)items.Length);
            foreach (int item in items)
            {
                write(item);
            }
        }

        /// <summary>
        /// As VIPManager.BytesRead reads it: level (UInt8), points (Int32) and end date (Int32,
        /// 0: not active).
        /// </summary>
        static void WriteVip(ByteArray data, PlayerData player)
        {
            data.WriteUInt8((byte)player.vipLevel);
            data.WriteInt32(player.vipPoint);
            data.WriteInt32(0);
        }
    }
}
