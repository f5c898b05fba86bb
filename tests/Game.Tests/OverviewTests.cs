using System;
using System.Linq;
using Core;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The main screen's overview panel, which the overview menu slides in.
    /// </summary>
    [Collection("Game")]
    public class OverviewTests : IDisposable
    {
        readonly GameFixture game;
        readonly int gold, wood, iron, silver, logs;

        public OverviewTests(GameFixture game)
        {
            this.game = game;
            Player p = Player.Instance;
            gold = p.Gold; wood = p.Wood; iron = p.Iron; silver = p.Silver;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives the player back the city and resources of the login.
        /// </summary>
        public void Dispose()
        {
            UIManager.Instance.CloseAllWindows();
            CityTests.DecodeCity(1, null);
            Player.Instance.SetGold(gold);
            Player.Instance.SetSource(wood, iron, silver);
            game.RunFrames(2);
        }

        [Fact]
        public void Overview_TheMenuOpensItsSectionsWithTheRunningBuildAndItsButtonClosesIt()
        {
            // A build running: the city hall's upgrade, started in its window.
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/ShiZhengTing").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunFrames(2);
            // The city first moves to it under the screen's mask, which takes the taps till then.
            game.RunUntil(() => !UIManager.Instance.HintRoot.Find("Mask").gameObject.activeSelf);
            BuildingUpgradePanel panel = UIManager.Instance.GetTopWindow().GetComponentInChildren<BuildingUpgradePanel>();
            game.Answer(NetChannels.Building, RqtUpgradeBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(7); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600); });
            GameFixture.Click(panel, "upgradeButton");
            game.RunUntil(() => Player.Instance.City.buildInfoMgr.Count == 1);
            UIManager.Instance.CloseAllWindows();

            GameFixture.TapMenu<OverviewHint>();
            ViewStateTransition transition = Overview.Instance.GetComponent<ViewStateTransition>();
            game.RunUntil(() => transition.State == ViewStateTransition.ViewState.Entered);

            // Its sections' titles and rows: two build queues, three camps, two research queues,
            // four marches, three tasks and the supply.
            Assert.Equal(new[] { "建筑", "招募", "科技", "征途", "任务", "补给" }, Overview.Instance.GetComponentsInChildren<OvervoewTitleItem>().Select(t => t.transform.Find("m_title").GetComponent<Text>().text));
            OverviewItem[] rows = Overview.Instance.GetComponentsInChildren<OverviewItem>();
            Type[] kinds = { typeof(BuildingViewItem), typeof(RecruitViewItem), typeof(TechnologyViewItem), typeof(MarchViewItem), typeof(TaskViewItem), typeof(SupplyViewItem) };
            Assert.Equal(new[] { 2, 3, 2, 4, 3, 1 }, kinds.Select(k => rows.Count(r => r.GetType() == k)));
            Assert.Equal("招募骑兵", rows.OfType<RecruitViewItem>().ElementAt(1).transform.Find("title").GetComponent<Text>().text);

            // The first build queue's row shows the build's time left; its speed-up button offers
            // the speed-up props.
            BuildingViewItem building = rows.OfType<BuildingViewItem>().First();
            Assert.False(building.transform.Find("title").gameObject.activeSelf);
            Assert.Matches("^00:(09:5[0-9]|10:00)$", building.transform.Find("state").GetComponent<Text>().text);
            building.transform.Find("m_tip/SpeedButton").GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            Assert.IsType<AcceleratePropWindow>(UIManager.Instance.GetTopWindow());
            UIManager.Instance.CloseAllWindows();

            GameFixture.Click(Overview.Instance, "popBtn");
            game.RunUntil(() => transition.State == ViewStateTransition.ViewState.Exited);
            Assert.False(building.gameObject.activeInHierarchy);
            string[] errors = game.Logs.Skip(logs).Where(l => l.StartsWith("Exception") || l.StartsWith("Error")).ToArray();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }
    }
}
