using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A new player's city from the login: the first build of a building raises that building, a
    /// cancelled new resource building frees its plot; the lady's visit and the login's activities.
    /// </summary>
    [Collection("Game")]
    public class CityFirstBuildTests : IDisposable
    {
        readonly GameFixture game;
        readonly int gold, wood, iron, silver, logs;

        public CityFirstBuildTests(GameFixture game)
        {
            this.game = game;
            Player p = Player.Instance;
            gold = p.Gold; wood = p.Wood; iron = p.Iron; silver = p.Silver;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives the player back the city, lady, guide, gains, activities
        /// and resources of the login.
        /// </summary>
        public void Dispose()
        {
            Player p = Player.Instance;
            UIManager.Instance.CloseAllWindows();
            CityTests.DecodeCity(1, null);
            p.LadyMgr.BytesRead(GameFixture.Bytes(d => d.WriteUInt8(0)));
            p.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 260);
            GuideTriggerControl.Instance.Init();
            p.BaseGainMgr.RemoveBySid(BaseGain.SID_BUILDQUEUE_BUFF);
            ActivitiesShopMissionsTests.ReadLoginActivities();
            p.SetGold(gold);
            p.SetSource(wood, iron, silver);
            game.RunFrames(2);
        }

        void NoExceptions()
        {
            game.NotLogged(logs, "Exception", "Error");
        }

        static Transform Location(string building)
        {
            return MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/" + building);
        }

        /// <summary>
        /// Taps the location's look, as the engine does: the window on top then.
        /// </summary>
        UIWindow Tap(Transform location)
        {
            location.GetComponentInChildren<Button>().onClick.Invoke();
            game.RunFrames(2);
            return UIManager.Instance.GetTopWindow();
        }

        [Fact]
        public void FirstBuild_RaisesTheBuildingTappedWhoseWindowThenOpensOnRecruiting()
        {
            Building battalion = Player.Instance.City.GetFuncBuilding(BuildingType.BuBingYing);
            Transform location = Location("BuBingYing");
            // Unbuilt, the infantry battalion's tap asks to build it (3 s, which a tick of the clock
            // before the answer leaves queued).
            game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(8); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3); });
            Tap(location);
            game.RunUntil(() => battalion.Level == 1, 300);

            Assert.Equal(0, Player.Instance.City.GetFuncBuilding(BuildingType.YiYuan).Level);
            // Its unlock effect plays and goes.
            MyAnimation effect = location.GetComponentInChildren<MyAnimation>();
            Assert.True(effect != null);
            game.RunUntil(() => effect == null, 300);

            Tap(location);
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is InfantryBattalionWindow);
            game.RunFrames(2);
            Assert.True(UIManager.Instance.GetTopWindow().GetComponentInChildren<ArmyRecruitPanel>() != null);
            NoExceptions();
        }

        [Fact]
        public void PowerPops_OfTwoBuildsASecondApartBothShow()
        {
            // The city hall's build, done at once in its window, pops its gain for 2 s.
            BuildingUpgradePanel panel = Tap(Location("ShiZhengTing")).GetComponentInChildren<BuildingUpgradePanel>();
            game.Answer(NetChannels.Building, RqtUpgradeBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(7); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 1); });
            GameFixture.Click(panel, "upgradeButton");
            game.RunUntil(() => Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).Level == 2);
            UIManager.Instance.CloseAllWindows();
            game.RunFrames(60);

            // A second later the battalion's, with no window open, flies its gain in after 1.5 s,
            // when the first pop has gone.
            game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(8); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 1); });
            Tap(Location("BuBingYing"));
            game.RunFrames(120);
            PowerUpItem pop = UIManager.Instance.HintRoot.GetComponentsInChildren<PowerUpItem>().Last();
            Assert.StartsWith("+", pop.transform.Find("m_powerTxt1").GetComponent<BMPFont_S>().Text);
            NoExceptions();
        }

        [Fact]
        public void CancelledNewMill_FreesItsPlot()
        {
            Transform plot = Location("Source3");
            UIWindow build = Tap(plot);
            game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteUInt16(501); d.WriteInt32(8); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600); });
            GameFixture.Click(build, "_uiBuildButton");
            game.RunUntil(() => Player.Instance.City.GetSourceBuilding(3) != null);

            // The mill under way, tapped, opens on its upgrade page, whose cancel asks first.
            BuildingUpgradePanel panel = Tap(plot).GetComponentInChildren<BuildingUpgradePanel>();
            GameFixture.Click(panel, "cancelBtn");
            game.Answer(NetChannels.Building, RqtCancelBuild.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(wood); d.WriteInt32(iron); d.WriteInt32(silver); });
            GameFixture.Click(game.Prompt(), "confirmBtn");
            game.RunUntil(() => Player.Instance.City.buildInfoMgr.Count == 0);

            Assert.Null(Player.Instance.City.GetSourceBuilding(3));
            Assert.Equal(SourceBuildingType.Empty, plot.GetComponentInChildren<UpgradableSourceBuildingAppearance>().Type);
            Assert.False(plot.GetComponentsInChildren<BuildingBuildProgressBar>(true).Single().gameObject.activeSelf);
            UIManager.Instance.CloseAllWindows();
            game.RunFrames(2);
            Assert.IsType<SourceBuildingBuildWindow>(Tap(plot));
            NoExceptions();
        }

        [Fact]
        public void LadyVisit_ShowsHerTalk()
        {
            // A player past the guide (the lady is not visited during it), with lady 1 unlocked:
            // intimacy 20, nothing else.
            Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 260);
            GuideTriggerControl.Instance.Init();
            Player.Instance.LadyMgr.BytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteUInt16(1); d.WriteInt32(20); d.WriteInt32(0); d.WriteUInt8(0); d.WriteInt32(0); }));
            // The opera house's window visits her; the server draws gain 4 for an hour.
            game.Answer(NetChannels.Lady, RqtVisitLady.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(4); d.WriteInt32(3600); });
            UIWindow window = Tap(Location("GeJuYuan"));
            LadyVisitPanel visit = window.GetComponentsInChildren<LadyVisitPanel>(true).Single();
            game.RunUntil(() => visit.gameObject.activeSelf);

            string[] talk = { "大人今日英姿勃发，定能旗开得胜。", "听闻城外又有敌军出没，大人可要多加小心。", "有大人在，这座城池必将日益繁荣。" };
            Assert.Contains(visit.transform.Find("ladyMsg").GetComponent<Text>().text, talk);
            NoExceptions();
        }

        [Fact]
        public void EmpireTask_ItsPageOpensFromTheActivityWindow()
        {
            // As the login asks: the server answers it on, with no points and its task not done.
            game.Answer(NetChannels.CommonActivity, RqtGetEmpireTask.TYPE, d =>
            {
                d.WriteUInt8(0); d.WriteBoolean(true);
                d.WriteBoolean(false); d.WriteUInt16(0); d.WriteInt32(0); d.WriteUInt8(0); d.WriteUInt8(0);
                d.WriteUInt8(1); d.WriteUInt16(6); d.WriteInt32(0); d.WriteBoolean(false);
            });
            new RqtGetEmpireTask(EmpireTask.ACTIVITY_SID).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<EmpireTask>() != null);

            MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnEvent").GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            UIWindow window = UIManager.Instance.GetTopWindow();
            ActivityIcon icon = window.GetComponentsInChildren<ActivityIcon>().Single(i => i.Activity is EmpireTask);
            Assert.Equal("虚空任务", icon.transform.Find("m_name").GetComponent<Text>().text);
            icon.Radio.GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);

            // Its tasks' tab lists the task.
            EmpireTaskActivityPanel page = window.GetComponentInChildren<EmpireTaskActivityPanel>();
            GameFixture.Click(page, "btnGroup/Task");
            game.RunFrames(2);
            EmpireTaskActivityTaskItem task = page.GetComponentInChildren<EmpireTaskActivityTaskItem>();
            Assert.Equal(new[] { "升级任意建筑1次", "0/1" }, new[] { task.transform.Find("m_desc").GetComponent<Text>().text, task.transform.Find("m_progressTxt").GetComponent<Text>().text });
            NoExceptions();
        }
    }
}
