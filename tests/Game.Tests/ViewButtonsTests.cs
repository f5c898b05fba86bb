/*
 * Drives the running game through GameFixture to tap buttons that only view descriptions wire,
 * then checks what follows: a window opening, the bytes of a sent request, or a window closing.
 * Each test seeds state either directly on Player managers or by queuing a canned server answer
 * with game.Answer before the tap that sends the matching request. It then advances frames until
 * the UI settles. Cleanup closes what the test opened and restores touched manager state, and two
 * tests fail on any "Exception" log line written while they ran.
 */
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Buttons that only the views' descriptions wire: the time missions' refresh, the
    /// bookmark window's confirm and the windows' back buttons.
    /// </summary>
    [Collection("Game")]
    public class ViewButtonsTests
    {
        /// <summary>
        /// xUnit injects the same fixture instance into every class of the "Game" collection, so
        /// game state carries over between tests.
        /// </summary>
        readonly GameFixture game;

        public ViewButtonsTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void TimeMissions_TheRefreshBeforeItsTimeOffersTheRefreshProp()
        {
            // The daily page, its refresh an hour away.
            Player.Instance.MissionMgr.TimeRead(GameFixture.Bytes(d => d.WriteInt8(TimeMission.DAILY).WriteInt32(ServerDateSync.Instance.ServerUTC + 3600).WriteBoolean(false).WriteInt8(0)));
            // The page's refresh time is an hour ahead and it holds no missions, so a refresh now
            // is early, and the refresh button opens the prop buy-or-use window instead of
            // refreshing.
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.MissionWindow);
            try
            {
                // Two frames let the window build its tabs before the tab named 1 is clicked and
                // its TimeMissionPanel is looked up.
                game.RunFrames(2);
                GameFixture.Click(window, "btngroup/1");
                GameFixture.Click(window.GetComponentInChildren<TimeMissionPanel>(), "RefreshButton");
                Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.PropBuyOrUseWindow));
            }
            finally
            {
                // Closed in finally so a failed assert still leaves no window open, the prop
                // window first since it sits above the mission window.
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MissionWindow);
            }
        }

        [Fact]
        public void Bookmark_TheCollectionWindowSavesTheNameAndTypeChosen()
        {
            // Only log lines written after this count are checked at the end.
            int logStart = game.Logs.Count;
            // Into the map (no cells, no routes) by the city's map button.
            game.Answer(NetChannels.Maps, NetGetMapData.TYPE, b => b.WriteUInt8(0).WriteUInt16(0).WriteUInt16(0));
            GameFixture.TapMenu<BattleWorldMenu>();
            // The scene check waits until the map scene is the last one loaded, not merely until
            // the map instance exists.
            game.RunUntil(() => MapWorldScene.Instance != null && game.Scenes.Last() == "BattleMapScene", 900);
            try
            {
                game.RunFrames(2);
                // The cell's menu, its collect button.
                MapEventControl.Instance.SelectCellByPosition(new Vector3(104 * 5 + 2.5f, 0, 107 * 5 + 2.5f));
                // The first shown cell menu's left top button opens the collection window, which
                // is then the top window.
                GameFixture.Click(MapMenuControl.Instance.GetComponentsInChildren<MapCellMenuPanel>().First(m => m.IsShow), "Top_Panel/Left_Btn");
                UIWindow window = UIManager.Instance.GetTopWindow();
                // The input's text is set directly instead of typed.
                window.transform.Find("name_Input").GetComponent<UIInputField>().text = "Camp";
                // Type button 3 is the value the request's third field must carry.
                GameFixture.Click(window, "buttonGroup/3");
                // The add-collect answer is queued before Sure is clicked, so the request finds
                // its success reply.
                game.Answer(NetChannels.Maps, NetMapAddCollect.TYPE, b => b.WriteUInt8(0));
                GameFixture.Click(window, "SureButton");
                game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.MapCollectionWindow));
                ByteArray sent = game.Request(NetChannels.Maps, NetMapAddCollect.TYPE);
                // Fields are read in the order sent: x and y as UInt16, the type as UInt8, the
                // name as UTF-8. The world point 104*5+2.5 = 522.5 maps to cell 104, so positions
                // divide by 5.
                Assert.Equal(new object[] { 104, 107, 3, "Camp" }, new object[] { (int)sent.ReadUInt16(), (int)sent.ReadUInt16(), (int)sent.ReadUInt8(), sent.ReadUTF8() });
            }
            finally
            {
                // Removes the bookmark keyed "104,107" so that cell carries no saved bookmark into
                // later tests.
                MapCollectManager.Instance.CollectDy.Remove("104,107");
                GameFixture.Click(MapUIScript.Instance.GetComponentInChildren<MapUiBottomView>(), "Switch_Btn");
                game.RunUntil(game.InMainScene, 900);
            }
            // Checked after the return to the city, so errors logged by the cleanup also fail the
            // test.
            Assert.DoesNotContain(game.Logs.Skip(logStart), l => l.StartsWith("Exception"));
        }

        [Fact]
        public void BackButtons_TheMailboxVipAndHeroSkillWindowsCloseByTheirBackButtons()
        {
            int logStart = game.Logs.Count;
            // The mailbox by its menu, its units once the server's unread counts (none) are in.
            game.Answer(NetChannels.Mail, RqtGetAllUnreadCount.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(0); b.WriteUInt16(0); });
            GameFixture.TapMenu<MailMenu>();
            // The mailbox lists its units only once the queued unread-count answer has been read.
            game.RunUntil(() => UIManager.Instance.WindowRoot.GetComponentsInChildren<MailUnitItem>().Length > 0);
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "backButton");
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.MailWindow));
            // Reset clears the mail state the mailbox loaded.
            Player.Instance.MailMgr.Reset();

            GameFixture.TapMenu<VIPMenu>();
            game.RunFrames(2);
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "backButton");
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.VIPWindow));

            // The hero's card in the heroes' list, its skills tab (its rating, 4, lights four of five stars), a
            // skill's upgrade button.
            Player.Instance.HeroMgr.AddHero(2);
            GameFixture.TapMenu<HeroMenu>();
            game.RunFrames(2);
            // Single fails unless hero 2's card appears exactly once in the list.
            GameFixture.Click(UIManager.Instance.WindowRoot.GetComponentsInChildren<OfficerItem>().Single(i => i.Hero.Sid == 2), "m_heroIcon");
            game.RunFrames(2);
            UIWindow info = UIManager.Instance.GetTopWindow();
            GameFixture.Click(info, "btngroup/Skills");
            game.RunFrames(2);
            // Reads the active flags of Star0 to Star4 under the skill panel.
            Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => info.GetComponentInChildren<HeroSkillPanel>().transform.Find("Star" + i).gameObject.activeSelf));
            GameFixture.Click(info.GetComponentInChildren<SkillItem>(), "m_levelupBtn");
            game.RunFrames(2);
            // IsType fails unless the skill window is on top, and returns it for the click.
            GameFixture.Click(Assert.IsType<HeroSkillWindow>(UIManager.Instance.GetTopWindow()), "backButton");
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.HeroSkillWindow));
            // Closing the skill window must leave the same hero info window on top.
            Assert.Same(info, UIManager.Instance.GetTopWindow());
            UIManager.Instance.CloseWindow(WINDOW_DEF.HeroInfoWindow);
            Assert.DoesNotContain(game.Logs.Skip(logStart), l => l.StartsWith("Exception"));
        }
    }
}
