/*
 * Tests of the forced tutorial guide, its step census and the location hints, run against the
 * shared fixture's live scene and the player singleton. Each test changes global state (the saved
 * guide step, open windows, the rank table, the mission list) and puts it back in a finally block,
 * so the next test in the "Game" collection again finds guide step 260 and no open windows. The
 * hint tests listen for "Hint_Start" dispatches through a small receiver that records each call's
 * arguments. Several tests end by checking that no line starting with "Exception" was logged after
 * the constructor took the log count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// ui-common: the forced guide, its census, and hints (shortcuts, menus, buildings).
    /// </summary>
    [Collection("Game")]
    public class UiCommonGuideTests
    {
        readonly GameFixture game;
        /// <summary>
        /// The log count when this instance was built. xUnit builds a new instance for each test,
        /// so every test gets its own baseline.
        /// </summary>
        readonly int logsBefore;

        public UiCommonGuideTests(GameFixture game)
        {
            this.game = game;
            logsBefore = game.Logs.Count;
        }

        /// <summary>
        /// The exceptions logged since the test began.
        /// </summary>
        string[] Exceptions()
        {
            // If 40 lines were logged before the test, only the 41st line onward is searched.
            return game.Logs.Skip(logsBefore).Where(l => l.StartsWith("Exception")).ToArray();
        }

        [Fact]
        public void ForceGuide_ResumesAfterTheSavedStepAsTheCityStandsAndAFinishedGuideStaysOff()
        {
            // Whichever assertion fails, the finally block saves 260 again, the value the later
            // asserts read as the finished guide, and re-runs Init.
            try
            {
                // Saved 110 (wood camp): the barracks is not built yet, so the guide resumes at 120.
                Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 110);
                // Init is called after each SetState so the guide control picks up the newly saved
                // step.
                GuideTriggerControl.Instance.Init();
                Assert.True(GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_UNLOCK_C));
                Assert.True(GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_BUILD_WOOD));
                Assert.False(GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_UNLOCK_C));
                // Only the step in progress can be completed.
                GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_RECRUIT_C);
                Assert.True(GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_UNLOCK_C));

                // A saved 250 resumes at STEP_TERMINAL. A saved 260 makes the whole forced guide
                // complete, so later steps such as STEP_LADY_GAME also count as done.
                Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 250);
                GuideTriggerControl.Instance.Init();
                Assert.True(GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_TERMINAL));

                Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 260);
                GuideTriggerControl.Instance.Init();
                Assert.True(GuideTriggerControl.Instance.IsCompleteForceGuide());
                Assert.True(GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_LADY_GAME));
            }
            finally
            {
                // As the fixture left it: skipped.
                Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 260);
                GuideTriggerControl.Instance.Init();
            }
        }

        [Fact]
        public void Hint_AMenuHintClosesTheWindowsAndPointsTheHandAtItsElementForAWhile()
        {
            // A bare menu object on the UI stage, carrying the hint element the hint looks for.
            GameObject menu = new GameObject("HeroMenu");
            menu.AddComponent<RectTransform>();
            menu.transform.SetParent(UIManager.Instance.Stage, false);
            UILocationHint element = menu.AddComponent<UILocationHint>();
            // The scene sets the element's hint id: the hero menu of the grow guide's shortcuts.
            typeof(HintEmlent).GetField("_hintID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(element, (ushort)AssignGuideWindow.HEROMENU);
            try
            {
                // A window is opened first so the test can see the hint close it: the count must
                // drop to 0.
                UIManager.Instance.ShowWindow(WINDOW_DEF.ShieldCheckWindow);
                HintExtendManger.Instance.Hint(AssignGuideWindow.HEROMENU);
                game.RunFrames(1);

                Assert.Equal(0, UIManager.Instance.GetWindowCount());
                Assert.True(element.IsHinting);
                GameObject hand = MainScene.Instance.transform.Find("HintsLayer/_uiHand").gameObject;
                Assert.True(hand.activeSelf);
                // The hand is shown only for a limited time. It must be hidden again within 100
                // frames; the exact length is not asserted.
                game.RunFrames(100);
                Assert.False(hand.activeSelf);
            }
            finally
            {
                UIManager.Instance.CloseAllWindows();
                // The object is destroyed so later hints cannot find this element.
                Object.Destroy(menu);
                game.RunFrames(1);
            }
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void Hint_ToABuildingStartsAtOnceInTheCityAndAQueuedOneWhenTheCityShowsAgain()
        {
            // Registered before any hint is started, so the first dispatch is recorded.
            Receiver hints = new Receiver("Hint_Start");
            try
            {
                // No window is open, so the dispatch happens at once, with the building type as
                // int, the page enum and false.
                HintUtils.ToBuilding_CenterBase(CenterbaseWindow.PageIndex.Upgrade);
                Assert.Equal(new object[] { (int)BuildingType.ShiZhengTing, CenterbaseWindow.PageIndex.Upgrade, false }, hints.Args.Single());

                // With a window open, the queued HintState waits: two frames later there is still
                // only one recorded dispatch. Closing the window lets the city show again, and the
                // queued state is dispatched with its own arguments.
                UIManager.Instance.ShowWindow(WINDOW_DEF.ShieldCheckWindow);
                Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.BuBingYing, InfantryBattalionWindow.PageIndex.ArmyRecruit, true));
                game.RunFrames(2);
                Assert.Single(hints.Args);
                UIManager.Instance.CloseWindow(WINDOW_DEF.ShieldCheckWindow);
                game.RunUntil(() => hints.Args.Count == 2);
                Assert.Equal(new object[] { (int)BuildingType.BuBingYing, InfantryBattalionWindow.PageIndex.ArmyRecruit, true }, hints.Args[1]);
            }
            finally
            {
                // Unregistered so this receiver keeps no hold on the command in later tests.
                hints.UnRegistAllCmd();
                UIManager.Instance.CloseAllWindows();
            }
        }

        [Fact]
        public void GrowGuide_ShowsThePlayersRanksAndAShortcutClosesTheWindowsAndLeadsToItsBuildingWithTheMaskGone()
        {
            Receiver hints = new Receiver("Hint_Start");
            // Snapshot of the rank types held before the test, so the finally block removes only
            // the types this test adds.
            int[] ranksBefore = Player.Instance.RankMgr._myRank.Keys.ToArray();
            try
            {
                UIWindow more = UIManager.Instance.ShowWindow(WINDOW_DEF.MoreWindow);
                foreach (int place in new[] { 12, 34, 56, 78 })
                {
                    // Four answers are queued, one per expected rank request. The wait below ends
                    // once type 9 holds 78, the last place queued.
                    game.Answer(NetChannels.Rank, RqtGetMyRank.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(place); });
                }
                GameFixture.Click(more, "AssignGuideBtn");
                AssignGuideWindow window = (AssignGuideWindow)UIManager.Instance.GetTopWindow();
                game.RunUntil(() => Player.Instance.RankMgr._myRank.ContainsKey(9) && Player.Instance.RankMgr._myRank[9] == 78);
                game.RunFrames(1);
                Assert.Equal(Player.Instance.RankMgr._myRank.Values.Take(4).Select(r => r.ToString()),
                    Enumerable.Range(0, 4).Select(i => window.transform.Find("Rank" + i).GetComponent<Text>().text));

                // The city hall shortcut: the city shows again, which ends the hint's move, so the
                // mask is gone and the city hall opens on its upgrade page.
                window.transform.Find("GuideGroup/Guide0").GetComponent<Clickable>().OnClick.Invoke();
                // The shortcut's dispatch carries the page as an int and no flag, unlike the
                // HintUtils call in the previous test, which passes the enum and a bool.
                Assert.Equal(new object[] { (int)BuildingType.ShiZhengTing, (int)CenterbaseWindow.PageIndex.Upgrade }, hints.Args.Single());
                Assert.False(UIManager.Instance.HintRoot.Find("Mask").gameObject.activeSelf);
                Assert.IsType<CenterbaseWindow>(UIManager.Instance.GetTopWindow());
                Assert.Equal(1, UIManager.Instance.GetWindowCount());
            }
            finally
            {
                hints.UnRegistAllCmd();
                UIManager.Instance.CloseAllWindows();
                // If type 3 already existed before the test, only 5, 7 and 9 are removed.
                foreach (int type in new[] { 3, 5, 7, 9 }.Except(ranksBefore))
                {
                    Player.Instance.RankMgr._myRank.Remove(type);
                }
            }
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void Hint_TheTaskBarLeadsToTheCityHallWithTheHandOverIt()
        {
            Transform hall = MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/ShiZhengTing");
            Transform hand = MainScene.Instance.transform.Find("HintsLayer/_uiHand");
            try
            {
                // The start mission alone, not done, as the server starts it: its guide goes to the
                // city hall.
                Transform bar = MainScene.Instance.transform.Find("uiUiContainer/TaskBar");
                Player.Instance.MissionMgr.ReadMission(GameFixture.Bytes(d => { d.WriteInt16(0); d.WriteUInt8(1); d.WriteUInt16(301); d.WriteInt32(0); }));
                game.Answer(NetChannels.Mission, RqtGetNewMission.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(301); d.WriteInt32(0); });
                new RqtGetNewMission(301).Exec();
                // The task bar showing the icon and the mission text means the answer for mission
                // 301 has been applied.
                game.RunUntil(() => bar.Find("icon1").gameObject.activeSelf && bar.Find("uiTaskMessage").GetComponent<Text>().text == "领取开启征程的奖励");
                bar.GetComponent<Button>().onClick.Invoke();
                game.RunFrames(1);
                Assert.True(hand.gameObject.activeSelf);
                // The cast to Vector2 compares only x and y, ignoring z.
                Assert.Equal((Vector2)hall.position, (Vector2)hand.position);
            }
            finally
            {
                // The bar's tap ends in the city hall window. The test waits for it before closing
                // all windows, so nothing opens after the cleanup.
                game.RunUntil(() => UIManager.Instance.GetTopWindow() is CenterbaseWindow);
                UIManager.Instance.CloseAllWindows();
                // Restores the mission list the login sent.
                game.LoginMissions();
            }
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void Hint_UpgradeGoesToTheRecommendedBuildingAndAnUnknownSpecialIdIsDropped()
        {
            Receiver hints = new Receiver("Hint_Start");
            try
            {
                // With no wood camp yet, the city recommends building one on a free resource slot.
                HintExtendManger.Instance.Hint(HintConst.OP_UPGRADE);
                byte loc;
                // Called after the hint to learn which slot the city recommends. The out value loc
                // must match the slot in the dispatch.
                Assert.Equal((ushort)BuildingType.FaMuChang, Player.Instance.City.GetRecommendUpgrade(out loc));
                Assert.Equal(new object[] { HintExtendManger.HINT_SOURCE, loc, 1 }, hints.Args.Single());
                Assert.False(HintExtendManger.Instance.HaveGuide);

                // An id the hint manager does not know: nothing is dispatched, so the count stays
                // at one and no guide is set.
                HintExtendManger.Instance.Hint(1009);
                Assert.Single(hints.Args);
                Assert.False(HintExtendManger.Instance.HaveGuide);
            }
            finally
            {
                hints.UnRegistAllCmd();
                // The plot's hint has opened its build window, which reports its guide step as it
                // starts: closed, and the report answered, before the next test.
                UIManager.Instance.CloseAllWindows();
                // Ten frames let the build window's guide report get its answer before the next
                // test.
                game.RunFrames(10);
            }
        }

        [Fact]
        public void GuideCensus_AStepIsReportedUntilTheServerHasItThenNoneAtOrBelowIt()
        {
            // Counts the logged sends of NetGuideCensus by the class name the client writes in its
            // log.
            System.Func<int> sent = () => game.Logs.Count(l => l.Contains("class is : NetGuideCensus"));
            int before = sent();
            // Tutorial steps are reported while the tutorial runs, as for a new player.
            Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 0);
            GuideTriggerControl.Instance.Init();
            try
            {
                // A code 0 answer. The wait for the "Code: 0" log line shows the server has
                // accepted the step.
                game.Answer(NetChannels.PlayerInfo, NetGuideCensus.TYPE, d => d.WriteUInt8(0));
                Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.EnterCityTalk);
                game.RunUntil(() => game.Logs.Any(l => l.Contains("Code: 0 , At Class:NetGuideCensus")));
                Assert.Equal(before + 1, sent());

                // Once the step is accepted, neither a repeat of it nor EnterCity, a step at or
                // below it, logs another send.
                Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.EnterCityTalk);
                Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.EnterCity);
                Assert.Equal(before + 1, sent());
            }
            finally
            {
                // Clearing the census manager's saved step lets later runs report steps again.
                Player.Instance.GuideCensusManager.SaveStep(0);
                Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 260);
                GuideTriggerControl.Instance.Init();
            }
        }

        /// <summary>
        /// Records the arguments of each dispatch of a command.
        /// </summary>
        class Receiver : ICmdReceiver
        {
            /// <summary>
            /// Kept in dispatch order: index 1 is the second dispatch.
            /// </summary>
            public readonly List<object[]> Args = new List<object[]>();

            public Receiver(string cmd)
            {
                // Registered through the ICmdReceiver extension. The tests remove it with
                // UnRegistAllCmd in their finally blocks.
                this.RegistCmd(cmd);
            }

            public void HandlerCmd(string cmd, params object[] args)
            {
                Args.Add(args);
            }
        }
    }
}
