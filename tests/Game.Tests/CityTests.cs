using System;
using System.IO;
using System.Linq;
using Core;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The city: its buildings from the login, building and upgrading with the queue, speeding up,
    /// cancelling, collecting resources, the city hall and the wall.
    /// </summary>
    [Collection("Game")]
    public class CityTests : IDisposable
    {
        readonly GameFixture game;
        readonly int gold, wood, iron, silver, wall, logs;

        public CityTests(GameFixture game)
        {
            this.game = game;
            Player p = Player.Instance;
            gold = p.Gold; wood = p.Wood; iron = p.Iron; silver = p.Silver; wall = p.Wall.WallValue;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives the player back the city, gains and resources of the login.
        /// </summary>
        public void Dispose()
        {
            UIManager.Instance.CloseAllWindows();
            Player.Instance.PropMgr.UpdateProp(2237, -Player.Instance.PropMgr.GetPropCount(2237));
            Player.Instance.BaseGainMgr.RemoveBySid(BaseGain.SID_BUILDQUEUE_BUFF);
            DecodeCity(1, null);
            Player.Instance.SetGold(gold);
            Player.Instance.SetSource(wood, iron, silver);
            // A higher city hall raised the wall's maximum, and its value with it.
            Player.Instance.Wall.SetWallStatus(wall, 0);
            game.RunFrames(2);
        }

        /// <summary>
        /// The city as the login sends it (its function buildings, each with its own id): the city
        /// hall at that level, the watchtower at its level, and a lumber mill (id 500, plot 3)
        /// holding 40 wood collected an hour ago, with its build in the queue, if given.
        /// </summary>
        internal static void DecodeCity(byte hallLevel, int? millCompletion, byte towerLevel = 0)
        {
            BuildingData[] buildings = PlayerData.Load(Path.Combine(Application.dataPath, "GameServer", "player.json")).buildings;
            ByteArray city = new ByteArray();
            city.WriteUInt8((byte)(buildings.Length + (millCompletion == null ? 0 : 1)));
            foreach (BuildingData b in buildings)
            {
                byte level = b.sid == 1 ? hallLevel : b.sid == 7 ? towerLevel : (byte)b.level;
                city.WriteUInt16((ushort)b.sid); city.WriteUInt16((ushort)b.sid); city.WriteUInt8(level); city.WriteUInt8((byte)b.loc);
            }
            if (millCompletion != null)
            {
                city.WriteUInt16(14); city.WriteUInt16(500); city.WriteUInt8(1); city.WriteUInt8(3);
                city.WriteInt32(40); city.WriteInt32(ServerDateSync.Instance.ServerUTC - 3600);
                // The queue: build 9 of the mill in the main queue.
                city.WriteUInt8(1);
                city.WriteInt32(9); city.WriteInt32(millCompletion.Value); city.WriteInt32(500); city.WriteBoolean(false); city.WriteUInt8(0);
            }
            else
            {
                city.WriteUInt8(0);
            }
            city.Position = 0;
            Player.Instance.City.Decode(city);
            Player.Instance.UpdateStatusProperty(true);
        }

        void NoExceptions()
        {
            game.NotLogged(logs, "Exception", "Error");
        }

        static Building CityHall
        {
            get { return Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing); }
        }

        /// <summary>
        /// Taps the city's building of that name in the main scene (its look's button, as the
        /// engine does): the window it opens.
        /// </summary>
        UIWindow Tap(string building)
        {
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/" + building).GetComponentInChildren<Button>().onClick.Invoke();
            game.RunFrames(2);
            return UIManager.Instance.GetTopWindow();
        }

        /// <summary>
        /// The city hall, tapped, opens its window on the upgrade page.
        /// </summary>
        BuildingUpgradePanel OpenCityHall()
        {
            return Tap("ShiZhengTing").GetComponentInChildren<BuildingUpgradePanel>();
        }

        /// <summary>
        /// Starts the city hall's upgrade from its window, the server answering with that completion.
        /// </summary>
        BuildingUpgradePanel StartUpgrade(int completion)
        {
            BuildingUpgradePanel panel = OpenCityHall();
            game.Answer(NetChannels.Building, RqtUpgradeBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(7); d.WriteInt32(completion); });
            GameFixture.Click(panel, "upgradeButton");
            game.RunUntil(() => Player.Instance.City.buildInfoMgr.Count == 1);
            return panel;
        }

        [Fact]
        public void Upgrade_StartsInTheCityHallWindowTakesItsCostAndLevelsUpWhenTheTimeIsUp()
        {
            // 3 s: a tick of the clock before the answer still leaves 2 s, which are queued.
            BuildingUpgradePanel panel = StartUpgrade(ServerDateSync.Instance.ServerUTC + 3);
            Assert.Equal(wood - 1000, Player.Instance.Wood);
            Assert.Equal(60, Player.Instance.City.buildInfoMgr.Infos[0].TotalTime);

            game.RunUntil(() => CityHall.Level == 2, 300);
            Assert.Equal(0, Player.Instance.City.buildInfoMgr.Count);
            Assert.Equal("市政府 等级2", GameFixture.Text(UIManager.Instance.GetTopWindow(), "titleText"));
            NoExceptions();
        }

        [Fact]
        public void CoinUpgrade_LevelsUpAtOnceWithoutTheQueue()
        {
            BuildingUpgradePanel panel = OpenCityHall();
            game.Answer(NetChannels.Building, RqtUpgradeBuildingImmediate.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold - 3); });
            GameFixture.Click(panel, "coinUpgradeButton");
            game.RunUntil(() => CityHall.Level == 2);

            Assert.Equal(gold - 3, Player.Instance.Gold);
            Assert.Equal(wood - 1000, Player.Instance.Wood);
            Assert.Equal(0, Player.Instance.City.buildInfoMgr.Count);
            NoExceptions();
        }

        [Fact]
        public void SpeedUp_ACoinFinishesTheRunningBuild()
        {
            BuildingUpgradePanel panel = StartUpgrade(ServerDateSync.Instance.ServerUTC + 600);
            game.Answer(NetChannels.Building, RqtAccelerateBuildByCoin.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold - 20); });
            GameFixture.Click(panel, "coinUpgradeButton");
            game.RunUntil(() => CityHall.Level == 2);

            Assert.Equal(gold - 20, Player.Instance.Gold);
            Assert.Equal(0, Player.Instance.City.buildInfoMgr.Count);
            NoExceptions();
        }

        [Fact]
        public void SpeedUp_APropFromTheSpeedUpWindowFinishesTheBuild()
        {
            BuildingUpgradePanel panel = StartUpgrade(ServerDateSync.Instance.ServerUTC + 600);
            Player.Instance.PropMgr.UpdateProp(2237, 1);
            // Without a legion to ask for help, the running build's button opens the speed-up window.
            GameFixture.Click(panel, "upgradeButton");
            game.RunFrames(2);
            PropQuickItem item = UIManager.Instance.WindowRoot.GetComponentInChildren<AcceleratePropWindow>().GetComponentInChildren<PropQuickItem>();
            Assert.Equal(2237, item.Prop.Sid);
            Assert.Equal("使正在进行的建造时间减少60s。", GameFixture.Text(item, "m_descTxt"));
            game.Answer(NetChannels.Building, RqtAccelerateBuildByProp.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(0); d.WriteBoolean(true); });
            GameFixture.Click(item, "m_button");
            game.RunUntil(() => CityHall.Level == 2);

            Assert.Equal(0, Player.Instance.PropMgr.GetPropCount(2237));
            Assert.Equal(0, Player.Instance.City.buildInfoMgr.Count);
            NoExceptions();
        }

        [Fact]
        public void SecondBuild_WhileTheQueueIsBusyOffersSpeedUpPropsInsteadOfBuilding()
        {
            StartUpgrade(ServerDateSync.Instance.ServerUTC + 600);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.SourceBuildingBuildWindow, (byte)3);
            game.RunFrames(2);
            GameFixture.Click(window, "_uiBuildButton");
            game.RunFrames(2);

            // The lumber mill's 30 s build: one 60 s speed-up prop, to be bought with coins.
            UIWindow offer = UIManager.Instance.GetTopWindow();
            Assert.IsType<PropUsingWindow>(offer);
            Assert.Equal(BaseConfig<Prop, PropFactory>.GetConfig(2237).Name, GameFixture.Text(offer, "m_nameTxt"));
            Assert.Equal(1, Player.Instance.City.buildInfoMgr.Count);
            Assert.Null(Player.Instance.City.GetSourceBuilding(3));
            NoExceptions();
        }

        [Fact]
        public void SecondBuild_WithEnoughSpeedUpPropsHeldAsksForTheFewestThatCoverIt()
        {
            // The mill's build holds the queue; of the two 60 s props held, one covers the city
            // hall's 60 s upgrade.
            DecodeCity(1, ServerDateSync.Instance.ServerUTC + 600);
            Player.Instance.PropMgr.UpdateProp(2237, 2);
            GameFixture.Click(OpenCityHall(), "upgradeButton");
            game.RunFrames(2);

            UIWindow offer = Assert.IsType<PropUsingWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal("1", offer.transform.Find("m_inputText").GetComponent<InputField>().text);
            Assert.Equal(Language.Trans("##1206", 1, BaseConfig<Prop, PropFactory>.GetConfig(2237).Name), offer.transform.Find("m_titleDesc").GetComponent<UIText>().text);
            Assert.Equal(1, CityHall.Level);
            NoExceptions();
        }

        [Fact]
        public void SecondQueue_TheLockedBuildersItemOpensItAndASecondBuildStartsOnIt()
        {
            StartUpgrade(ServerDateSync.Instance.ServerUTC + 600);
            // The locked second builder offers the build-queue item, bought and used: gain 4 for an hour.
            MainScene.Instance.transform.Find("uiUiContainer/JianZao1/btn").GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            PropQuickItem item = Assert.Single(UIManager.Instance.GetTopWindow().GetComponentsInChildren<PropQuickItem>());
            Assert.Equal(2235, item.Prop.Sid);
            game.Answer(NetChannels.PlayerInfo, RqtUsePropByCoin.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold - 40); d.WriteUInt16(4); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3600); });
            GameFixture.Click(item, "m_buyButotn");
            game.RunUntil(() => Player.Instance.City.buildInfoMgr.MaxCount == 2);
            UIManager.Instance.CloseAllWindows();

            // While the city hall builds, the lumber mill on plot 3 is built on the second queue.
            UIWindow window = Tap("Source3");
            game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold - 40); d.WriteUInt16(501); d.WriteInt32(8); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600); });
            GameFixture.Click(window, "_uiBuildButton");
            game.RunUntil(() => Player.Instance.City.buildInfoMgr.Count == 2);
            Assert.Equal(501, Player.Instance.City.buildInfoMgr.GetInfoByQueue(1).BuildingId);
            NoExceptions();
        }

        [Fact]
        public void Cancel_AfterTheConfirmPromptEmptiesTheQueueAndTakesTheRefund()
        {
            BuildingUpgradePanel panel = StartUpgrade(ServerDateSync.Instance.ServerUTC + 600);
            GameFixture.Click(panel, "cancelBtn");
            Assert.Equal("确定取消建造？", game.Prompt().Info.text);
            game.Answer(NetChannels.Building, RqtCancelBuild.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(wood - 500); d.WriteInt32(iron); d.WriteInt32(silver); });
            GameFixture.Click(game.Prompt(), "confirmBtn");
            game.RunUntil(() => Player.Instance.City.buildInfoMgr.Count == 0);

            Assert.Equal(wood - 500, Player.Instance.Wood);
            Assert.Equal(1, CityHall.Level);
            NoExceptions();
        }

        [Fact]
        public void BuildResourceBuilding_OnAnEmptyPlotAddsItToTheCityAndQueuesItsBuild()
        {
            // The empty plot 3, tapped, offers the build window.
            UIWindow window = Tap("Source3");
            // The city has none of any kind: the first, the lumber mill, is chosen.
            Assert.Equal("伐木场", GameFixture.Text(window, "_uiCurrentBuildingName"));
            int completion = ServerDateSync.Instance.ServerUTC + 600;
            game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteUInt16(501); d.WriteInt32(8); d.WriteInt32(completion); });
            GameFixture.Click(window, "_uiBuildButton");
            game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.SourceBuildingBuildWindow));

            SourceBuilding mill = Player.Instance.City.GetSourceBuilding(3);
            Assert.Equal(new object[] { (ushort)14, (ushort)501, (byte)0 }, new object[] { mill.Sid, mill.Id, mill.Level });
            Assert.Equal(501, Player.Instance.City.buildInfoMgr.Get(8).BuildingId);
            Assert.Equal(wood - 100, Player.Instance.Wood);
            NoExceptions();
        }

        [Fact]
        public void Collect_TakesWhatTheLumberMillsHoldAndStartsThemAgain()
        {
            // The login's city with a lumber mill whose build is under way.
            DecodeCity(1, ServerDateSync.Instance.ServerUTC + 600);
            SourceBuilding mill = Player.Instance.City.GetSourceBuilding(3);
            // 40 held and an hour of 3600 an hour.
            Assert.InRange(mill.SourceQuantity, 3640, 3642);
            // Its upgrade from level 1 takes 60 seconds.
            Assert.Equal(60, Player.Instance.City.buildInfoMgr.GetByBuildingId(500).TotalTime);

            // As the mill's collect icon does.
            game.Answer(NetChannels.Building, RqtCollectSource.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(3640); d.WriteInt32(0); d.WriteInt32(0); });
            int sent = ServerDateSync.Instance.ServerUTC;
            new RqtCollectSource(SourceBuildingType.FaMuChang).Exec();
            game.RunUntil(() => Player.Instance.Wood == wood + 3640);

            Assert.True(mill.LastCollectTime >= sent);
            NoExceptions();
        }

        [Fact]
        public void ResourceBuildingWindow_OpensOnUpgradeAndItsInfoTabShowsTheOutput()
        {
            DecodeCity(1, ServerDateSync.Instance.ServerUTC + 600);
            SourceBuilding mill = Player.Instance.City.GetSourceBuilding(3);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.SourceBuildingWindow, (int)SourceBuildingWindow.PageIndex.Info, mill);
            game.RunFrames(2);
            Assert.True(window.GetComponentInChildren<BuildingUpgradePanel>() != null);

            GameFixture.Click(window, "btngroup/Info");
            game.RunFrames(2);
            SourceInfoPanel info = window.GetComponentInChildren<SourceInfoPanel>();
            Assert.Equal(new[] { "木材", "3,600/h", "10,000" }, new[] { GameFixture.Text(info, "sourceName"), GameFixture.Text(info, "productTxt"), GameFixture.Text(info, "capacityTxt") });
            NoExceptions();
        }

        [Fact]
        public void CityHallDetails_ListWhatEachLevelNeeds()
        {
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.CenterbaseWindow, (int)CenterbaseWindow.PageIndex.Detail);
            game.RunFrames(2);

            CityHallDetailItem[] rows = window.GetComponentsInChildren<CityHallDetailItem>();
            Assert.Equal(2, rows.Length);
            // Level 3 needs a lumber mill at level 1.
            Assert.Equal("伐木场 1级", GameFixture.Text(rows[1], "m_cityHallLevel"));
            NoExceptions();
        }

        [Fact]
        public void Help_TheUpgradePagesHelpButtonListsTheBuildingsPropertiesByLevel()
        {
            GameFixture.Click(OpenCityHall(), "helpBtn");
            game.RunFrames(2);
            HelpWindow window = Assert.IsType<HelpWindow>(UIManager.Instance.GetTopWindow());

            // What shows: the headers and the rows, each row a cell per header (no hidden template).
            string[] titles = window.GetComponentsInChildren<Text>().Where(t => t.name.StartsWith("titleObj")).Select(t => t.text).ToArray();
            Assert.Equal(new[] { "等级", "城防值", "狂暴状态持续时间", "资源田数量" }, titles.Take(4));
            HelpItem[] rows = window.GetComponentsInChildren<HelpItem>();
            Assert.Equal(3, rows.Length);
            Assert.All(rows, r => Assert.Equal(titles.Length, r.GetComponentsInChildren<Text>().Length));
            // Level 3: 4000 wall, 3600 s of rage, 15 resource plots.
            Assert.Equal(new[] { "3", "4,000", "3,600", "15" }, rows[2].GetComponentsInChildren<Text>().Select(t => t.text).Take(4));
            NoExceptions();
        }

        [Fact]
        public void Wall_RepairInTheBarracksDefenseTabRaisesTheWallValue()
        {
            CityWall wall = Player.Instance.Wall;
            Assert.Equal(1000, wall.WallValue);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.BarracksWindow, (int)BarracksWindow.PageIndex.Defense);
            game.RunFrames(2);
            CityDefendSettingPanel panel = window.GetComponentInChildren<CityDefendSettingPanel>();
            Assert.Equal("1,000/2,000", GameFixture.Text(panel, "m_defenceValueTxt"));

            game.Answer(NetChannels.Building, RqtAddDefenceValue.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(1500); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 60); });
            GameFixture.Click(panel, "m_defenceButton");
            game.RunUntil(() => GameFixture.Text(panel, "m_defenceValueTxt") == "1,500/2,000");
            Assert.Equal(1500, wall.WallValue);
            NoExceptions();
        }

        [Fact]
        public void StaffWindow_OpensByItsIdAndALockedDailyBoxShowsItsAward()
        {
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.StaffWindow);
            game.RunFrames(2);
            Assert.Equal("参谋部 等级0", GameFixture.Text(window, "titleText"));

            // The boxes of CommonConfig 300 and 301: award 2 needs 50 points.
            BoxItem box = window.GetComponentInChildren<StaffDailyPanel>().transform.Find("boxContent").GetComponentsInChildren<BoxItem>()[1];
            GameFixture.Click(box, "BoxBtn");
            game.RunFrames(2);
            UIWindow detail = UIManager.Instance.GetTopWindow();
            Assert.IsType<DailyRewardDetailWindow>(detail);
            Assert.Equal("50", GameFixture.Text(detail, "titleText"));
            Assert.Single(detail.GetComponentsInChildren<ActivityAwardIcon>());
            NoExceptions();
        }

        [Fact]
        public void CityAward_GivesTheAwardAndShowsItsPop()
        {
            int date = ServerDateSync.Instance.ServerUTC;
            Hero hero = Player.Instance.HeroMgr.GetHero(1);
            int exp = hero.Exp;
            // Wood (mask 0x04) and hero exp (mask 0x20): one sid/exp pair, 50 exp for hero 1.
            game.Answer(NetChannels.Building, RqtBuildAward.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(date); d.WriteUInt8(1); d.WriteInt32(0x0024); d.WriteInt32(500); d.WriteUInt8(2); d.WriteUInt16(1); d.WriteInt32(50); });
            // As the main scene asks when the city hall is above the last award's level.
            new RqtBuildAward().Exec();
            game.RunUntil(() => Player.Instance.Wood == wood + 500);

            Assert.Equal(date, Player.Instance.MainState.GetState(MainStateEnum.CITY_AWARD));
            Assert.Equal(exp + 50, hero.Exp);
            BuildingAwardPop pop = UIManager.Instance.CustomRoot.GetComponentInChildren<BuildingAwardPop>();
            Assert.True(pop != null);
            game.RunFrames(10);
            UnityEngine.Object.Destroy(pop.gameObject);
            game.LoginArmy();
            game.RunFrames(1);
            NoExceptions();
        }

        [Fact]
        public void BuildingView_StopsFollowingDragsWhileAWindowIsOpen()
        {
            PinchZoom zoom = MainScene.Instance.transform.Find("uiBuildingContainer").GetComponent<PinchZoom>();
            UIManager.Instance.ShowWindow(WINDOW_DEF.SourceBuildingBuildWindow, (byte)1);
            game.RunFrames(1);
            Assert.False(zoom.enabled);

            UIManager.Instance.CloseWindow(WINDOW_DEF.SourceBuildingBuildWindow);
            game.RunFrames(2);
            Assert.True(zoom.enabled);
            NoExceptions();
        }

        [Fact]
        public void Upgrade_RefusedByTheServerTakesNothingAndQueuesNothing()
        {
            BuildingUpgradePanel panel = OpenCityHall();
            // No answer: the server refuses.
            GameFixture.Click(panel, "upgradeButton");
            game.RunUntil(() => game.Logs.Skip(logs).Any(l => l.Contains("Code: 1 , At Class:RqtUpgradeBuilding")));
            game.RunFrames(1);

            Assert.Equal(0, Player.Instance.City.buildInfoMgr.Count);
            Assert.Equal(wood, Player.Instance.Wood);
            Assert.Equal(1, CityHall.Level);
        }

        [Fact]
        public void Build_EndingWithinASecondIsDoneAtOnceWithoutTheQueue()
        {
            BuildingUpgradePanel panel = OpenCityHall();
            int now = ServerDateSync.Instance.ServerUTC;
            game.Answer(NetChannels.Building, RqtUpgradeBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(7); d.WriteInt32(now + 1); });
            GameFixture.Click(panel, "upgradeButton");
            game.RunUntil(() => CityHall.Level == 2 || Player.Instance.City.buildInfoMgr.Count > 0);

            Assert.Equal(0, Player.Instance.City.buildInfoMgr.Count);
            Assert.Equal(2, CityHall.Level);
            NoExceptions();
        }

        [Fact]
        public void Upgrade_NeedingABuildingTheCityLacksIsGreyedOut()
        {
            // Level 3 needs a lumber mill at level 1, which the city has not.
            DecodeCity(2, null);
            BuildingUpgradePanel panel = OpenCityHall();

            Assert.True(panel.transform.Find("upgradeButton").GetComponent<UIButton>().IsGray);
            Assert.True(panel.transform.Find("coinUpgradeButton").GetComponent<UIButton>().IsGray);
            NoExceptions();
        }

        [Fact]
        public void BuildWindow_OffersTheKindOfResourceBuildingTheCityHasFewestOf()
        {
            // A lumber mill on plot 3: the iron mine comes first.
            DecodeCity(1, ServerDateSync.Instance.ServerUTC + 600);
            UIWindow window = Tap("Source4");

            Assert.Equal("铁矿厂", GameFixture.Text(window, "_uiCurrentBuildingName"));
            NoExceptions();
        }

        [Fact]
        public void Tower_ItsWindowsUpgradeTabShowsWhatTheNextLevelAdds()
        {
            DecodeCity(1, null, 1);
            Tap("LiaoWangTa");
            // The window opens on its upgrade tab once the view has focused on the tower.
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is TowerWindow);
            UIWindow window = UIManager.Instance.GetTopWindow();
            game.RunFrames(2);

            // Its prosperity goes from 10 to 20.
            StatusPropertyItem row = window.GetComponentInChildren<BuildingUpgradePanel>().GetComponentInChildren<StatusPropertyItem>();
            Assert.Equal("+10", GameFixture.Text(row, "resultText"));
            NoExceptions();
        }

        [Fact]
        public void MainScreen_TheActivityEntranceGoldBuildQueueAndShipOpenTheirWindows()
        {
            (string button, Type window)[] taps =
            {
                ("ActivityGroup/btnWorldEvent", typeof(TimeLimitWindow)),
                ("ActivityGroup/btnEvent", typeof(ActivityCommonWindow)),
                ("ActivityGroup/btnGift", typeof(PayGiftWindow)),
                ("ActivityGroup/btnFirstRecharge", typeof(ActivityCommonWindow)),
                ("Gold", typeof(PayWindow)),
                // The extra build queue, locked, offers the props that unlock it.
                ("JianZao1/btn", typeof(PropQuickUseWindow)),
            };
            foreach (var tap in taps)
            {
                MainScene.Instance.transform.Find("uiUiContainer/" + tap.button).GetComponent<Button>().onClick.Invoke();
                game.RunFrames(2);
                Assert.IsType(tap.window, UIManager.Instance.GetTopWindow());
                UIManager.Instance.CloseAllWindows();
            }

            // The ship offers the time gift of the login: 1000 wood.
            Assert.EndsWith("×1000", GameFixture.Text(Tap("Chuan"), "m_desc"));
            NoExceptions();
        }
    }
}
