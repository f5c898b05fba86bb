using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The warehouse's protected resources by its level; what CommonConfig names for the time
    /// missions' and treatments' speed-ups, the buff items and the legion's region.
    /// </summary>
    [Collection("Game")]
    public class WarehouseSpeedupTests : IDisposable
    {
        readonly GameFixture game;
        readonly int gold, wood, iron, silver, logs;

        public WarehouseSpeedupTests(GameFixture game)
        {
            this.game = game;
            Player p = Player.Instance;
            gold = p.Gold; wood = p.Wood; iron = p.Iron; silver = p.Silver;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Back from the map, out of the legion; closes the windows and gives the player back the
        /// props, daily missions, hospital, gains, city and resources of the login.
        /// </summary>
        public void Dispose()
        {
            Player p = Player.Instance;
            if (!game.InMainScene())
            {
                GameFixture.Click(MapUIScript.Instance.GetComponentInChildren<MapUiBottomView>(), "Switch_Btn");
                game.RunUntil(game.InMainScene, 900);
            }
            if (p.LegionMgr.Self != null)
            {
                LegionMailChatTests.LeaveLegion(game);
            }
            UIManager.Instance.CloseAllWindows();
            foreach (ushort prop in new ushort[] { 2101, 4610, 4611 })
            {
                p.PropMgr.SetProp(prop, 0);
            }
            p.MissionMgr.TimeRead(GameFixture.Bytes(d => d.WriteInt8(TimeMission.DAILY).WriteInt32(ServerDateSync.Instance.ServerUTC + 3600).WriteBoolean(false).WriteInt8(0)));
            p.HospitalMgr.Reset();
            p.BaseGainMgr.RemoveBySid(5);
            CityTests.DecodeCity(1, null);
            p.SetGold(gold);
            p.SetSource(wood, iron, silver);
            game.RunFrames(2);
        }

        void NoExceptions()
        {
            game.NotLogged(logs, "Exception", "Error");
        }

        /// <summary>
        /// Taps the unbuilt building at that location, which builds it (3 s, which a tick of the
        /// clock before the answer leaves queued), till its unlock effect has gone.
        /// </summary>
        Building BuildFirst(string location, BuildingType type)
        {
            Building building = Player.Instance.City.GetFuncBuilding(type);
            Transform place = MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/" + location);
            game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(8); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3); });
            place.GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => building.Level == 1, 300);
            MyAnimation effect = place.GetComponentInChildren<MyAnimation>();
            game.RunUntil(() => effect == null, 300);
            return building;
        }

        /// <summary>
        /// The protected amounts the window's storage page shows: wood, iron, silver.
        /// </summary>
        string[] Protected(UIWindow window)
        {
            GameFixture.Click(window, "btngroup/Info");
            game.RunFrames(2);
            StorageInfoPanel page = window.GetComponentInChildren<StorageInfoPanel>();
            return new[] { "woodStoreCount", "ironStoreCount", "siliverStoreCount" }.Select(f => page.transform.Find(f).GetComponent<Text>().text).ToArray();
        }

        [Fact]
        public void Warehouse_ItsStoragePageShowsWhatItsLevelProtectsAndMoreAfterAnUpgrade()
        {
            Building warehouse = BuildFirst("CangKu", BuildingType.CangKu);
            // Built, its tap opens its window.
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/CangKu").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is WarehouseWindow);
            UIWindow window = UIManager.Instance.GetTopWindow();
            game.RunFrames(2);
            Assert.Equal(new[] { "受保护：2,000", "受保护：2,000", "受保护：2,000" }, Protected(window));

            // Its upgrade page's coin upgrade: level 2.
            GameFixture.Click(window, "btngroup/Upgrade");
            game.RunFrames(2);
            game.Answer(NetChannels.Building, RqtUpgradeBuildingImmediate.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold - 3); });
            GameFixture.Click(window.GetComponentInChildren<BuildingUpgradePanel>(), "coinUpgradeButton");
            game.RunUntil(() => warehouse.Level == 2);
            Assert.Equal(new[] { "受保护：4,000", "受保护：4,000", "受保护：4,000" }, Protected(window));
            NoExceptions();
        }

        /// <summary>
        /// The speed-up window the button opens lists the item given, which is used, the server
        /// answering with the new end.
        /// </summary>
        void SpeedUp(Component owner, string button, ushort prop, NetChannels channel, byte type, int end)
        {
            GameFixture.Click(owner, button);
            game.RunFrames(2);
            PropQuickItem item = UIManager.Instance.WindowRoot.GetComponentInChildren<AcceleratePropWindow>().GetComponentInChildren<PropQuickItem>();
            Assert.Equal(prop, item.Prop.Sid);
            game.Answer(channel, type, d => { d.WriteUInt8(0); d.WriteInt32(end); });
            GameFixture.Click(item, "m_button");
            game.RunUntil(() => Player.Instance.PropMgr.GetPropCount(prop) == 0);
        }

        [Fact]
        public void CommonConfig_SpeedUpsOfATimeMissionAndATreatmentABuffFromTheBagAndTheLegionsRegionOnTheMap()
        {
            Player p = Player.Instance;
            int end = ServerDateSync.Instance.ServerUTC + 600;
            // A running daily mission: the tasks menu, its daily tab, the mission's speed-up.
            p.MissionMgr.TimeRead(GameFixture.Bytes(d => d.WriteInt8(TimeMission.DAILY).WriteInt32(ServerDateSync.Instance.ServerUTC + 3600).WriteBoolean(true).WriteUInt16(1).WriteInt32(end + 600).WriteInt8(0)));
            p.PropMgr.UpdateProp(4610, 1);
            GameFixture.TapMenu<TaskMenu>();
            game.RunFrames(2);
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "btngroup/1");
            SpeedUp(UIManager.Instance.WindowRoot.GetComponentInChildren<TimeMissionItem>(), "speedBtn", 4610, NetChannels.TimeMission, RqtAccelerateTimeMission.TYPE, end);
            Assert.Equal(end, p.MissionMgr.GetTimePage(TimeMission.DAILY).CurrentMission.TimeQueue.CompleteTime);
            UIManager.Instance.CloseAllWindows();

            // The hospital, built by its tap, with 30 wounded, tapped: its beds' treatment, then its speed-up.
            BuildFirst("YiYuan", BuildingType.YiYuan);
            p.HospitalMgr.InitBytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteUInt16(101); d.WriteInt32(30); }));
            p.PropMgr.UpdateProp(4611, 1);
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/YiYuan").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is HospitalWindow);
            game.RunFrames(2);
            HospitalBedPanel beds = UIManager.Instance.GetTopWindow().GetComponentInChildren<HospitalBedPanel>();
            game.Answer(NetChannels.City, RqtMedicalTroops.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(31); d.WriteInt32(end + 600); });
            GameFixture.Click(beds, "treatmentBtn");
            game.RunUntil(() => p.HospitalMgr.HasTreat());
            SpeedUp(beds, "addSpeedBtn", 4611, NetChannels.City, RqtAccelerationTreatSoldier.TYPE, end);
            Assert.Equal(end, p.HospitalMgr.TreatInfo.CompleteTime);
            UIManager.Instance.CloseAllWindows();

            // The iron buff item, used from the bag's tip, starts its gain (5); the second builder
            // stays locked.
            p.PropMgr.UpdateProp(2101, 1);
            PropTipItem tip = game.BagTip(2101);
            game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(5); d.WriteInt32(end); });
            GameFixture.Click(tip, "m_useBtn");
            game.RunUntil(() => p.BaseGainMgr.GetBaseGain(5) != null);
            Assert.Equal(0, p.PropMgr.GetPropCount(2101));
            game.RunFrames(2);
            Assert.Null(p.BaseGainMgr.GetBaseGain(BaseGain.SID_BUILDQUEUE_BUFF));
            Assert.Equal(1, p.City.BuildInfosMgr.MaxCount);
            UIManager.Instance.CloseAllWindows();
            game.RunFrames(2);

            // The marshal of a legion whose hall is at (100, 200), of radius 5: the legion's window,
            // its hall's button; on the map there a city inside the region, one outside, a resource.
            LegionMailChatTests.JoinLegion(game, 506);
            game.Push(NetChannels.Server2Client, b => { b.WriteUInt8((byte)ServerMessageListener.PushType.LegionPost); b.WriteInt32(p.UserID); b.WriteUInt8((byte)LegionPost.Value.Marshal); });
            game.RunUntil(() => p.IsLegionJuris());
            GameFixture.TapMenu<LegionMenu>();
            game.RunFrames(2);
            game.Answer(NetChannels.Maps, NetGetMapData.TYPE, b =>
            {
                b.WriteUInt8(0).WriteUInt16(3);
                WorldMapTests.City(103, 204, 20004, "Inside", 0)(b);
                WorldMapTests.City(106, 200, 20005, "Outside", 0)(b);
                b.WriteUInt8((byte)MapDataBase.MapDataType.Resources).WriteInt16(98).WriteInt16(197).WriteUInt8(1).WriteInt32(0);
                b.WriteUInt16(0);
            });
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "HuiYiTingButton");
            game.RunUntil(() => MapWorldScene.Instance != null && game.Scenes.Last() == "BattleMapScene", 900);
            game.RunUntil(() => MapCellManager.Instance.GetCellByPosition(98, 197).MapData != null);
            foreach ((int x, int y) in new[] { (103, 204), (106, 200) })
            {
                MapEventControl.Instance.SelectCellByPosition(new Vector3(x * 5 + 2.5f, 0, y * 5 + 2.5f));
                Assert.Contains(MapMenuControl.Instance.GetComponentsInChildren<MapCellMenuPanel>(), m => m.IsShow);
            }
            NoExceptions();
        }
    }
}
