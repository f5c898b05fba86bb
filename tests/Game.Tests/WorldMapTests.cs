/*
 * Drives the world map end to end through its real UI and network layers, as a player would: each
 * test queues the server's replies with game.Answer, taps buttons or cells, steps frames until the
 * state it expects shows, and then reads back the requests the client sent. EnterMap builds the
 * first map-data reply from cell writers such as City, Npc and LegionCity, and from an optional
 * route block built by WriteRoute. LeaveMap returns to the city and fails on any exception logged
 * since entering. Tests share one GameFixture and so one Player, so each test restores in its
 * finally block whatever it changed (gold, marches, props, gains, legion), then leaves the map.
 */
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world map: entering and leaving it, the map data of the visible cells, the cell menu and
    /// what it leads to (player info, scouting, moving the city, bookmarks, gathering), an NPC's
    /// details, marches, the miracle war, wanted; the war-free item's shield that an attack warns of
    /// and the craze a march's ride starts; and the player's country.
    /// </summary>
    [Collection("Game")]
    public class WorldMapTests
    {
        /// <summary>
        /// The shared fixture that steps frames, queues replies, records requests and keeps the
        /// log; every test here goes through it.
        /// </summary>
        readonly GameFixture game;
        /// <summary>
        /// The log count when the map was last entered; LeaveMap and the marker test only inspect
        /// log lines after this point, so earlier tests' output cannot fail them.
        /// </summary>
        int logStart;

        public WorldMapTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// As the city's map button (BattleWorldMenu): through the loading scene into the map, whose
        /// first map data request gets the cells given, then another player's city at (103, 101)
        /// (id 20002), then the routes given.
        /// </summary>
        void EnterMap(System.Action<ByteArray> routes = null, params System.Action<ByteArray>[] cells)
        {
            // Mark where this visit's log starts before anything is sent, so an exception while
            // loading the map is caught by LeaveMap.
            logStart = game.Logs.Count;
            // The reply is queued before the menu tap because the map sends its first data request
            // while it loads, and that request takes the queued answer.
            game.Answer(NetChannels.Maps, NetGetMapData.TYPE, b =>
            {
                // The leading byte is the reply's status; every success reply queued in this file
                // starts with 0.
                b.WriteUInt8(0);
                // The count covers the given cells plus the neighbour that is always appended:
                // with two cells, for example, 3 is written.
                b.WriteUInt16((ushort)(cells.Length + 1));
                foreach (System.Action<ByteArray> cell in cells)
                {
                    cell(b);
                }
                // The neighbour goes last, so the wait below on its cell shows that the cells
                // written before it have been read as well.
                City(103, 101, 20002, "Neighbour", 0)(b);
                // With no route writer, a zero route count closes the reply; a route writer must
                // write its own count first.
                if (routes == null)
                {
                    b.WriteUInt16(0);
                }
                else
                {
                    routes(b);
                }
            });
            GameFixture.TapMenu<BattleWorldMenu>();
            // The scene stack's last entry must be the battle map scene, not just any scene with a
            // MapWorldScene, before the cells are looked up.
            game.RunUntil(() => MapWorldScene.Instance != null && game.Scenes.Last() == "BattleMapScene", 900);
            // Waits until the neighbour's cell at (103, 101) holds data, which is the sign that
            // the whole cell batch has been applied.
            game.RunUntil(() => MapCellManager.Instance.GetCellByPosition(103, 101).MapData != null);
        }

        /// <summary>
        /// A player's city as the map data carries it, shielded until the time given (0: not).
        /// </summary>
        internal static System.Action<ByteArray> City(int x, int y, int id, string name, int shieldTime)
        {
            // Fields in the order the map data reader takes them: type, x and y as 16-bit values,
            // the player id, then the shield time between fixed values; the name follows. A
            // nonzero shieldTime in the future makes the cell show a protect animation, as the
            // batch test checks.
            return b => b.WriteUInt8((byte)MapDataBase.MapDataType.Player).WriteInt16((short)x).WriteInt16((short)y).WriteInt32(id).WriteInt8(5)
                .WriteInt32(shieldTime).WriteInt32(0).WriteUTF8(name).WriteInt32(0).WriteUTF8("").WriteUInt16(2);
        }

        /// <summary>
        /// The NPC 105 (three troops), or the one given, as the map data carries it, a world boss
        /// with half its hp.
        /// </summary>
        static System.Action<ByteArray> Npc(int x, int y, byte npcType, ushort sid = 105)
        {
            return b =>
            {
                // The NPC id written is always 31, which is also the target id that NpcMarch uses.
                b.WriteUInt8((byte)MapDataBase.MapDataType.NPC).WriteInt16((short)x).WriteInt16((short)y).WriteUInt8(npcType).WriteInt32(31).WriteUInt16(sid);
                // Only a world boss carries the two extra hp values (500 of 1000); a normal NPC
                // ends after its sid, so the reader must not expect them for it.
                if (npcType == MapDataNpc.NPCTYPE_WORLDBOSS)
                {
                    b.WriteInt32(500).WriteInt32(1000);
                }
            };
        }

        /// <summary>
        /// A legion's city of radius 3 as the map data carries it.
        /// </summary>
        static System.Action<ByteArray> LegionCity(int x, int y, int id, string shortName)
        {
            // The long name becomes "Legion " plus the id, for example "Legion 509"; with the
            // short name "HR" the cell then reads "(HR)Legion 509 lv.1", as the legion batch test
            // expects.
            return b => b.WriteUInt8((byte)MapDataBase.MapDataType.League).WriteInt16((short)x).WriteInt16((short)y).WriteInt32(id).WriteInt32(1)
                .WriteUTF8("Legion " + id).WriteUTF8(shortName).WriteUInt8(3);
        }

        /// <summary>
        /// As the map's city button (MapUiBottomView); no exception on the way.
        /// </summary>
        void LeaveMap()
        {
            // The map's own city button, so the map's real exit path runs and not a direct scene
            // switch.
            GameFixture.Click(MapUIScript.Instance.GetComponentInChildren<MapUiBottomView>(), "Switch_Btn");
            game.RunUntil(game.InMainScene, 900);
            // Only "Exception" lines logged since EnterMap count; the assert message joins them so
            // a failure shows every exception at once.
            string[] exceptions = game.Logs.Skip(logStart).Where(l => l.StartsWith("Exception")).ToArray();
            Assert.True(exceptions.Length == 0, string.Join("\n", exceptions));
        }

        /// <summary>
        /// Taps the cell as MapEventControl does once its ray hits the floor: the menu it shows (none
        /// for an NPC, whose details open instead).
        /// </summary>
        static MapCellMenuPanel TapCell(int x, int y)
        {
            // Each cell spans 5 world units and the tap hits its centre: cell (103, 101) becomes
            // the point (517.5, 0, 507.5).
            MapEventControl.Instance.SelectCellByPosition(new Vector3(x * 5 + 2.5f, 0, y * 5 + 2.5f));
            // The first menu panel that is shown, or null when none is, as after an NPC tap or
            // after a second tap on the same cell.
            return MapMenuControl.Instance.GetComponentsInChildren<MapCellMenuPanel>().FirstOrDefault(m => m.IsShow);
        }

        /// <summary>
        /// The tip of that text is shown.
        /// </summary>
        static void AssertTip(string key)
        {
            // Passes if any tip under the hint root shows exactly the translated text, so a tip
            // left over from an earlier step also matches.
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<UnityEngine.UI.Text>().text == Language.Trans(key));
        }

        /// <summary>
        /// The shown menu's button of that function.
        /// </summary>
        static UIButton MenuButton(MapEnumManager.MapFunctionEnum function)
        {
            // First throws when the shown menu has no button of that function, so a missing button
            // fails the test right here.
            return MapMenuControl.Instance.GetComponentsInChildren<MapCellMenuBtn>().First(b => b.FunctionEnum == function).GetComponent<UIButton>();
        }

        /// <summary>
        /// A route as RouteDataBase.ReadByte reads it, from the city (100, 100) to (103, 101).
        /// </summary>
        /// <summary>
        /// A ready troop as the server writes it: led by the hero of its number, musketeers 101
        /// preset; no soldiers, not out.
        /// </summary>
        static ByteArray Troop(ByteArray b, byte id)
        {
            // The same byte is written both as the troop number and as its hero's sid, which is
            // why troop 2 needs hero 2 to be added first.
            return b.WriteUInt8(id).WriteUInt8(0).WriteInt32(0).WriteUInt16(id).WriteUInt16(0).WriteUInt16(0).WriteUInt16(101).WriteUInt16(0).WriteUInt16(0);
        }

        /// <summary>
        /// March 84 of that troop (its hero leads) from the city to the NPC 101 (id 31, its sid as
        /// the target's name) at (104, 102), as the server writes it, in that state.
        /// </summary>
        static ByteArray NpcMarch(ByteArray b, byte troop, RouteDataBase.StatusEnum status)
        {
            // March 84 arrives 60 seconds after the server's current time; 31 is the target id
            // that the Npc writer gives every NPC.
            b.WriteInt32(84).WriteInt32(ServerDateSync.Instance.ServerUTC + 60).WriteInt32(10001).WriteInt32(31);
            // The target's name is written as the text "101", the NPC's sid.
            b.WriteUInt8((byte)RouteDataBase.TargetTypeEnum.NPC).WriteUTF8("101").WriteInt32(0);
            // From the player's city at (100, 100) to the NPC at (104, 102); the status is written
            // last as a signed byte so that callers choose GO or Returns.
            b.WriteInt16(100).WriteInt16(100).WriteInt16(104).WriteInt16(102).WriteUInt16(100).WriteInt32(60).WriteInt8((sbyte)status);
            // The troop's tail: its number, its hero (the same number), then fixed values; the
            // retreat test reuses this writer with the Returns status for the server's answer.
            return b.WriteUInt8(troop).WriteUInt16(troop).WriteInt32(500).WriteInt32(0).WriteInt32(0).WriteInt32(0).WriteUInt16(0);
        }

        /// <summary>
        /// The ready troop of that number marches on the NPC 101 at (104, 102): the NPC's details,
        /// their attack, the troops window's confirm; the reply: the soldiers and the troop as they
        /// are, march 84 on its way, no ride.
        /// </summary>
        void MarchOnNpc101(byte troop)
        {
            // Tapping an NPC opens its details window instead of a menu, so the next click targets
            // the top window.
            TapCell(104, 102);
            // The details window's attack button; two frames let the troops window open on top of
            // it.
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "sure_Btn");
            game.RunFrames(2);
            TroopsWindow troops = Assert.IsType<TroopsWindow>(UIManager.Instance.GetTopWindow());
            game.Answer(NetChannels.Maps, NetMapGoToFight.TYPE, b =>
            {
                // The soldier list is echoed from the player's current soldiers, so the reply
                // leaves them unchanged.
                b.WriteUInt8(0).WriteUInt8((byte)Player.Instance.BattalionMgr.GetAllSoldiers().Count);
                Player.Instance.BattalionMgr.GetAllSoldiers().ForEach(s => b.WriteUInt16(s.Sid).WriteInt32(s.Count));
                // The trailing false is the ride flag; MarchWithRide writes true here, followed by
                // the craze's times.
                NpcMarch(Troop(b, troop), troop, RouteDataBase.StatusEnum.GO).WriteBoolean(false);
            });
            // The reply was queued before this click, so the go-to-fight request is answered as
            // soon as it is sent.
            GameFixture.Click(troops, "m_confirmBtn");
            // The march counts as started only once the player's march manager holds id 84.
            game.RunUntil(() => Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).GetMarchDataById(84) != null);
        }

        /// <summary>
        /// Writes the route header shared by every route to the neighbour: the id, an arrival 60
        /// seconds from now, the target 20002 named "Neighbour", from (100, 100) to (103, 101),
        /// then the status. Callers append the rest: the map's route tail, a player march's longer
        /// tail, or nothing for a scout.
        /// </summary>
        static ByteArray WriteRoute(ByteArray b, int id, RouteDataBase.StatusEnum status)
        {
            // The first field is the route's own id; 81, 82, 85, 71 and 72 keep the tests' routes
            // apart.
            b.WriteInt32(id).WriteInt32(ServerDateSync.Instance.ServerUTC + 60).WriteInt32(10001).WriteInt32(20002);
            b.WriteUInt8((byte)RouteDataBase.TargetTypeEnum.Player).WriteUTF8("Neighbour").WriteInt32(0);
            b.WriteInt16(100).WriteInt16(100).WriteInt16(103).WriteInt16(101).WriteUInt16(100).WriteInt32(60).WriteInt8((sbyte)status);
            return b;
        }

        [Fact]
        public void EnterMap_CentresOnTheCityAndShowsTheCitiesOfTheVisibleTiles_LeaveReturnsToTheCity()
        {
            // Entered before the try, so a failed assert below still leaves the map through
            // finally.
            EnterMap();
            try
            {
                // The map centres on the player's own city at (100, 100), the origin that every
                // route written here starts from.
                Assert.Equal(100, MapWorldScene.Instance.CenterGP.X);
                Assert.Equal(100, MapWorldScene.Instance.CenterGP.Y);
                // The cast fails if the cell holds anything other than player data, which checks
                // the type byte City writes.
                MapDataPlayer city = (MapDataPlayer)MapCellManager.Instance.GetCellByPosition(103, 101).MapData;
                Assert.Equal("Neighbour", city.Name);
                Assert.Equal(20002, city.Sid);
            }
            finally
            {
                LeaveMap();
            }
            // After leaving, the map scene's instance is gone; this runs outside finally, so it
            // only runs when the asserts above passed.
            Assert.True(MapWorldScene.Instance == null);
        }

        [Fact]
        public void CellMenu_PlayerInfoShowsTheOtherPlayerAsTheServerTellsIt()
        {
            EnterMap();
            try
            {
                // The menu of the neighbour's city, from which the player-info button is taken.
                TapCell(103, 101);
                UIButton info = MenuButton(MapEnumManager.MapFunctionEnum.PlayerInfo);
                // The other player's info reply is queued before the button is pressed, so the
                // request finds it.
                game.Answer(NetChannels.PlayerInfo, RqtGetOtherPlayerInfo.TYPE, b =>
                {
                    b.WriteUInt8(0);
                    b.WriteUInt16(2).WriteUInt8(3).WriteUTF8("").WriteUTF8("Neighbour").WriteInt32(0).WriteInt32(12345).WriteBoolean(false);
                });
                info.onClick.Invoke();
                // The name text is looked up once and then polled, since it is filled in only when
                // the reply arrives.
                Transform name = UIManager.Instance.GetTopWindow().transform.Find("Content_Bg/Top_Panel/Name_Txt");
                game.RunUntil(() => name.GetComponent<UIText>().text == "Neighbour");
                Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.MapPlayerInfoWindow));
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapPlayerInfoWindow);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void Bookmarks_TheListComesWithTheMap()
        {
            // Queued before entering because the bookmark list is requested as the map opens; the
            // bookmark is stored under the key "x,y", here "50,60".
            game.Answer(NetChannels.Maps, NetMapGetCollect.TYPE, b => b.WriteUInt8(0).WriteUInt8(1).WriteUInt16(50).WriteUInt16(60).WriteUInt8(2).WriteUTF8("Mine"));
            EnterMap();
            try
            {
                Assert.Equal("Mine", MapCollectManager.Instance.CollectDy["50,60"].Name);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void ResourceCell_ShowsTheResourceAndItsMenuGathersThere()
        {
            // A resource cell of type 1 at (102, 103) with no holder (the Int32 0).
            EnterMap(null, b => b.WriteUInt8((byte)MapDataBase.MapDataType.Resources).WriteInt16(102).WriteInt16(103).WriteUInt8(1).WriteInt32(0));
            try
            {
                MapDataResources resources = (MapDataResources)MapCellManager.Instance.GetCellByPosition(102, 103).MapData;
                // The cell's name comes from the resource config for type 1, not from the map
                // data.
                Assert.Equal(MapResourcesModel.GetConfig(1).Name, resources.Name);
                TapCell(102, 103);
                // The gather button opens the troops window, from which a troop would be sent.
                MenuButton(MapEnumManager.MapFunctionEnum.Mining).onClick.Invoke();
                Assert.IsType<TroopsWindow>(UIManager.Instance.GetTopWindow());
                UIManager.Instance.CloseWindow(WINDOW_DEF.TroopsWindow);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void ResourceCell_HeldByThePlayerWithNoMarchThereItsTroopDetailsOpenNothing()
        {
            int now = ServerDateSync.Instance.ServerUTC;
            // This time the player's own id is the holder, with a gathering window from now to 600
            // seconds on; the player has no march there.
            EnterMap(null, b => b.WriteUInt8((byte)MapDataBase.MapDataType.Resources).WriteInt16(102).WriteInt16(103).WriteUInt8(1)
                .WriteInt32(Player.Instance.UserID).WriteInt32(0).WriteInt32(now).WriteInt32(now + 600));
            try
            {
                TapCell(102, 103);
                MenuButton(MapEnumManager.MapFunctionEnum.TroopInfo).onClick.Invoke();
                // With no march of the player's at the cell, the troop-details button must open no
                // troop settings window.
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.TroopsSettingWindow));
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void Batch_AWorldBossAndAShieldedCityShowAndSoDoTheCellsAndMarchesAfterThem()
        {
            int now = ServerDateSync.Instance.ServerUTC;
            // The route block: count 1, the route type byte, route 82's header, then the map
            // route's short tail. The two cells plus the neighbour make the cell count 3.
            EnterMap(b => WriteRoute(b.WriteUInt16(1).WriteUInt8((byte)RouteDataBase.RouteTypeEnum.MARCH), 82, RouteDataBase.StatusEnum.GO).WriteUInt8(1).WriteUInt16(0).WriteInt32(500),
                Npc(104, 102, MapDataNpc.NPCTYPE_WORLDBOSS), City(106, 103, 20003, "Shielded", now + 3600));
            try
            {
                // A world boss type gets its own cell class, which reads the two hp values Npc
                // adds for it.
                Assert.IsType<MapWorldBossCell>(MapCellManager.Instance.GetCellByPosition(104, 102));
                // The shielded city's shield ends an hour from now, so its protect animation must
                // be present.
                Assert.Contains(MapCellManager.Instance.GetCellByPosition(106, 103).GetComponentsInChildren<FrameAnimation>(), a => a.name.StartsWith("MapProtectSp"));
                // The neighbour, written after both, still reads correctly, so the boss's extra
                // fields were consumed in full.
                Assert.Equal("Neighbour", MapCellManager.Instance.GetCellByPosition(103, 101).MapData.Name);
                // Single fails unless exactly one route line is active, and that one must be route
                // 82.
                Assert.Equal(82, MapRouteManager.Instance.GetComponentsInChildren<MapRoutePrefabScript>().Single(l => l.IsActive).Model.Id);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void Npc_ATapShowsItsDetailsAndTheirAttackAsksToJoinALegion()
        {
            EnterMap(null, Npc(104, 102, MapDataNpc.NPCTYPE_Normal));
            try
            {
                // An NPC tap shows no cell menu; its details window opens instead.
                Assert.Null(TapCell(104, 102));
                MapNpcDetailedWindow window = (MapNpcDetailedWindow)UIManager.Instance.GetTopWindow();
                MapNpcModel npc = MapNpcModel.GetConfig(105);
                // The title comes from the NPC config for sid 105, its name and level put into the
                // ##10637 line.
                Assert.Equal(Language.Trans("##10637", npc.Name, npc.Level), window.transform.Find("title_Txt").GetComponent<UIText>().text);
                // NPC 105 lists three troop rows.
                Assert.Equal(3, window.GetComponentsInChildren<MapNpcArmsItem>().Length);
                // Without a legion the attack is not sent: tip ##14322 shows and the details
                // window stays open.
                GameFixture.Click(window, "sure_Btn");
                game.RunFrames(2);
                AssertTip("##14322");
                Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.MapNpcDetailedWindow));
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapNpcDetailedWindow);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void Bookmarks_DeletedInTheFolderOnceTheServerAgrees()
        {
            EnterMap();
            // A bookmark as the add request's reply leaves it.
            MapCollectManager.Instance.UpdateCollect(new MapCollectInfo(107, 108, 2, "Camp"));
            try
            {
                UIWindow folder = UIManager.Instance.ShowWindow(WINDOW_DEF.MapCollectionFolderWindow);
                game.RunFrames(2);
                // Single fails if the folder lists the bookmark twice or not at all.
                MapCollectionItem item = folder.GetComponentsInChildren<MapCollectionItem>().Single(i => i.Data.Key == "107,108");
                // The remove reply is queued before the delete click, so the request is answered.
                game.Answer(NetChannels.Maps, NetMapRemoveCollect.TYPE, b => b.WriteUInt8(0));
                GameFixture.Click(item, "Delete_Btn");
                // Checked right after the click: the bookmark is still there, because it is
                // removed only once the server's reply is handled.
                Assert.True(MapCollectManager.Instance.CollectDy.ContainsKey("107,108"));
                game.RunUntil(() => !MapCollectManager.Instance.CollectDy.ContainsKey("107,108"));
                // The sent request carries the cell as two 16-bit values, x then y.
                ByteArray sent = game.Request(NetChannels.Maps, NetMapRemoveCollect.TYPE);
                Assert.Equal(new[] { 107, 108 }, new int[] { sent.ReadUInt16(), sent.ReadUInt16() });
                // One more frame lets the folder drop the deleted row.
                game.RunFrames(1);
                Assert.DoesNotContain(folder.GetComponentsInChildren<MapCollectionItem>(), i => i.Data.Key == "107,108");
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapCollectionFolderWindow);
            }
            finally
            {
                // Removing the key again keeps a failed run from leaving the bookmark for later
                // tests; Remove returns false when the key is already gone.
                MapCollectManager.Instance.CollectDy.Remove("107,108");
                LeaveMap();
            }
        }

        [Fact]
        public void Scout_TheWindowPaysItsSilverAndTheScoutsSetOut()
        {
            EnterMap();
            // Silver before the scout; the scout's cost is measured against it and given back in
            // finally.
            int silver = Player.Instance.Silver;
            PlayerRouteManager scouts = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.SCOUT);
            try
            {
                // As the menu's scout button with a watchtower.
                MapScoutWindow window = (MapScoutWindow)UIManager.Instance.ShowWindow(WINDOW_DEF.MapScoutWindow, new GamePosition(103, 101), 20002);
                // The scout reply is the status byte and then route 71's header alone.
                game.Answer(NetChannels.Maps, NetMapScout.TYPE, b => WriteRoute(b.WriteUInt8(0), 71, RouteDataBase.StatusEnum.GO));
                window.SureOnClick();
                game.RunUntil(() => scouts.GetMarchDataById(71) != null);
                // The scout costs 2 silver here: with 500 before, 498 after.
                Assert.Equal(silver - 2, Player.Instance.Silver);
                // The scout's target x comes from the route header, that is, from the neighbour's
                // cell.
                Assert.Equal(103, scouts.GetMarchDataById(71).TargetX);
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.MapScoutWindow));
            }
            finally
            {
                // The scout route and the spent silver are undone: UpdateSource is given silver
                // minus the current amount, +2 in the usual case.
                scouts.RemoveMarch(71);
                Player.Instance.UpdateSource(0, 0, 0, silver - Player.Instance.Silver);
                LeaveMap();
            }
        }

        [Fact]
        public void Scout_WithoutAWatchtowerTheMenuOnlyTellsSo()
        {
            EnterMap();
            try
            {
                // The neighbour's menu; this player has no watchtower, so scouting is refused.
                TapCell(103, 101);
                MenuButton(MapEnumManager.MapFunctionEnum.Scout).onClick.Invoke();
                game.RunFrames(2);
                // Instead of the scout window, tip ##14370 shows.
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.MapScoutWindow));
                AssertTip("##14370");
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void March_ItsLineIsOnTheMapAndItsMenuSpeedsItUp()
        {
            // A march of mine on its way to the neighbour: in the map data's routes and in the
            // player's marches, as the server tells them.
            EnterMap(b => WriteRoute(b.WriteUInt16(1).WriteUInt8((byte)RouteDataBase.RouteTypeEnum.MARCH), 81, RouteDataBase.StatusEnum.GO).WriteUInt8(1).WriteUInt16(0).WriteInt32(500));
            // The march is added twice in two formats: once in the map data's routes, for the
            // line, and once in the player's marches, for the menu.
            PlayerRouteManager marches = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH);
            ByteArray march = new ByteArray();
            // The player's march record carries a longer tail than the map's route (the four extra
            // Int32s and the UInt16).
            WriteRoute(march, 81, RouteDataBase.StatusEnum.GO).WriteUInt8(1).WriteUInt16(0).WriteInt32(500).WriteInt32(0).WriteInt32(0).WriteInt32(0).WriteUInt16(0);
            // A fresh ByteArray over the written bytes is handed to AddRoute, so it reads the
            // record from its first byte.
            Player.Instance.RouteGroup.AddRoute(new ByteArray(march.Bytes()), RouteDataBase.RouteTypeEnum.MARCH);
            int gold = Player.Instance.Gold;
            try
            {
                // Single fails unless the map draws exactly one active route line.
                MapRoutePrefabScript line = MapRouteManager.Instance.GetComponentsInChildren<MapRoutePrefabScript>().Single(l => l.IsActive);
                Assert.Equal(103, line.Model.TargetX);
                // The tap on the line, as MapEventControl shows the menu of one's own march.
                MapMenuControl.Instance.ShowMenu(line.Model.TargetX, line.Model.TargetY, Vector2.zero, MapEnumManager.MapCellStateEnum.ForwardMarch, line.Model);
                MenuButton(MapEnumManager.MapFunctionEnum.SpeedUp).onClick.Invoke();
                game.RunFrames(2);
                PropQuickItem item = UIManager.Instance.GetTopWindow().GetComponentsInChildren<PropQuickItem>().First();
                // The speed-up reply: status 0, the new gold (20 less), a speed of 200, and a new
                // arrival time 30 seconds from now.
                game.Answer(NetChannels.Maps, NetMapSpeedUp.TYPE, b => b.WriteUInt8(0).WriteInt32(gold - 20).WriteUInt16(200).WriteInt32(ServerDateSync.Instance.ServerUTC + 30));
                item.ButtonClick();
                // The gold is polled because it changes only when the reply is handled.
                game.RunUntil(() => Player.Instance.Gold == gold - 20);
                // The speed of 200 sent by the server is stored as 0.2, that is, divided by 1000.
                Assert.Equal(0.2f, marches.GetMarchDataById(81).Speed);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapSpeedPropUseWindow);
            }
            finally
            {
                // The march is removed and the gold reset, so later tests see neither.
                marches.RemoveMarch(81);
                Player.Instance.SetGold(gold);
                LeaveMap();
            }
        }

        [Fact]
        public void Wanted_AnItemSearchesItsTargetAndTheMapGoesThere()
        {
            EnterMap();
            // The daily wanted count before the search; it is put back in finally.
            int count = Player.Instance.DailyState.GetState(DailyStateType.WantedCount);
            try
            {
                // The wanted button in the map's bottom bar opens the list; Single requires
                // exactly one item in it.
                GameFixture.Click(MapUIScript.Instance.GetComponentInChildren<MapUiBottomView>(), "Wanted_Btn");
                game.RunFrames(2);
                MapWantedItem item = UIManager.Instance.GetTopWindow().GetComponentsInChildren<MapWantedItem>().Single();
                // The reply: status 0, found (true), and the target at (110, 120), where the map
                // must recentre.
                game.Answer(NetChannels.Maps, NetMapWanted.TYPE, b => b.WriteUInt8(0).WriteBoolean(true).WriteInt16(110).WriteInt16(120));
                item.GetComponent<UIButton>().onClick.Invoke();
                game.RunUntil(() => MapWorldScene.Instance.CenterGP.X == 110 && MapWorldScene.Instance.CenterGP.Y == 120);
                // Searching closes the list window and adds one to the daily count.
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.MapWantedWindow));
                Assert.Equal(count + 1, Player.Instance.DailyState.GetState(DailyStateType.WantedCount));
            }
            finally
            {
                Player.Instance.DailyState.SetState(DailyStateType.WantedCount, count);
                LeaveMap();
            }
        }

        [Fact]
        public void WantedPay_TheSixthBountyOfTheDayCostsWhatTheListShows()
        {
            int count = Player.Instance.DailyState.GetState(DailyStateType.WantedCount);
            // Set to five done today so that the sixth is priced, whatever count the player had.
            Player.Instance.DailyState.SetState(DailyStateType.WantedCount, 5);
            try
            {
                // Five done today: the free ones are used up, the next costs 5 silver.
                UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.MapWantedPayWindow, MapWantedModel.GetConfig(1), 1);
                game.RunFrames(2);
                // The silver cost is read from the window's cueSilver text, as a string.
                Assert.Equal("5", GameFixture.Text(window, "cueSilver"));
            }
            finally
            {
                // Closed in finally, so a failed assert still leaves no pay window open for later
                // tests.
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapWantedPayWindow);
                Player.Instance.DailyState.SetState(DailyStateType.WantedCount, count);
            }
        }

        /// <summary>
        /// The country prompt of the player info (PlayerInfoView), with the country of that sid
        /// chosen by a tap on its item.
        /// </summary>
        ModifyCountryPrompt ShowCountryPrompt(ushort sid)
        {
            // The prompt opens on the custom root, not the window root, which is why it is looked
            // up there.
            ModifyCountryPrompt.Show();
            game.RunFrames(2);
            ModifyCountryPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<ModifyCountryPrompt>();
            // Single throws unless exactly one item holds the country of that sid; items whose
            // Data is null are skipped.
            prompt.GetComponentsInChildren<ModifyCountryItem>().Single(i => i.Data != null && i.Data.Sid == sid).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            return prompt;
        }

        [Fact]
        public void Country_ThePromptSavesTheChosenCountry()
        {
            ushort area = Player.Instance.AreaCode;
            ModifyCountryPrompt prompt = ShowCountryPrompt(3);
            // Three items hold a country; the prompt may show further items with no data, which
            // are not counted.
            Assert.Equal(3, prompt.GetComponentsInChildren<ModifyCountryItem>().Count(i => i.Data != null));
            game.Answer(NetChannels.PlayerInfo, RqtChangeAreaCode.TYPE, b => b.WriteUInt8(0));
            GameFixture.Click(prompt, "_uiSaveButton");
            // Unity's overloaded equality makes a destroyed prompt compare equal to null, so this
            // waits until it has closed.
            game.RunUntil(() => prompt == null);
            Assert.Equal(3, Player.Instance.AreaCode);
            // The player's own area code is put back, so later tests see the original country.
            Player.Instance.SetAreaCode(area);
        }

        [Fact]
        public void Country_ARefusalKeepsThePromptAndTheCountry()
        {
            ushort area = Player.Instance.AreaCode;
            ModifyCountryPrompt prompt = ShowCountryPrompt(2);
            UIButton save = prompt.transform.Find("_uiSaveButton").GetComponent<UIButton>();
            // A refusal: status 3 and false; no area code follows.
            game.Answer(NetChannels.PlayerInfo, RqtChangeAreaCode.TYPE, b => b.WriteUInt8(3).WriteBoolean(false));
            save.onClick.Invoke();
            // While the request is pending the save button is grayed, so it cannot be pressed
            // twice.
            Assert.True(save.IsGray);
            // The reply turns it back; the prompt stays open and the country keeps its old value.
            game.RunUntil(() => !save.IsGray);
            Assert.True(prompt != null && save.enabled);
            Assert.Equal(area, Player.Instance.AreaCode);
            // The prompt is closed by hand because a refusal leaves it open.
            prompt.Close();
        }

        /// <summary>
        /// The open miracles, as the city asks for them on entering: the small miracle 1; then the map,
        /// and a tap on the miracle's site, as MapEventControl shows its menu.
        /// </summary>
        MapSpecialCell ShowOpenMiracleMenu()
        {
            int now = ServerDateSync.Instance.ServerUTC;
            // One miracle: sid 1, open from now until an hour on.
            game.Answer(NetChannels.Miracle, NetMapGetMiracleState.TYPE, b => b.WriteUInt8(0).WriteUInt8(1).WriteInt16(1).WriteUInt8(1).WriteInt32(now).WriteInt32(now + 3600).WriteInt32(0));
            // Sent by hand, as the city sends it on entering, before the map is entered, so the
            // map finds the miracle already known.
            new NetMapGetMiracleState().Exec();
            game.RunUntil(() => MapMiracleManager.Instance.GetMiracleInfo().Count == 1);
            EnterMap();
            // Miracle sites are keyed by sid; key 1 is the small miracle just given.
            MapSpecialCell miracle = MapSpecialManager.Instance.GetSpecicalCellDic()[1];
            // The menu is shown from the cell's own state and data, as a tap on its site would
            // show it.
            MapMenuControl.Instance.ShowMenu(miracle.Data.X, miracle.Data.Y, miracle.GetState(), miracle.Data);
            return miracle;
        }

        [Fact]
        public void Miracle_AnOpenMiraclesMenuShowsItsWarSituationAndItsRewardsLinkToItsRanking()
        {
            MapSpecialCell miracle = ShowOpenMiracleMenu();
            try
            {
                // An empty war log: status 0 and zero entries.
                game.Answer(NetChannels.Miracle, NetMapGetMiracleWarInfo.TYPE, b => b.WriteUInt8(0).WriteInt16(0));
                MenuButton(MapEnumManager.MapFunctionEnum.WarSituation).onClick.Invoke();
                UIWindow window = UIManager.Instance.GetTopWindow();
                Assert.IsType<MapMiracleWarWindow>(window);
                // With an empty log the window shows warTip and hides the other tip.
                game.RunUntil(() => window.transform.Find("warTip").gameObject.activeSelf && !window.transform.Find("tip").gameObject.activeSelf);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapMiracleWarWindow);

                // Its rewards' window links to its ranking.
                UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleRewardWindow, miracle.Data).transform.Find("CueInfo/Underline").GetComponent<Clickable>().OnPointerClick(null);
                Assert.IsType<MapMiracleRankWindow>(UIManager.Instance.GetTopWindow());
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapMiracleRankWindow);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapMiracleRewardWindow);
            }
            finally
            {
                // Clears the miracle list so later tests start without an open miracle.
                MapMiracleManager.Instance.ClearList();
                LeaveMap();
            }
        }

        [Fact]
        public void Miracle_ItsWarSituationShowsTheLogOnceWithoutTheEmptyTipAlsoAfterTheTabsSwitch()
        {
            MapSpecialCell miracle = ShowOpenMiracleMenu();
            try
            {
                // An empty log first, then two battles: the window opens on the empty log the last
                // reply left, and the reply brings the two.
                game.Answer(NetChannels.Miracle, NetMapGetMiracleWarInfo.TYPE, b => b.WriteUInt8(0).WriteInt16(0));
                MenuButton(MapEnumManager.MapFunctionEnum.WarSituation).onClick.Invoke();
                game.RunUntil(() => UIManager.Instance.GetTopWindow().transform.Find("warTip").gameObject.activeSelf);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapMiracleWarWindow);
                // Each battle: its id, a type byte, the attacker's id and name, a 0, and the
                // defender's name; two entries, Neighbour's then Raider's.
                game.Answer(NetChannels.Miracle, NetMapGetMiracleWarInfo.TYPE, b => b.WriteUInt8(0).WriteInt16(2)
                    .WriteInt32(1).WriteUInt8(1).WriteInt32(20002).WriteUTF8("Neighbour").WriteInt32(0).WriteUTF8("Guard")
                    .WriteInt32(2).WriteUInt8(2).WriteInt32(20003).WriteUTF8("Raider").WriteInt32(0).WriteUTF8("Guard"));
                // The menu is shown again because opening the window closed it.
                MapMenuControl.Instance.ShowMenu(miracle.Data.X, miracle.Data.Y, miracle.GetState(), miracle.Data);
                MenuButton(MapEnumManager.MapFunctionEnum.WarSituation).onClick.Invoke();
                UIWindow window = UIManager.Instance.GetTopWindow();
                // The rows appear once the second reply is handled; two more frames let any extra
                // rows, such as a duplicate list, appear before counting.
                game.RunUntil(() => window.GetComponentsInChildren<MiracleWarItem>().Length > 0);
                game.RunFrames(2);
                // The rows keep the order the server sent, and the empty tip is hidden.
                Assert.Equal(new[] { "Neighbour", "Raider" }, window.GetComponentsInChildren<MiracleWarItem>().Select(i => GameFixture.Text(i, "AttackName")));
                Assert.False(window.transform.Find("warTip").gameObject.activeSelf);

                // The ranking's tab and back: still the two battles.
                GameFixture.Click(window, "Rank_Btn");
                GameFixture.Click(window, "WarInfo_Btn");
                game.RunFrames(2);
                // Switching to the ranking tab and back must leave two rows, neither doubled nor
                // cleared.
                Assert.Equal(2, window.GetComponentsInChildren<MiracleWarItem>().Length);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapMiracleWarWindow);
            }
            finally
            {
                MapMiracleManager.Instance.ClearList();
                LeaveMap();
            }
        }

        /// <summary>
        /// The tip that a tap on the title window's button at that path shows: its gain's name and
        /// description; the tip is closed by a tap.
        /// </summary>
        static string[] TitleTip(UIWindow window, string button)
        {
            // The tip opens as the top window; its name and description are read before it closes.
            GameFixture.Click(window, button);
            MapMiracleLegionTitleTip tip = Assert.IsType<MapMiracleLegionTitleTip>(UIManager.Instance.GetTopWindow());
            string[] shown = { GameFixture.Text(tip, "bufName"), GameFixture.Text(tip, "BufDesc") };
            // A tap on the tip itself closes it, which the next assert checks.
            tip.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.MapMiracleLegionTitleTip));
            return shown;
        }

        [Fact]
        public void Miracle_ItsTitleWindowNamesTheTitlesGainTheLegionsSixAndThePrisonsSixWordedAsDebuffs()
        {
            ShowOpenMiracleMenu();
            try
            {
                // The miracle's title as the server tells it: no holder, no legion gain or prison given.
                game.Answer(NetChannels.Miracle, NetMapMiracleGetBufInfo.TYPE, b => b.WriteUInt8(0).WriteInt32(0).WriteUInt8(0).WriteUInt8(0));
                MenuButton(MapEnumManager.MapFunctionEnum.Title).onClick.Invoke();
                MapLegionTitleWindow window = Assert.IsType<MapLegionTitleWindow>(UIManager.Instance.GetTopWindow());
                // The title name is filled in asynchronously, so the test waits until it is not
                // empty.
                game.RunUntil(() => GameFixture.Text(window, "BufName") != "");
                string[] legion = { "攻无不克", "坚如磐石", "运筹帷幄", "铜墙铁壁", "铁矿丰产", "白银丰产" };
                string[] prisons = { "苦役", "囚禁", "流放", "枷锁", "镣铐", "禁闭" };
                Assert.Equal("霸主之威", GameFixture.Text(window, "BufName"));
                // Six legion gain rows, by index under Addition; six prison rows under Prison.
                Assert.Equal(legion, Enumerable.Range(0, 6).Select(i => GameFixture.Text(window, "Addition/" + i + "/Name")));
                Assert.Equal(prisons, Enumerable.Range(0, 6).Select(i => GameFixture.Text(window, "Prison/" + i + "/Name")));
                // The build-queue gain's translated name must appear nowhere among the title's,
                // the legion gains' or the prisons' names.
                Assert.DoesNotContain(Language.Trans("##BaseGain_" + BaseGain.SID_BUILDQUEUE_BUFF), legion.Concat(prisons).Append("霸主之威"));

                // Their tips: the title's and a legion gain's worded as gains, each prison's as a debuff.
                Assert.Equal(new[] { "霸主之威", "部队携带兵力+500" }, TitleTip(window, "Title_Btn"));
                Assert.Equal(new[] { "攻无不克", "步兵攻击力+10" }, TitleTip(window, "Addition/0/Bg"));
                // Each of the six prisons gives the same description line in its tip.
                for (int i = 0; i < 6; i++)
                {
                    Assert.Equal(new[] { prisons[i], "木材产量10" }, TitleTip(window, "Prison/" + i + "/Bg"));
                }
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapLegionTitleWindow);
            }
            finally
            {
                MapMiracleManager.Instance.ClearList();
                LeaveMap();
            }
        }

        [Fact]
        public void Miracle_ItsTitleHolderTapsAnEmptyPrisonAndSeesEveryRivalWhenTheyOutnumberThePrisons()
        {
            ShowOpenMiracleMenu();
            try
            {
                // The player holds the title; the six prisons are empty.
                game.Answer(NetChannels.Miracle, NetMapMiracleGetBufInfo.TYPE, b =>
                {
                    // The player's own id as holder, then the names, a zero count of legion gains
                    // and six prisons, each empty (id 0) below.
                    b.WriteUInt8(0).WriteInt32(Player.Instance.UserID).WriteUTF8("").WriteUTF8("Holder").WriteUTF8("HR").WriteUInt8(0).WriteUInt8(6);
                    for (int i = 0; i < 6; i++) b.WriteInt32(0);
                });
                MenuButton(MapEnumManager.MapFunctionEnum.Title).onClick.Invoke();
                MapLegionTitleWindow window = Assert.IsType<MapLegionTitleWindow>(UIManager.Instance.GetTopWindow());
                // Waits until the holder's name shows, the sign that the title reply was applied.
                game.RunUntil(() => GameFixture.Text(window, "Name") == "Holder");

                // Seven rivals, one more than the prisons.
                string[] rivals = Enumerable.Range(1, 7).Select(i => "Rival " + i).ToArray();
                game.Answer(NetChannels.Miracle, NetGetMapMiracleDeBuffData.TYPE, b =>
                {
                    b.WriteUInt8(0).WriteUInt8(7);
                    // Seven rivals with ids 30001 to 30007, each with a name, an empty text and
                    // 1000.
                    for (int i = 0; i < 7; i++) b.WriteInt32(30001 + i).WriteUTF8(rivals[i]).WriteUTF8("").WriteInt32(1000);
                });
                // Tapping the empty first prison as holder opens the picker, which requests the
                // rival list queued above.
                GameFixture.Click(window, "Prison/0/Bg");
                MapMiracleSetDeBuffWindow picker = UIManager.Instance.CustomRoot.GetComponentInChildren<MapMiracleSetDeBuffWindow>();
                Transform rows = picker.GetComponentInChildren<UnityEngine.UI.ScrollRect>().content;
                // All seven rows must appear even though there are only six prisons.
                game.RunUntil(() => rows.childCount == 7);
                // The rows list every rival in the order the server sent.
                Assert.Equal(rivals, rows.GetComponentsInChildren<MapMiracleSetDeffItem>().Select(r => GameFixture.Text(r, "_uiPlayerName")));
                picker.Close();
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapLegionTitleWindow);
            }
            finally
            {
                MapMiracleManager.Instance.ClearList();
                LeaveMap();
            }
        }

        [Fact]
        public void MoveCity_TheMenuOffersTheMoveItemAndTheCityMovesWithTheMap()
        {
            EnterMap();
            int gold = Player.Instance.Gold;
            // The wall's value and fire date are read before the move and written back in finally.
            int wall = Player.Instance.Wall.WallValue, fire = Player.Instance.Wall.OutFireDate;
            try
            {
                // The empty cell (105, 106), where the city is moved.
                TapCell(105, 106);
                MenuButton(MapEnumManager.MapFunctionEnum.MoveBase).onClick.Invoke();
                PropBuyOrUseWindow window = (PropBuyOrUseWindow)UIManager.Instance.GetTopWindow();
                // The move button opens the buy-or-use window for the base move item.
                Assert.Equal(CommonValue.BASE_FIXED_ITEM_ID, window.PropSid);
                // The move reply: status 0 and the new gold, 500 less.
                game.Answer(NetChannels.Maps, NetMapMoveBase.TYPE, b => b.WriteUInt8(0).WriteInt32(gold - 500));
                // As the window's buy button with the item on sale.
                window.UseAction();
                // The player's position changes only when the reply is handled; the map then
                // recentres on (105, 106).
                game.RunUntil(() => Player.Instance.WorldX == 105 && Player.Instance.WorldY == 106);
                Assert.Equal(gold - 500, Player.Instance.Gold);
                Assert.Equal(105, MapWorldScene.Instance.CenterGP.X);
                Assert.Equal(106, MapWorldScene.Instance.CenterGP.Y);
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);
            }
            finally
            {
                // Puts the city back at (100, 100), the origin that the other tests' routes
                // assume.
                Player.Instance.UpdatePositon(100, 100);
                Player.Instance.Wall.SetWallStatus(wall, fire);
                Player.Instance.SetGold(gold);
                LeaveMap();
            }
        }

        [Fact]
        public void MoveCity_WhileTroopsAreOutTheMenuOnlyTellsSo()
        {
            EnterMap();
            PlayerRouteManager scouts = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.SCOUT);
            ByteArray scout = new ByteArray();
            WriteRoute(scout, 72, RouteDataBase.StatusEnum.GO);
            // A scout route counts as troops out, so the move is refused.
            Player.Instance.RouteGroup.AddRoute(new ByteArray(scout.Bytes()), RouteDataBase.RouteTypeEnum.SCOUT);
            try
            {
                TapCell(105, 106);
                MenuButton(MapEnumManager.MapFunctionEnum.MoveBase).onClick.Invoke();
                game.RunFrames(2);
                // No item window opens; tip ##3190 shows instead.
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.PropBuyOrUseWindow));
                AssertTip("##3190");
            }
            finally
            {
                // The scout route is removed so later moves are not refused.
                scouts.RemoveMarch(72);
                LeaveMap();
            }
        }

        [Fact]
        public void WorldBoss_ATapOpensItsMenuToExplainAndAttack()
        {
            // The time-limited activities the map asks for on entering: the world boss's (2), open.
            game.Answer(NetChannels.TimeLimitActivity, NetGetTimeLimitData.TYPE, b => b.WriteUInt8(0).WriteUInt8(1).WriteUInt16(2).WriteBoolean(true).WriteInt32(ServerDateSync.Instance.ServerUTC + 600));
            // The world boss with sid 1 at (104, 102); the wait below needs the activity reply to
            // be handled first.
            EnterMap(null, Npc(104, 102, MapDataNpc.NPCTYPE_WORLDBOSS, 1));
            game.RunUntil(() => Player.Instance.FixedActivityMgr.GetWorldBossData(1) != null);
            try
            {
                // Unlike a normal NPC, a world boss tap shows a cell menu.
                Assert.NotNull(TapCell(104, 102));
                // The menu holds exactly Explain then Attack, in that order.
                Assert.Equal(new[] { MapEnumManager.MapFunctionEnum.Explain, MapEnumManager.MapFunctionEnum.Attack },
                    MapMenuControl.Instance.GetComponentsInChildren<MapCellMenuBtn>().Select(b => b.FunctionEnum));
                // The boss data reply: open, its end time, 500 of 1000 hp, two zeros, and its
                // position (104, 102).
                game.Answer(NetChannels.TimeLimitActivity, NetGetWorldBossData.TYPE, b => b.WriteUInt8(0).WriteBoolean(true).WriteInt32(ServerDateSync.Instance.ServerUTC + 600)
                    .WriteInt32(500).WriteInt32(1000).WriteInt32(0).WriteInt32(0).WriteUInt16(104).WriteUInt16(102));
                MenuButton(MapEnumManager.MapFunctionEnum.Explain).onClick.Invoke();
                game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.WorldBossWindow));
                UIManager.Instance.CloseWindow(WINDOW_DEF.WorldBossWindow);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void Npc101_ItsWindowListsItsTroops()
        {
            EnterMap(null, Npc(104, 102, MapDataNpc.NPCTYPE_Normal, 101));
            try
            {
                // NPC 101's details; it too lists three troop rows.
                TapCell(104, 102);
                MapNpcDetailedWindow window = (MapNpcDetailedWindow)UIManager.Instance.GetTopWindow();
                Assert.Equal(3, window.GetComponentsInChildren<MapNpcArmsItem>().Length);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapNpcDetailedWindow);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void CellMenu_ClosedByASecondTapClearsTheMapsTapMarker()
        {
            EnterMap();
            try
            {
                // The first tap on a plain cell shows a menu and the tap marker.
                TapCell(105, 106);
                MapCellClickAction marker = MapWorldScene.Instance.GetComponentInChildren<MapCellClickAction>();
                Assert.True(marker.gameObject.activeSelf);
                // The second tap on the plain cell closes its menu.
                Assert.Null(TapCell(105, 106));
                Assert.False(marker.gameObject.activeSelf);
            }
            finally
            {
                LeaveMap();
            }
            // After leaving, no log line since entering starts with "Assert", so closing the menu
            // this way logs no failed check.
            Assert.DoesNotContain(game.Logs.Skip(logStart), l => l.StartsWith("Assert"));
        }

        [Fact]
        public void Batch_TwoLegionCitiesShowWithTheirBordersAndSoDoTheCellsAfterThem()
        {
            // Joined first, so legion 509 is the player's own and 510 a rival when the borders are
            // drawn.
            LegionMailChatTests.JoinLegion(game, 509);
            // The neighbour's city after them in the batch shows too (EnterMap waits for it).
            EnterMap(null, LegionCity(108, 104, 509, "HR"), LegionCity(96, 105, 510, "IW"));
            try
            {
                // Both names are built from the short name, the long name and the level, as
                // LegionCity notes.
                Assert.Equal("(HR)Legion 509 lv.1", MapCellManager.Instance.GetCellByPosition(108, 104).MapData.Name);
                Assert.Equal("(IW)Legion 510 lv.1", MapCellManager.Instance.GetCellByPosition(96, 105).MapData.Name);
                // The own legion's border gets the action item; the rival's border items have the
                // Enemy role.
                Assert.Equal(509, MapBorderManager.Instance.GetComponentInChildren<MapBorderActionItem>().LegionId);
                Assert.Contains(MapBorderManager.Instance.GetComponentsInChildren<MapBorderItem>(), i => i.LegionId == 510 && i.ItemRole == MapBorderItem.Role.Enemy);
            }
            finally
            {
                LeaveMap();
                // The legion is left after the map, so later tests start outside any legion.
                LegionMailChatTests.LeaveLegion(game);
            }
        }

        [Fact]
        public void Batch_AMiracleHeldByALegionShowsItsHolderAndSoDoTheCellsAfterIt()
        {
            // The small miracle 1 (130, 130), not open, held by legion 501; the neighbour's city
            // after it in the batch shows too (EnterMap waits for it).
            EnterMap(null, b => b.WriteUInt8((byte)MapDataBase.MapDataType.Special).WriteInt16(130).WriteInt16(130).WriteUInt8((byte)MapDataSpecial.MapSpecialType.Miracle).WriteUInt16(1)
                .WriteUTF8("HR").WriteInt32(501).WriteInt32(0).WriteInt32(ServerDateSync.Instance.ServerUTC + 600).WriteUTF8("Holder").WriteInt16(100).WriteInt32(0).WriteInt32(0));
            try
            {
                MapSpecialCell miracle = MapSpecialManager.Instance.GetSpecicalCellDic()[1];
                // The head tag shows the ##10592 line made from the legion's short name and the
                // holder's name.
                Assert.Equal(Language.Trans("##10592", "HR", "Holder"), miracle.GetComponentInChildren<MapSpecialCellHeadTag>().transform.Find("name_Txt").GetComponent<TextMesh>().text);
                // A tap on the site, as MapEventControl shows its menu; its target reward button.
                MapMenuControl.Instance.ShowMenu(miracle.Data.X, miracle.Data.Y, miracle.GetState(), miracle.Data);
                // A held, not open miracle's menu offers the target reward, which opens the reward
                // window.
                MenuButton(MapEnumManager.MapFunctionEnum.TargetReward).onClick.Invoke();
                Assert.IsType<MapMiracleRewardWindow>(UIManager.Instance.GetTopWindow());
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapMiracleRewardWindow);
            }
            finally
            {
                LeaveMap();
            }
        }

        [Fact]
        public void March_ToNpc101EndedByTheServersPushShowsItsReturnAndLetsTheCityMove()
        {
            // Troop 2 is ready (hero 2 leads), as the server tells it.
            Player.Instance.HeroMgr.AddHero(2);
            // The troops list: a count of 1, then troop 2 as Troop writes it.
            Player.Instance.BattalionMgr.TroopsBytesRead(new ByteArray(Troop(new ByteArray().WriteUInt8(1), 2).Bytes()));
            // Without a legion the NPC attack only shows a tip (see the NPC tap test), so the
            // troops window would not open.
            LegionMailChatTests.JoinLegion(game, 509);
            EnterMap(null, Npc(104, 102, MapDataNpc.NPCTYPE_Normal, 101));
            PlayerRouteManager marches = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH);
            try
            {
                MarchOnNpc101(2);

                // The server's route push (kind 20) for a march (route type 0): march 84 is over.
                game.Push(NetChannels.Server2Client, b => b.WriteUInt8((byte)ServerMessageListener.PushType.RouteUpdate)
                    .WriteUInt8((byte)RouteDataBase.RouteTypeEnum.MARCH).WriteInt32(84).WriteBoolean(true));
                // The push ends march 84; the manager then holds no march.
                game.RunUntil(() => marches.GetCount() == 0);
                // The return is announced with the ##3178 line among the hint texts.
                Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<UIText>(), t => t.text == Language.Trans("##3178"));
                // With no march out, the move is offered, unlike in the test that has a scout out.
                TapCell(105, 106);
                MenuButton(MapEnumManager.MapFunctionEnum.MoveBase).onClick.Invoke();
                Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.PropBuyOrUseWindow));
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);
            }
            finally
            {
                marches.RemoveMarch(84);
                // Gives back five action points after the march.
                Player.Instance.AddActionPoint(5);
                // A list of count 0 for both heroes and troops; the position is reset between the
                // two reads, because the first read moves it past the only byte.
                ByteArray none = new ByteArray(new byte[] { 0 });
                Player.Instance.HeroMgr.BytesRead(none); none.Position = 0;
                Player.Instance.BattalionMgr.TroopsBytesRead(none);
                LeaveMap();
                LegionMailChatTests.LeaveLegion(game);
            }
        }

        /// <summary>
        /// Troop 1's march (85) on the neighbour confirmed in the troops window on top, whose answer
        /// has its ride flag set: the craze (gain 60) lasts from now for 10 min.
        /// </summary>
        void MarchWithRide(int now)
        {
            Player p = Player.Instance;
            // The troops window must already be on top; callers open it through an attack.
            TroopsWindow window = Assert.IsType<TroopsWindow>(UIManager.Instance.GetTopWindow());
            game.Answer(NetChannels.Maps, NetMapGoToFight.TYPE, b =>
            {
                // The soldiers are echoed as they are, as in MarchOnNpc101.
                b.WriteUInt8(0).WriteUInt8((byte)p.BattalionMgr.GetAllSoldiers().Count);
                p.BattalionMgr.GetAllSoldiers().ForEach(s => b.WriteUInt16(s.Sid).WriteInt32(s.Count));
                // Troop 1's block, then march 85's header and tail in the player's march format.
                WriteRoute(Troop(b, 1), 85, RouteDataBase.StatusEnum.GO).WriteUInt8(1).WriteUInt16(1).WriteInt32(0).WriteInt32(0).WriteInt32(0).WriteInt32(0).WriteUInt16(0);
                // The ride flag true, then the craze from now to 600 seconds on.
                b.WriteBoolean(true).WriteInt32(now).WriteInt32(now + 600);
            });
            GameFixture.Click(window, "m_confirmBtn");
            // Waits until the craze gain is active, the effect of the ride flag.
            game.RunUntil(() => p.BaseGainMgr.CheckFanaticalBuff());
        }

        [Fact]
        public void Retreat_TheMarchRowsRetreatOffersItsItemForGoldAndTheHeldItemTurnsTheMarchBack()
        {
            // Troop 1 is ready (the login's hero 1 leads); the market sells the retreat item (5702) for 100 gold.
            Player p = Player.Instance;
            // The troops list with troop 1 alone.
            p.BattalionMgr.TroopsBytesRead(new ByteArray(Troop(new ByteArray().WriteUInt8(1), 1).Bytes()));
            // One market good: the retreat item priced in coin at 100; the fields follow the
            // market reply.
            game.Answer(NetChannels.Market, RqtMarket.TYPE, b => b.WriteUInt8(0).WriteInt16(1).WriteUInt16(12).WriteUInt8(1).WriteInt8((sbyte)GoodsType.PROP).WriteInt32(1)
                .WriteUInt16(CommonValue.FORCE_GIVEUP_ITEM_ID).WriteInt8((sbyte)GoodsPriceType.COIN).WriteInt32(100).WriteInt8(100));
            // Sent by hand so the market list holds the item's price before the retreat window
            // asks for it.
            new RqtMarket().Exec();
            LegionMailChatTests.JoinLegion(game, 509);
            EnterMap(null, Npc(104, 102, MapDataNpc.NPCTYPE_Normal, 101));
            PlayerRouteManager marches = p.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH);
            try
            {
                // The march's row in the map's right panel, its tip's retreat: none held, the window offers it for 100 gold.
                MarchOnNpc101(1);
                // Single finds march 84's row in the right panel.
                MapMarchItem row = MapUIScript.Instance.GetComponentInChildren<MapRightPanel>().GetComponentsInChildren<MapMarchItem>().Single(i => i.MarchTroopsData.Id == 84);
                // Clicking the row opens its tip, where the retreat button is.
                row.transform.Find("click").GetComponent<Clickable>().OnPointerClick(null);
                UIButton retreat = row.GetComponentsInChildren<UIButton>().Single(b => b.name == "retreat_Btn");
                retreat.onClick.Invoke();
                PropBuyOrUseWindow window = Assert.IsType<PropBuyOrUseWindow>(UIManager.Instance.GetTopWindow());
                // None held: the window shows the item's name, count 0, the buy text and the price
                // 100.
                Assert.Equal(new[] { "撤退令", "0", "购买", "100" }, new[] { "prop_name", "prop_count", "btn_text", "coin_count" }.Select(t => GameFixture.Text(window, t)));
                Assert.True(window.transform.Find("buy_btn").GetComponent<UIButton>().interactable);
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);

                // One held, the window uses it: the server's yes turns march 84 back and the item is used up.
                p.PropMgr.UpdateProp(CommonValue.FORCE_GIVEUP_ITEM_ID, 1);
                retreat.onClick.Invoke();
                window = Assert.IsType<PropBuyOrUseWindow>(UIManager.Instance.GetTopWindow());
                Assert.Equal("使用", GameFixture.Text(window, "btn_text"));
                // The retreat reply: status 0, the gold, then march 84 with the Returns status.
                game.Answer(NetChannels.Maps, NetForceGiveUp.TYPE, b => NpcMarch(b.WriteUInt8(0).WriteInt32(p.Gold), 1, RouteDataBase.StatusEnum.Returns));
                GameFixture.Click(window, "buy_btn");
                game.RunUntil(() => p.PropMgr.GetPropCount(CommonValue.FORCE_GIVEUP_ITEM_ID) == 0);
                ByteArray sent = game.Request(NetChannels.Maps, NetForceGiveUp.TYPE);
                // The request carries the march id, false, and the route type as a signed byte.
                Assert.Equal(new object[] { 84, false, (sbyte)RouteDataBase.RouteTypeEnum.MARCH }, new object[] { sent.ReadInt32(), sent.ReadBoolean(), sent.ReadInt8() });
                Assert.Equal(RouteDataBase.StatusEnum.Returns, marches.GetMarchDataById(84).Status);
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.PropBuyOrUseWindow));
            }
            finally
            {
                marches.RemoveMarch(84);
                // Sets the item count to zero whatever the test left, and closes any window it
                // left open.
                p.PropMgr.SetProp(CommonValue.FORCE_GIVEUP_ITEM_ID, 0);
                p.AddActionPoint(5);
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);
                LeaveMap();
                LegionMailChatTests.LeaveLegion(game);
                game.LoginArmy();
            }
        }

        [Fact]
        public void LegionHall_TheMarshalsMoveToACellUsesTheHeldItemOrOpensItsWindow()
        {
            // The marshal of legion 509, as the server tells it.
            Player p = Player.Instance;
            LegionMailChatTests.JoinLegion(game, 509);
            // The legion post push naming the player marshal, which is what allows the hall move.
            game.Push(NetChannels.Server2Client, b => b.WriteUInt8((byte)ServerMessageListener.PushType.LegionPost).WriteInt32(p.UserID).WriteUInt8((byte)LegionPost.Value.Marshal));
            // Waits until the player has the legion's rights before entering the map.
            game.RunUntil(() => p.IsLegionJuris());
            EnterMap();
            try
            {
                // None held: an empty cell's move of the hall opens the item's window.
                TapCell(105, 106);
                // None held: the move of the hall opens the item's window with its name and
                // description.
                MenuButton(MapEnumManager.MapFunctionEnum.LegionMove).onClick.Invoke();
                PropBuyOrUseWindow window = Assert.IsType<PropBuyOrUseWindow>(UIManager.Instance.GetTopWindow());
                Assert.Equal(new[] { "军团迁移令", "可将军团大厅迁往世界地图上的指定位置。" }, new[] { "prop_name", "prop_detailed" }.Select(t => GameFixture.Text(window, t)));
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);

                // One held: the move is sent at once; the server's yes uses it and the hall is there.
                p.PropMgr.UpdateProp(2104, 1);
                TapCell(105, 106);
                // The hall move reply: status 0 and the gold.
                game.Answer(NetChannels.Legion, RqtLegionMoveHall.TYPE, b => b.WriteUInt8(0).WriteInt32(p.Gold));
                MenuButton(MapEnumManager.MapFunctionEnum.LegionMove).onClick.Invoke();
                game.RunUntil(() => p.PropMgr.GetPropCount(2104) == 0);
                ByteArray sent = game.Request(NetChannels.Legion, RqtLegionMoveHall.TYPE);
                // The request carries x and y as 32-bit values and then false.
                Assert.Equal(new object[] { 105, 106, false }, new object[] { sent.ReadInt32(), sent.ReadInt32(), sent.ReadBoolean() });
                // The hall's position now is the tapped cell.
                Assert.Equal(new[] { 105, 106 }, new[] { p.LegionMgr.Self.HallX, p.LegionMgr.Self.HallY });
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.PropBuyOrUseWindow));
            }
            finally
            {
                // Item 2104 is zeroed so a later test does not see it held.
                p.PropMgr.SetProp(2104, 0);
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);
                LeaveMap();
                LegionMailChatTests.LeaveLegion(game);
            }
        }

        [Fact]
        public void WarFreeItem_ItsShieldWarnsAnAttackWhoseRideStartsTheCrazeInWhichTheItemIsRefused()
        {
            // Troop 1 is ready (the login's hero 1 leads), as the server tells it.
            Player p = Player.Instance;
            BaseGainManager gains = p.BaseGainMgr;
            PlayerRouteManager marches = p.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH);
            // The log count and the time now, taken before anything changes; all the gain times
            // below count from this now.
            int logs = game.Logs.Count, now = ServerDateSync.Instance.ServerUTC;
            p.BattalionMgr.TroopsBytesRead(new ByteArray(Troop(new ByteArray().WriteUInt8(1), 1).Bytes()));
            try
            {
                // The war-free item used from the bag's tip: the server's answer starts gain 1, the shield, for 8 h.
                p.PropMgr.UpdateProp(4612, 1);
                PropTipItem tip = game.BagTip(4612);
                // The use reply: status 0, gain sid 1, ending 28800 seconds on, that is, 8 hours.
                game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, b => b.WriteUInt8(0).WriteUInt16(1).WriteInt32(now + 28800));
                GameFixture.Click(tip, "m_useBtn");
                game.RunUntil(() => gains.CheckProtectBuff());
                Assert.Equal(now + 28800, gains.GetBaseGain(BaseGain.SID_PROTECT_BUFF).CompleteTime);
                Assert.Equal(0, p.PropMgr.GetPropCount(4612));
                // The recorded request names item 4612 as a 16-bit value; this reference is kept
                // to show later that no second request is sent.
                ByteArray used = game.Request(NetChannels.PlayerInfo, RqtUseProp.TYPE);
                Assert.Equal(4612, used.ReadUInt16());
                // All windows are closed so the map is entered from the main screen.
                UIManager.Instance.CloseAllWindows();
                game.RunFrames(2);

                // The neighbour's attack asks first whether to lift the shield (##3187); confirmed, troop 1
                // marches. The answer's ride flag is set: the shield ends now, the craze lasts 10 min.
                EnterMap();
                TapCell(103, 101);
                MenuButton(MapEnumManager.MapFunctionEnum.Attack).onClick.Invoke();
                game.RunFrames(2);
                RemindTip warning = UIManager.Instance.HintRoot.GetComponentInChildren<RemindTip>();
                Assert.Equal(Language.Trans("##3187"), GameFixture.Text(warning, "remind_Txt"));
                // The troops window must not open before the warning is confirmed.
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.TroopsWindow));
                GameFixture.Click(warning, "sureButton");
                game.RunFrames(2);
                MarchWithRide(now);
                Assert.Equal(now + 600, gains.GetBaseGain(BaseGain.SID_CRAZE_BUFF).CompleteTime);
                Assert.NotNull(marches.GetMarchDataById(85));
                // The shield ends once the march with the ride has set out.
                game.RunUntil(() => !gains.CheckProtectBuff());
                LeaveMap();

                // In the craze the war-free item is refused with its limit line (##14153): nothing is sent
                // (the answer waiting for it stays unused), the item stays.
                p.PropMgr.UpdateProp(4612, 1);
                tip = game.BagTip(4612);
                // A use reply is queued, but the refused tap sends nothing; this same answer
                // serves the last tap of the test, after the craze is removed.
                game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, b => b.WriteUInt8(0).WriteUInt16(1).WriteInt32(now + 28800));
                GameFixture.Click(tip, "m_useBtn");
                game.RunFrames(10);
                AssertTip("##14153");
                Assert.Equal(1, p.PropMgr.GetPropCount(4612));
                // The last recorded request is still the earlier one, so no use request went out.
                Assert.Same(used, game.Request(NetChannels.PlayerInfo, RqtUseProp.TYPE));
                Assert.False(gains.CheckProtectBuff());

                // The gains window from its menu lists the craze.
                UIManager.Instance.CloseAllWindows();
                GameFixture.TapMenu<BaseGainBtn>();
                game.RunFrames(2);
                Assert.Contains("狂热", UIManager.Instance.WindowRoot.GetComponentsInChildren<BaseGainItem>().Select(i => GameFixture.Text(i, "nameTxt")));

                // The craze over, the same tap uses it.
                UIManager.Instance.CloseAllWindows();
                // Removing the craze by hand ends it; the next tap uses the item with the reply
                // still queued.
                gains.RemoveBySid(BaseGain.SID_CRAZE_BUFF);
                GameFixture.Click(game.BagTip(4612), "m_useBtn");
                game.RunUntil(() => gains.CheckProtectBuff());
                Assert.Equal(0, p.PropMgr.GetPropCount(4612));
                // No exception was logged during the whole test.
                game.NotLogged(logs, "Exception");
            }
            finally
            {
                marches.RemoveMarch(85);
                p.PropMgr.SetProp(4612, 0);
                // Removes the shield (gain 1) and the craze, whichever are still active.
                gains.RemoveBySid(1);
                gains.RemoveBySid(BaseGain.SID_CRAZE_BUFF);
                UIManager.Instance.CloseAllWindows();
                // A failure can leave the test in the map, so the map is left only then.
                if (!game.InMainScene())
                {
                    LeaveMap();
                }
                game.LoginArmy();
            }
        }

        /// <summary>
        /// The gains window's shells, from its menu on the main screen, and what a tap on the
        /// shell's button at that index opens: the sids of its items, null if it opens none.
        /// </summary>
        ushort[] ShellItems(int shell, params string[] names)
        {
            UIManager.Instance.CloseAllWindows();
            GameFixture.TapMenu<BaseGainBtn>();
            game.RunFrames(2);
            BaseGainShellItem[] shells = UIManager.Instance.WindowRoot.GetComponentsInChildren<BaseGainShellItem>();
            // The shells must be exactly those names, in that order.
            Assert.Equal(names, shells.Select(i => GameFixture.Text(i, "nameTxt")));
            GameFixture.Click(shells[shell], "itemBtn");
            game.RunFrames(2);
            ShellPropItems items = UIManager.Instance.WindowRoot.GetComponentInChildren<ShellPropItems>();
            // Null when the tap opened no item list, as when the shell is refused during the
            // craze.
            return items == null ? null : items.GetComponentsInChildren<PropQuickItem>().Select(i => i.Prop.Sid).ToArray();
        }

        [Fact]
        public void GainsWindow_ListsTheWarFreeShellAndTheIronShellAndInTheCrazeOnlyTheWarFreeOneIsRefused()
        {
            // Troop 1 is ready (the login's hero 1 leads), as the server tells it.
            Player p = Player.Instance;
            PlayerRouteManager marches = p.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH);
            int logs = game.Logs.Count, now = ServerDateSync.Instance.ServerUTC;
            p.BattalionMgr.TroopsBytesRead(new ByteArray(Troop(new ByteArray().WriteUInt8(1), 1).Bytes()));
            // The two shells' names in the window's order; each ShellItems call checks them.
            string[] names = { "免战保护", "铁矿增产" };
            try
            {
                // The war-free shell (the first) offers the war-free item.
                Assert.Contains((ushort)4612, ShellItems(0, names));

                // The neighbour's attack, whose answer's ride flag starts the craze.
                EnterMap();
                TapCell(103, 101);
                MenuButton(MapEnumManager.MapFunctionEnum.Attack).onClick.Invoke();
                game.RunFrames(2);
                MarchWithRide(now);
                LeaveMap();

                // In the craze the war-free shell's tap is refused with ##14153; the iron shell's opens
                // its items, the iron item among them.
                Assert.Null(ShellItems(0, names));
                AssertTip("##14153");
                Assert.Contains((ushort)2101, ShellItems(1, names));
                game.NotLogged(logs, "Exception");
            }
            finally
            {
                // The march and the craze are undone, and the map is left if a failure kept the
                // test in it.
                marches.RemoveMarch(85);
                p.BaseGainMgr.RemoveBySid(BaseGain.SID_CRAZE_BUFF);
                UIManager.Instance.CloseAllWindows();
                if (!game.InMainScene())
                {
                    LeaveMap();
                }
                game.LoginArmy();
            }
        }

        [Fact]
        public void ActionPoints_TooFewForAnAttackOpenTheirWindowWhoseRecoverButtonBuysTheItem()
        {
            // The market's goods as the main screen's action points ask for them: the action points
            // item (5111) for 20 gold.
            game.Answer(NetChannels.Market, RqtMarket.TYPE, b => b.WriteUInt8(0).WriteInt16(1).WriteUInt16(11).WriteUInt8(1).WriteInt8((sbyte)GoodsType.PROP).WriteInt32(1)
                .WriteUInt16(5111).WriteInt8((sbyte)GoodsPriceType.COIN).WriteInt32(20).WriteInt8(100));
            new RqtMarket().Exec();
            int gold = Player.Instance.Gold, points = Player.Instance.ActionPoints;
            // Sets the points to exactly 3 by adding the difference: with 10 points, -7 is added.
            Player.Instance.AddActionPoint(3 - points);
            EnterMap(null, Npc(104, 102, MapDataNpc.NPCTYPE_Normal));
            try
            {
                TapCell(104, 102);
                // Three points are too few for the attack: tip ##3107 shows and the recovery
                // window opens.
                GameFixture.Click(UIManager.Instance.GetTopWindow(), "sure_Btn");
                game.RunFrames(2);
                AssertTip("##3107");
                ActionRecoveryWindow window = Assert.IsType<ActionRecoveryWindow>(UIManager.Instance.GetTopWindow());
                Prop item = Player.Instance.PropMgr.GetProp(5111);
                Assert.Equal(item.Name, window.transform.Find("m_propName").GetComponent<UnityEngine.UI.Text>().text);
                Assert.Equal("20", window.transform.Find("m_recoveryBtn/Txt").GetComponent<UnityEngine.UI.Text>().text);
                // The points line is the ##10055 text with 3 and 100.
                Assert.Equal(Language.Trans("##10055", 3, 100), window.transform.Find("m_actionPoint").GetComponent<UnityEngine.UI.Text>().text);

                // The coin purchase reply: status 0 and the gold, 20 less.
                game.Answer(NetChannels.PlayerInfo, RqtUsePropByCoin.TYPE, b => b.WriteUInt8(0).WriteInt32(gold - 20));
                GameFixture.Click(window, "m_recoveryBtn");
                game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.ActionRecoveryWindow));
                // The item's value is added to the 3 points.
                Assert.Equal(3 + item.value, Player.Instance.ActionPoints);
                Assert.Equal(gold - 20, Player.Instance.Gold);
                ByteArray sent = game.Request(NetChannels.PlayerInfo, RqtUsePropByCoin.TYPE);
                // The request names item 5111 and a count of 1.
                Assert.Equal(5111, sent.ReadUInt16());
                Assert.Equal(1, sent.ReadInt32());
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapNpcDetailedWindow);
            }
            finally
            {
                // Restores the points by adding the difference from the current value.
                Player.Instance.AddActionPoint(points - Player.Instance.ActionPoints);
                Player.Instance.SetGold(gold);
                LeaveMap();
            }
        }

        [Fact]
        public void MarchSlots_AtVip0TheFirstIsOpenAndTheMapCountsItIdle()
        {
            // The overview of the login's VIP-0 player: the first march row offers the map, the
            // second opens at VIP 1.
            Assert.Equal(0, Player.Instance.VIPLevel);
            GameFixture.TapMenu<OverviewHint>();
            ViewStateTransition transition = Overview.Instance.GetComponent<ViewStateTransition>();
            // The overview slides in; its slots are read only once it has fully entered.
            game.RunUntil(() => transition.State == ViewStateTransition.ViewState.Entered);
            MarchViewItem[] slots = Overview.Instance.GetComponentsInChildren<MarchViewItem>();
            // The first slot shows its button and hides its state text.
            Assert.True(slots[0].transform.Find("btn").gameObject.activeSelf);
            Assert.False(slots[0].transform.Find("state").gameObject.activeSelf);
            // The second slot is locked; its state text names the level that opens it.
            Assert.Equal("VIP1解锁", GameFixture.Text(slots[1], "state"));
            GameFixture.Click(Overview.Instance, "popBtn");
            // The overview is closed and must fully exit before the map is entered.
            game.RunUntil(() => transition.State == ViewStateTransition.ViewState.Exited);

            // No march out: the map's right panel counts that one slot idle.
            EnterMap();
            try
            {
                // No march is out, so the one open slot is counted idle: "1".
                Assert.Equal("1", GameFixture.Text(MapUIScript.Instance.GetComponentInChildren<MapRightPanel>(), "IdleInfo"));
            }
            finally
            {
                LeaveMap();
            }
        }
    }
}
