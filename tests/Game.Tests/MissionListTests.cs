/*
 * Drives the mission, time-mission, rank and chapter windows by taps on the shared game, queuing
 * each server reply with Answer before the tap that sends its request. Each test then waits with
 * RunUntil on a player or UI state that the reply changes, and reads back the sent request where
 * its content matters. Three of the four tests close their windows in finally, and two also
 * restore the login's missions, prop count and daily page, because every test of the collection
 * shares one running game.
 */
using System.Linq;
using Core;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mission list of the login, the item buy-or-use window of a time-mission refresh, a rank
    /// board without leader and a chapter passed before the login, by taps.
    /// </summary>
    [Collection("Game")]
    public class MissionListTests : ChapterTestsBase
    {
        /// <summary>
        /// Hands the shared fixture to the base class, from which gold, Mgr and ResetChapters below
        /// come.
        /// </summary>
        public MissionListTests(GameFixture game) : base(game)
        {
        }

        [Fact]
        public void MissionList_ShowsTheLoginsMissionsWithTypeAndNameAndTheClaimedOneLeaves()
        {
            // The tasks menu: the start mission recommended, the others listed, 2003 complete.
            GameFixture.TapMenu<TaskMenu>();
            // The top window is taken right after the tap, but its list only fills after the two
            // frames below.
            UIWindow window = UIManager.Instance.GetTopWindow();
            try
            {
                game.RunFrames(2);
                MissionPanel panel = window.GetComponentInChildren<MissionPanel>();
                MissionItem[] items = panel.GetComponentsInChildren<MissionItem>();
                // Detail texts in list order: the first at 1/1, the rest at 0/1; the first item is
                // the one claimed below.
                Assert.Equal(new[] { "招募步兵（1/1）", "招募骑兵（0/1）", "招募炮兵（0/1）", "研究科技（0/1）" }, items.Select(i => GameFixture.Text(i, "m_detail")));
                Assert.Equal(new[] { "<color=#00ff00>主线</color>", "<color=#ffff00>主线</color>" }, items.Take(2).Select(i => GameFixture.Text(i, "type_name")));

                // The reply holds only result code 0; it is queued before the click so that the
                // claim request finds it.
                game.Answer(NetChannels.Mission, RqtReciveMissionAward.TYPE, d => d.WriteUInt8(0));
                GameFixture.Click(items[0], "recive_btn");
                // Waits for the gold to rise by 100 over the base's gold value rather than for a
                // fixed number of frames.
                game.RunUntil(() => Player.Instance.Gold == gold + 100);
                game.RunFrames(2);

                // There were four items before the claim and there are three after it: the claimed
                // first one is gone.
                Assert.Equal(new ushort[] { 3001, 4001, 5001 }, panel.GetComponentsInChildren<MissionItem>().Select(i => i.MissionSid));
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.MissionWindow);
                // Restores the login's missions so that later tests of the shared game start from
                // the same list.
                game.LoginMissions();
            }
        }

        [Fact]
        public void TimeMissionRefresh_WithTheRefreshItemHeld_UsesIt()
        {
            // The daily page, its refresh an hour away, and one refresh item held.
            Player.Instance.MissionMgr.TimeRead(GameFixture.Bytes(d => d.WriteInt8(TimeMission.DAILY).WriteInt32(ServerDateSync.Instance.ServerUTC + 3600).WriteBoolean(false).WriteInt8(0)));
            Player.Instance.PropMgr.UpdateProp(2110, 1);
            GameFixture.TapMenu<TaskMenu>();
            UIWindow window = UIManager.Instance.GetTopWindow();
            try
            {
                game.RunFrames(2);
                GameFixture.Click(window, "btngroup/1");
                GameFixture.Click(window.GetComponentInChildren<TimeMissionPanel>(), "RefreshButton");
                UIWindow prompt = UIManager.Instance.GetTopWindow();
                // Because prop 2110 is held, the prompt's button reads the use text rather than
                // offering a purchase.
                Assert.Equal("使用", GameFixture.Text(prompt, "btn_text"));

                // Used: the refreshed page brings time mission 1.
                game.Answer(NetChannels.TimeMission, RqtRefreshTimeMission.Type, d => d.WriteUInt8(0).WriteInt8(TimeMission.DAILY).WriteInt32(ServerDateSync.Instance.ServerUTC + 3600).WriteBoolean(false).WriteInt8(1).WriteUInt16(1));
                GameFixture.Click(prompt, "buy_btn");
                game.RunUntil(() => !Player.Instance.PropMgr.HadProp(2110));

                ByteArray sent = game.Request(NetChannels.TimeMission, RqtRefreshTimeMission.Type);
                // Read in the order the request wrote them: page kind, a true flag and the prop
                // sid.
                Assert.Equal(new object[] { TimeMission.DAILY, true, (ushort)2110 }, new object[] { sent.ReadUInt8(), sent.ReadBoolean(), sent.ReadUInt16() });
                Assert.Single(Player.Instance.MissionMgr.GetTimePage(TimeMission.DAILY).Missions);
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.PropBuyOrUseWindow));
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MissionWindow);
                // Zeroes the prop and empties the daily page again, so that other tests see
                // neither of them.
                Player.Instance.PropMgr.UpdateProp(2110, 0);
                Player.Instance.MissionMgr.TimeRead(GameFixture.Bytes(d => d.WriteInt8(TimeMission.DAILY).WriteInt32(ServerDateSync.Instance.ServerUTC + 3600).WriteBoolean(false).WriteInt8(0)));
            }
        }

        [Fact]
        public void RankOverview_AFirstBoardWithoutLeader_ShowsEveryTileAndItsTip()
        {
            // Boards 3 (no leader) and 1 (its first, First) of the players, 2 (no leader) of the legions.
            game.Answer(NetChannels.Rank, RqtTotalRank.TYPE, d =>
            {
                // Result 0, a time ten minutes ahead, then three boards; each begins with its type
                // and a has-leader flag, and only board 1 is followed by leader fields, among them
                // the name First.
                d.WriteUInt8(0); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600); d.WriteUInt8(3);
                d.WriteUInt8(3); d.WriteBoolean(false);
                d.WriteUInt8(1); d.WriteBoolean(true); d.WriteInt32(20001); d.WriteInt32(9000); d.WriteInt32(1); d.WriteUTF8("First"); d.WriteUTF8("");
                d.WriteUInt8(2); d.WriteBoolean(false);
            });
            MainScene.Instance.GetComponentInChildren<ProsperityMenu>().GetComponent<Button>().onClick.Invoke();
            UIWindow ranks = UIManager.Instance.GetTopWindow();
            try
            {
                // The first tab shows only boards 3 and 1, in the reply's order; board 2 belongs
                // to the legions' tab.
                game.RunUntil(() => ranks.GetComponentsInChildren<RankTypeItem>().Length == 2);
                RankTypeItem[] tiles = ranks.GetComponentsInChildren<RankTypeItem>();
                Assert.Equal(new ushort[] { 3, 1 }, tiles.Select(t => t.Type));
                Assert.True(tiles[0].transform.Find("tip").gameObject.activeSelf);
                Assert.Equal("暂无玩家上榜", GameFixture.Text(tiles[0], "tip"));
                Assert.Equal("First", GameFixture.Text(tiles[1], "firstName"));

                // Tab 1 holds the legion boards, where only board 2 shows, with its own no-leader
                // tip.
                GameFixture.Click(ranks, "btngroup/1");
                game.RunFrames(2);
                RankTypeItem legion = ranks.GetComponentsInChildren<RankTypeItem>().Single();
                Assert.Equal("暂无军团上榜", GameFixture.Text(legion, "tip"));
            }
            finally
            {
                UIManager.Instance.CloseAllWindows();
            }
        }

        [Fact]
        public void ChapterWonBeforeTheLogin_ItsBoxIsClaimedAfterTheLogin()
        {
            // The login: chapter 1's battles 1 and 2 won. The war statue opens the hall.
            ResetChapters(1, 2);
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/ZhanZhengDiaoXiang").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.ChapterHallWindow));
            game.RunFrames(2);
            UIWindow hall = UIManager.Instance.GetTopWindow();
            Assert.True(hall.transform.Find("m_eliteSelectd").GetComponent<Toggle>().interactable);
            // The true argument includes inactive point items as well; the first item opens
            // chapter 1.
            GameFixture.Click(hall.GetComponentsInChildren<ChapterPointItem>(true)[0], "m_PointBtn");
            game.RunFrames(2);

            UIWindow battles = Assert.IsType<ChapterBattleWindow>(UIManager.Instance.GetTopWindow());
            Assert.True(battles.transform.Find("m_recivedTip").gameObject.activeSelf);
            GameFixture.Click(battles, "m_BoxBtn");
            game.RunFrames(2);
            UIWindow box = Assert.IsType<ChapterRewardDetailWindow>(UIManager.Instance.GetTopWindow());
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetPassAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(box, "m_reciveBtn");
            // Waits until chapter 1's map reports IsRecived; the claim's reply carries only result
            // 0.
            game.RunUntil(() => Mgr.GetChapterMapBySid(1).IsRecived);

            Assert.Equal(gold + 100, Player.Instance.Gold);
        }
    }
}
