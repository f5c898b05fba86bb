/*
 * Drives the running game through xUnit tests of what chapter battles give and cost: sweeps,
 * stamina refills and recovery, the chapter award, epic missions and a mail battle replayed. Each
 * test queues the server's reply with game.Answer before the click or request that sends it, then
 * runs frames until the expected state shows. Replies are written byte by byte in the order the
 * client reads them, most starting with a result code of 0. ChapterTestsBase supplies
 * ResetChapters, WriteBattle and WriteGoldAward and puts gold, stamina and chapters back after
 * each test. Items, silver and epic missions, which it leaves alone, are put back by the tests
 * themselves.
 */
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What battles give and cost: sweeping, stamina, the chapter award, epic missions, and a
    /// battle of a mail replayed.
    /// </summary>
    [Collection("Game")]
    public class BattleChapterAwardTests : ChapterTestsBase
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the base constructor records the gold and
        /// log count that this test's Dispose returns to.
        /// </summary>
        public BattleChapterAwardTests(GameFixture game) : base(game)
        {
        }

        [Fact]
        public void ThreeStarBattle_SweepsForTheAwardsAndSpendsTheStamina()
        {
            // Chapter 1 passed, its boss at three stars: its point on the chapter opens its info.
            ResetChapters(1, 2);
            // The three stars on battle 2 are what the assertions below rely on to show the sweep
            // button instead of the attack button.
            Mgr.GetBattle(2).SetStarLevel(3);
            UIWindow battles = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, (ushort)1);
            game.RunFrames(2);
            // Index 1 is battle 2, the chapter's boss, because the window lists battles 1 and 2 in
            // that order.
            GameFixture.Click(battles.GetComponentsInChildren<BattleMapItem>(true)[1], "m_ItemButton");
            game.RunFrames(2);
            UIWindow info = Assert.IsType<ChapterInfoWindow>(UIManager.Instance.GetTopWindow());
            Assert.True(info.transform.Find("m_SweepBtnObj").gameObject.activeSelf);
            Assert.False(info.transform.Find("m_AtkBtnObj").gameObject.activeSelf);

            // Queued before the click, because the sweep request only goes out during the frames
            // after the click.
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetSweepAward.TYPE, d =>
            {
                // Result code 0, then one sweep, then that sweep's award of 20 gold.
                d.WriteUInt8(0);
                d.WriteUInt8(1);
                WriteGoldAward(d, 20);
            });
            // The sweep button (a day allows the city hall's 5) sweeps it once.
            Assert.True(info.transform.Find("m_SweepButton").GetComponent<Button>().interactable);
            GameFixture.Click(info, "m_SweepButton");
            // Waits for the stamina to leave the 30 that ResetChapters wrote, which is the first
            // sign that the reply was applied.
            game.RunUntil(() => Mgr.ActionCount != 30);
            game.RunFrames(2);

            // 30 - 24 = 6 stamina for the one sweep.
            Assert.Equal(24, Mgr.ActionCount);
            Assert.Equal(gold + 20, Player.Instance.Gold);
            // The info window stays open and redraws its stamina against the cap of 60.
            Assert.Equal("24/60", GameFixture.Text(info, "m_SterengthCount"));
            ChapterSweepInfoPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<ChapterSweepInfoPrompt>();
            Transform row = prompt.transform.Find("m_content").GetChild(0);
            // Rows are numbered from 1, one row per sweep, and the single award entry is the gold.
            Assert.Equal("1", row.Find("Index").GetComponent<Text>().text);
            Assert.Equal(1, row.Find("Awards").childCount);
            // Taps the popup away through its pointer handler, passing no event data.
            prompt.OnPointerClick(null);
        }

        [Fact]
        public void MultipleSweep_EachRowShowsItsOwnSweepsItemsAndSoldiers()
        {
            // Same setup as the single sweep test: battle 2 finished and at three stars, with its
            // info window open.
            ResetChapters(1, 2);
            Mgr.GetBattle(2).SetStarLevel(3);
            UIWindow battles = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, (ushort)1);
            game.RunFrames(2);
            GameFixture.Click(battles.GetComponentsInChildren<BattleMapItem>(true)[1], "m_ItemButton");
            game.RunFrames(2);
            UIWindow info = Assert.IsType<ChapterInfoWindow>(UIManager.Instance.GetTopWindow());

            // Two sweeps, each giving one stamina item 1201 and three soldiers 101.
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetSweepAward.TYPE, d =>
            {
                // Result code 0, then two sweeps.
                d.WriteUInt8(0);
                d.WriteUInt8(2);
                for (int i = 0; i < 2; i++)
                {
                    // Each sweep starts with an Int32 field, here two flags ORed. Its two entries
                    // follow, each made of a type byte, a sid and an Int32 count.
                    d.WriteInt32(0x0100 | 0x0200);
                    d.WriteUInt8(2);
                    d.WriteUInt16(1201);
                    d.WriteInt32(1);
                    d.WriteUInt8(2);
                    d.WriteUInt16(101);
                    d.WriteInt32(3);
                }
            });
            // The count before the sweeps, so the finally block can take back what they add even
            // if an assertion fails.
            int items = Player.Instance.PropMgr.GetPropCount(1201);
            try
            {
                GameFixture.Click(info, "m_MultipleSweepButton");
                // Two sweeps of one item each: the count rises by 2 once the reply is applied.
                game.RunUntil(() => Player.Instance.PropMgr.GetPropCount(1201) == items + 2);
                game.RunFrames(2);

                // The award popup sums both sweeps; the rows keep each sweep's own counts.
                ChapterSweepInfoPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<ChapterSweepInfoPrompt>();
                Transform rows = prompt.transform.Find("m_content");
                Assert.Equal(2, rows.childCount);
                foreach (Transform row in rows)
                {
                    // Only texts named m_count are compared, in child order. Each row shows the
                    // item's 1 and the soldiers' 3, not the totals 2 and 6.
                    Assert.Equal(new[] { "× 1", "× 3" }, row.Find("Awards").GetComponentsInChildren<Text>().Where(t => t.name == "m_count").Select(t => t.text));
                }
                prompt.OnPointerClick(null);
            }
            finally
            {
                // UpdateProp takes a delta: the earlier count minus the current one. With 5 before
                // and 7 now, 5 - 7 = -2 removes the two items the sweeps gave.
                Player.Instance.PropMgr.UpdateProp(1201, items - Player.Instance.PropMgr.GetPropCount(1201));
            }
        }

        [Fact]
        public void SweepFromFullStamina_TakesTheStaminaTheServerCounts()
        {
            // A full pool has no refill running, so the count comes from the server.
            Mgr.AddAction(1, 30);
            // No window is opened: the sweep request is built straight from battle 2's data.
            ChapterBattleData boss = Mgr.GetBattle(2);
            // Code 0 and zero sweeps, so nothing is awarded.
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetSweepAward.TYPE, d =>
            {
                d.WriteUInt8(0);
                d.WriteUInt8(0);
            });
            // Refresh reply: code 0, 54 stamina, refilled at the current server time.
            game.Answer(NetChannels.ChapterBattle, RqtChapterRefreshAction.TYPE, d =>
            {
                d.WriteUInt8(0);
                d.WriteInt16(54);
                d.WriteInt32(ServerDateSync.Instance.ServerUTC);
            });
            // Both replies are queued first, since the refresh request is sent while the sweep
            // runs.
            new RqtChapterGetSweepAward(boss, 1).Exec();
            // Only the refresh reply carries 54, so reaching it shows that the sweep led the
            // client to ask the server for the count.
            game.RunUntil(() => Mgr.ActionCount == 54);

            // The next point is due one 600 s interval after the refill time sent. The range
            // allows for server time moving on while frames ran.
            Assert.InRange(Mgr.ActionNextRefreshTime - ServerDateSync.Instance.ServerUTC, 598, 600);
        }

        [Fact]
        public void Stamina_GainsAPointForEachIntervalPassed()
        {
            // One point every 600 s: the last refill 1250 s ago earns two, the next is due in
            // 550 s.
            int now = ServerDateSync.Instance.ServerUTC;
            // Refresh reply: code 0, 30 stamina, last refill 1250 s before now.
            game.Answer(NetChannels.ChapterBattle, RqtChapterRefreshAction.TYPE, d =>
            {
                d.WriteUInt8(0);
                d.WriteInt16(30);
                d.WriteInt32(now - 1250);
            });
            new RqtChapterRefreshAction().Exec();
            // 1250 / 600 gives 2 whole points, so 30 + 2 = 32. The 50 s left over count towards
            // the third point.
            game.RunUntil(() => Mgr.ActionCount == 32, 180);

            // The next point comes 600 - 50 = 550 s from now.
            Assert.Equal(now + 550, Mgr.ActionNextRefreshTime);
            // From 32, the cap of 60 needs 28 points: the first at now + 550 and the other 27 at
            // 600 s each, so full at now + 16750.
            Assert.Equal(now + 550 + 27 * 600, Mgr.ActionFullTime);
        }

        [Fact]
        public void StaminaRecovery_AtTheDailyUseLimitSaysSoAndUsesNoItem()
        {
            // Opened directly, at 30 of 60 stamina, so the not-full tip shows.
            ChapterActionRecoveryWindow window = (ChapterActionRecoveryWindow)UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterActionRecoveryWindow);
            game.RunFrames(2);
            Assert.Equal("30/60", GameFixture.Text(window, "m_actionValue"));
            Assert.True(window.transform.Find("m_notFullTip").gameObject.activeSelf);

            // The city hall's 3 uses a day, all used.
            Mgr.AddAction(3, 0);
            game.RunFrames(2);
            // Clicked with all of the day's uses spent.
            GameFixture.Click(window, "RecoveryButton");
            game.RunFrames(2);

            // The refusal appears as a tip under the hint root and is matched by its text.
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<Text>().text == "今日体力恢复次数已用完");
            // Stamina stays at 30: no item was used and no recovery was made.
            Assert.Equal(30, Mgr.ActionCount);
        }

        [Fact]
        public void StaminaRecovery_ATypedCountMovesTheSliderAndThePrice()
        {
            // No restore item held, no use of the day's 3 spent: the hall's stamina button opens the window.
            UIWindow hall = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
            game.RunFrames(2);
            GameFixture.Click(hall, "m_StrengthButton");
            game.RunFrames(2);
            UIWindow window = Assert.IsType<ChapterActionRecoveryWindow>(UIManager.Instance.GetTopWindow());
            // The slider's value is the count that will be used.
            UISlider slider = window.transform.Find("m_slider").GetComponent<UISlider>();

            // 3 typed, the field left: the slider and the price (50 gold each) follow, as far as
            // the day's uses left; letters give 1.
            GameFixture.Type(window, "m_count", "3");
            // 3 × 50 = 150 gold. The slider reaches 3 because the day still allows 3 uses.
            Assert.Equal((3f, "150"), (slider.value, GameFixture.Text(window, "m_price")));
            GameFixture.Type(window, "m_count", "abc");
            // Text that is not a number falls back to 1, priced at 50.
            Assert.Equal((1f, "50"), (slider.value, GameFixture.Text(window, "m_price")));

            // With one item held, no more than the one can be used.
            UIManager.Instance.CloseWindow(WINDOW_DEF.ChapterActionRecoveryWindow);
            Player.Instance.PropMgr.UpdateProp(1201, 1);
            GameFixture.Click(hall, "m_StrengthButton");
            game.RunFrames(2);
            window = Assert.IsType<ChapterActionRecoveryWindow>(UIManager.Instance.GetTopWindow());
            GameFixture.Type(window, "m_count", "3");
            // Capped at 1 by the single item held, even though 3 uses are left.
            Assert.Equal(1f, window.transform.Find("m_slider").GetComponent<UISlider>().value);
            // Takes the item back, since the base's Dispose does not reset items.
            Player.Instance.PropMgr.UpdateProp(1201, -1);
        }

        [Fact]
        public void PassedChapter_AwardIsClaimedOnceFromTheChapterBox()
        {
            ChapterMapData chapter = Mgr.GetChapterMapBySid(1);
            // Winning battle 2 passes chapter 1, which makes its award claimable.
            chapter.FinishBattle(Mgr.GetBattle(2));
            UIWindow battles = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, (ushort)1);
            game.RunFrames(2);
            // The tip shows while the award is unclaimed, and the last assertion checks that it
            // hides once claimed.
            Assert.True(battles.transform.Find("m_recivedTip").gameObject.activeSelf);
            GameFixture.Click(battles, "m_BoxBtn");
            game.RunFrames(2);
            ChapterRewardDetailWindow box = Assert.IsType<ChapterRewardDetailWindow>(UIManager.Instance.GetTopWindow());
            Assert.True(box.transform.Find("m_reciveBtn").GetComponent<Button>().interactable);

            // The claim reply is only the code 0. The 100 gold checked below does not come in the
            // reply, so the client supplies the amount itself.
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetPassAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(box, "m_reciveBtn");
            // Waits for the chapter's claimed flag.
            game.RunUntil(() => chapter.IsRecived);
            game.RunFrames(2);

            // The chapter's award: 100 gold, once.
            Assert.Equal(gold + 100, Player.Instance.Gold);
            // The box window closes itself after the claim.
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ChapterRewardDetailWindow));
            Assert.False(battles.transform.Find("m_recivedTip").gameObject.activeSelf);
        }

        // The epic missions as the server sends them: every chapter done, or chapter 1 with its one
        // mission at that progress (of 1) and not yet claimed.
        static void ReadEpic(bool finished, int progress = 0)
        {
            // Written in the order EpicMissionManager.ReadBytes reads it. The finished flag comes
            // first; when it is false, two bytes follow, then mission sid 9001, its progress and a
            // claimed flag of false.
            ByteArray data = new ByteArray();
            data.WriteBoolean(finished);
            if (!finished)
            {
                data.WriteUInt8(1);
                data.WriteUInt8(1);
                data.WriteUInt16(9001);
                data.WriteInt32(progress);
                data.WriteBoolean(false);
            }
            // Rewound so that ReadBytes starts at the finished flag rather than past the end of
            // what was written.
            data.Position = 0;
            Player.Instance.EpicMissionMgr.ReadBytes(data);
        }

        [Fact]
        public void EpicMission_DoneMissionsRewardThenTheChaptersAward()
        {
            EpicMissionManager epic = Player.Instance.EpicMissionMgr;
            // Silver is recorded here because the base restores only gold.
            int silver = Player.Instance.Silver;
            // Progress 1 of 1: the mission is done and waiting to be claimed.
            ReadEpic(false, 1);
            try
            {
                UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.EpicMissionWindow);
                game.RunFrames(2);
                EpicMissionItem item = window.GetComponentInChildren<EpicMissionItem>();
                Assert.Equal("开疆拓土 1/1", item.transform.Find("m_desc").GetComponent<Text>().text);
                Assert.True(item.transform.Find("m_reciveObj").gameObject.activeSelf);
                // The window's chapter claim stays off until the mission's own award is taken.
                Assert.False(window.transform.Find("m_reciveBtn").GetComponent<Button>().interactable);

                // Code 0 only. The 200 silver checked below is not in the reply.
                game.Answer(NetChannels.Mission, RqtReciveEpicMissionReward.TYPE, d => d.WriteUInt8(0));
                item.OnClickRecive();
                // CheckMission(9001) turns true once the claim is recorded.
                game.RunUntil(() => epic.Chapter.CheckMission(9001));
                game.RunFrames(2);
                Assert.Equal(silver + 200, Player.Instance.Silver);
                Assert.True(item.transform.Find("m_tipObj").gameObject.activeSelf);
                // With its one mission claimed, the chapter's award button turns on.
                Assert.True(window.transform.Find("m_reciveBtn").GetComponent<Button>().interactable);

                // The chapter's award; the reply says every chapter is done.
                game.Answer(NetChannels.Mission, RqtRecivedEpicReward.TYPE, d =>
                {
                    // Code 0, then true for every chapter done. That clears the current chapter
                    // and sets Finish.
                    d.WriteUInt8(0);
                    d.WriteBoolean(true);
                });
                ((EpicMissionWindow)window).OnClick();
                game.RunUntil(() => epic.Chapter == null);
                Assert.True(epic.Finish);
                // The chapter award is 100 gold, which the base's Dispose takes back.
                Assert.Equal(gold + 100, Player.Instance.Gold);
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.EpicMissionWindow));
            }
            finally
            {
                // Closed here because EpicMissionWindow is not in the list of windows the base
                // closes.
                UIManager.Instance.CloseWindow(WINDOW_DEF.EpicMissionWindow);
                // Keeps wood and iron as they are now and sets silver back to its earlier value.
                Player.Instance.SetSource(Player.Instance.Wood, Player.Instance.Iron, silver);
                // Marks every chapter done again, so later tests meet no open mission.
                ReadEpic(true);
            }
        }

        [Fact]
        public void EpicMission_AnUndoneMissionsGoClosesTheWindowsForItsGuide()
        {
            // The log count beforehand, so that only lines this test adds are inspected.
            int logs = game.Logs.Count;
            // Progress 0: the mission is undone and offers its go button.
            ReadEpic(false);
            try
            {
                // Tapping the menu's epic mission hint opens the mission window.
                GameFixture.TapMenu<EpicMissionHint>();
                game.RunFrames(2);
                GameFixture.Click(UIManager.Instance.WindowRoot.GetComponentInChildren<EpicMissionItem>(), "m_goObj");
                game.RunFrames(2);
                // Going to the guide leaves no window open, the mission window included.
                Assert.Equal(0, UIManager.Instance.GetWindowCount());
                // Its guide is the city hall's hint, found in the hints' table.
                Assert.DoesNotContain(game.Logs.Skip(logs), l => l.StartsWith("Error") || l.StartsWith("Exception"));
            }
            finally
            {
                // Marks every chapter done again, as the other epic test does, so no mission stays
                // open for later tests.
                ReadEpic(true);
            }
        }

        [Fact]
        public void MailBattle_ReplaysInTheBattleSceneAndGoesBackToTheCity()
        {
            // Code 0, then a battle the defender wins. Unlike the chapter battle replies, nothing
            // follows the battle: no win flag and no award.
            game.Answer(NetChannels.Mail, RqtReplayBattle.TYPE, d =>
            {
                d.WriteUInt8(0);
                WriteBattle(d, false);
            });
            // The mail is a fresh BattlePVPMail; the battle itself comes only from the reply.
            new RqtReplayBattle(new BattlePVPMail()).Exec();
            game.RunUntil(() => game.Scenes.Last() == "BattleScene", 900);
            // A few frames so that the battle UI is in place before skipping.
            game.RunFrames(10);

            BattleUI ui = UIManager.Instance.Stage.GetComponentInChildren<BattleUI>();
            // Skipping ends the replay at once and brings up BattleResultPanel, not the chapter's
            // result panel.
            GameFixture.Click(ui, "skipBtn");
            game.RunFrames(2);
            BattleResultPanel result = ui.GetComponentInChildren<BattleResultPanel>();
            Assert.NotNull(result);
            // Not a chapter battle: the chapter keeps its state.
            Assert.False(Mgr.AwardIsNoOpen);
            // No stamina was spent on the replay.
            Assert.Equal(30, Mgr.ActionCount);
            GameFixture.Click(result, "SkipButton");
            // The result's skip button leads back to the main scene.
            game.RunUntil(game.InMainScene, 900);
        }
    }
}
