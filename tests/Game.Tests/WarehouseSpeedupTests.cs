using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The warehouse's protected resources by its level.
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

        void NoExceptions()
        {
            string[] errors = game.Logs.Skip(logs).Where(l => l.StartsWith("Exception") || l.StartsWith("Error")).ToArray();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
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
            Building warehouse = Player.Instance.City.GetFuncBuilding(BuildingType.CangKu);
            Transform location = MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/CangKu");
            // Unbuilt, its tap builds it (3 s, which a tick of the clock before the answer leaves queued).
            game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(8); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3); });
            location.GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => warehouse.Level == 1, 300);
            MyAnimation effect = location.GetComponentInChildren<MyAnimation>();
            game.RunUntil(() => effect == null, 300);

            // Built, its tap opens its window.
            location.GetComponentInChildren<Button>().onClick.Invoke();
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
    }
}
