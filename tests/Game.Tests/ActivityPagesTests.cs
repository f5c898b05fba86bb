/*
 * Tests for the activity window's pages. They script the server's answers to the activity
 * requests, open each page from the main screen, press its buttons and check the window on top and
 * its texts. Each test first runs a helper that registers a byte answer with game.Answer, executes
 * the request and waits until the player's activity manager holds the activity. OpenPage then
 * finds that activity's page. Tests in the shared "Game" collection share one GameFixture, so
 * Dispose puts the login's activities back for the next test.
 */
using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The pages of the empire task, the power-up and the branch stage, opened from the activity
    /// window as the server answers login's requests for them "on", and their buttons.
    /// </summary>
    [Collection("Game")]
    public class ActivityPagesTests : IDisposable
    {
        readonly GameFixture game;
        /// <summary>
        /// Log count when the test starts, so NoExceptions checks only entries added by this test.
        /// </summary>
        readonly int logs;

        public ActivityPagesTests(GameFixture game)
        {
            this.game = game;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives the player back the login's activities.
        /// </summary>
        public void Dispose()
        {
            UIManager.Instance.CloseAllWindows();
            // Re-reads the login's activity set through the helper shared with
            // ActivitiesShopMissionsTests, replacing the ones a test injected.
            ActivitiesShopMissionsTests.ReadLoginActivities();
            game.RunFrames(2);
        }

        void NoExceptions()
        {
            // Fails on "Exception" or "Error" in any log entry after index logs, so entries from
            // earlier tests are ignored.
            game.NotLogged(logs, "Exception", "Error");
        }

        static string[] Texts(Component root, string name)
        {
            // Unity's GetComponentsInChildren skips inactive objects and returns them in hierarchy
            // order. The arrays the tests compare against therefore follow on-screen order and
            // leave out hidden texts.
            return root.GetComponentsInChildren<Text>().Where(t => t.name == name).Select(t => t.text).ToArray();
        }

        /// <summary>
        /// The activity window from the main screen's activity entrance, on the page of T.
        /// </summary>
        internal static T OpenPage<T>(GameFixture game) where T : CommonActivityPanel
        {
            MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnEvent").GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            UIWindow window = UIManager.Instance.GetTopWindow();
            // The icons are collected once, before any click. Each icon is tried in turn until the
            // window holds a page of type T.
            foreach (ActivityIcon icon in window.GetComponentsInChildren<ActivityIcon>())
            {
                icon.Radio.GetComponent<Button>().onClick.Invoke();
                // Two frames let the page for the clicked icon be built before it is looked for.
                game.RunFrames(2);
                if (window.GetComponentInChildren<T>() != null)
                {
                    return window.GetComponentInChildren<T>();
                }
            }
            // Reached when no icon in the window brings up a T page. For example, the activity was
            // never read because its answer was not registered.
            throw new InvalidOperationException("no page " + typeof(T).Name);
        }

        // Login's request for the empire task answered on: 10 points, none claimed, its task done.
        void EmpireTaskOn()
        {
            // The answer is registered before Exec, so it is ready when the request goes out.
            game.Answer(NetChannels.CommonActivity, RqtGetEmpireTask.TYPE, d =>
            {
                d.WriteUInt8(0); d.WriteBoolean(true);
                d.WriteBoolean(false); d.WriteUInt16(10); d.WriteInt32(0); d.WriteUInt8(0); d.WriteUInt8(0);
                d.WriteUInt8(1); d.WriteUInt16(6); d.WriteInt32(1); d.WriteBoolean(false);
            });
            new RqtGetEmpireTask(EmpireTask.ACTIVITY_SID).Exec();
            // Waits until the answer has been read into an EmpireTask. A page opened earlier would
            // not find the activity.
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<EmpireTask>() != null);
        }

        // Login's request for the branch stage answered on: stage 1 (sid 1) running for an hour.
        void BranchStageOn()
        {
            // now is read once so every time in the answer shares one base. With now = 1,000,000
            // the activity runs from 999,940 to 1,086,400 and stage 1 ends at 1,003,600.
            int now = ServerDateSync.Instance.ServerUTC;
            game.Answer(NetChannels.CommonActivity, RqtGetBranch.TYPE, d =>
            {
                d.WriteUInt8(0); d.WriteUInt8(8); d.WriteBoolean(true);
                d.WriteInt32(now - 60); d.WriteInt32(now + 86400);
                d.WriteUInt8(1); d.WriteUInt8(1); d.WriteUInt16(1); d.WriteInt32(now - 60); d.WriteInt32(now + 3600);
            });
            new RqtGetBranch().Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<BranchStage>() != null);
        }

        [Fact]
        public void PowerUp_AwardButton_OpensItsAwardWindowListingItsRanks()
        {
            game.Answer(NetChannels.CommonActivity, RqtGetPowerUp.TYPE, d => { d.WriteUInt8(0); d.WriteBoolean(true); d.WriteUInt8(0); });
            new RqtGetPowerUp(FightPowerUp.ActivitySid).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<FightPowerUp>() != null);

            GameFixture.Click(OpenPage<FightPowerUpActivityPanel>(game), "AwardButton");
            game.RunFrames(2);
            // IsType fails unless the top window is exactly RankAwardWindow, and returns it typed
            // for the text lookups.
            RankAwardWindow awards = Assert.IsType<RankAwardWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal(new[] { "第1名", "第2-10名" }, Texts(awards, "title"));
            // The first place's award: 300 coins, 100 musketeers and hero 2.
            Assert.Equal(new[] { "300", "100", "1", "200" }, Texts(awards, "propCount"));
            NoExceptions();
        }

        [Fact]
        public void EmpireTask_AwardsTap_ListsAllItsAwards()
        {
            EmpireTaskOn();
            GameFixture.Click(OpenPage<EmpireTaskActivityPanel>(game), "m_awardObj");
            game.RunFrames(2);
            EmpireTaskActivityAllAwardWindow all = Assert.IsType<EmpireTaskActivityAllAwardWindow>(UIManager.Instance.GetTopWindow());
            // The normal and locked award lists are read from their own panels so one list's
            // counts cannot mix into the other's.
            Assert.Equal(new[] { "×200" }, Texts(all.transform.Find("normalAward_Panel"), "m_count"));
            Assert.Equal(new[] { "×300", "×100", "×1" }, Texts(all.transform.Find("lockAward_Panel"), "m_count"));
            NoExceptions();
        }

        [Fact]
        public void EmpireTask_ClaimedTask_ShowsItsPointsAndAwardOnce()
        {
            EmpireTaskOn();
            EmpireTaskActivityPanel page = OpenPage<EmpireTaskActivityPanel>(game);
            GameFixture.Click(page, "btnGroup/Task");
            game.RunFrames(2);
            EmpireTaskActivityTaskItem task = page.GetComponentInChildren<EmpireTaskActivityTaskItem>();
            game.Answer(NetChannels.CommonActivity, RqtGetEmpireTaskAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(task, "m_recivedBtn");
            // The task counts as claimed only after the award answer is read and its state turns
            // Recived.
            game.RunUntil(() => task.Task.State == ActivityItemState.Recived);

            // The 10 points from login plus the claimed task's 10 points, shown as "10" in its
            // award panel: 10 + 10 = 20.
            Assert.Equal("20", page.transform.Find("integral_Text").GetComponent<Text>().text);
            Transform awards = task.transform.Find("m_awardPanel");
            // Filtering keeps hierarchy order, so the points text comes before the count text.
            Assert.Equal(new[] { "10", "× 100" }, awards.GetComponentsInChildren<Text>().Where(t => t.name == "m_integral" || t.name == "m_count").Select(t => t.text));
            NoExceptions();
        }

        [Fact]
        public void BranchStage_RankAwards_ListTheStagesAndThenTheTotals()
        {
            BranchStageOn();
            GameFixture.Click(OpenPage<BranchStagePanel>(game), "RankAwardButton");
            game.RunFrames(2);
            SwitchRankAwardWindow awards = Assert.IsType<SwitchRankAwardWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal(new[] { "第1名", "第2-10名" }, Texts(awards, "title"));

            // No frames are run after the Total tab. The titles are checked at once, which relies
            // on the switch redrawing the list during the click.
            GameFixture.Click(awards, "m_btnGroup/Total");
            Assert.Equal(new[] { "第1-3名", "第4-10名" }, Texts(awards, "title"));
            NoExceptions();
        }

        [Fact]
        public void BranchStage_PointsButton_ShowsWhatEarnsPoints()
        {
            BranchStageOn();
            GameFixture.Click(OpenPage<BranchStagePanel>(game), "IntegralButton");
            game.RunFrames(2);
            IntegralWindow points = Assert.IsType<IntegralWindow>(UIManager.Instance.GetTopWindow());
            // Single() throws unless exactly one active text has each name.
            Assert.Equal(new[] { "升级建筑获得积分", "100" }, new[] { Texts(points, "descTxt").Single(), Texts(points, "integralTxt").Single() });
            NoExceptions();
        }

        [Fact]
        public void BranchStage_StageTap_ShowsItsDetailUntilTapped()
        {
            BranchStageOn();
            BranchStagePanel page = OpenPage<BranchStagePanel>(game);
            Transform mask = page.transform.Find("m_mask");
            // The detail mask starts hidden, so the later check shows the stage tap is what opens
            // it.
            Assert.False(mask.gameObject.activeSelf);

            page.GetComponentInChildren<BranchStageDesc>().transform.Find("m_descBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(mask.gameObject.activeSelf);
            Assert.Equal("建设阶段", mask.Find("m_desc").GetComponent<Text>().text);
            // Tapping the mask itself closes the detail again.
            GameFixture.Click(page, "m_mask");
            Assert.False(mask.gameObject.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void BranchStage_TaskTap_GuidesToTheCityHall()
        {
            BranchStageOn();
            BranchStagePanel page = OpenPage<BranchStagePanel>(game);
            page.GetComponentInChildren<BranchStageTaskItem>().GetComponent<Button>().onClick.Invoke();
            // The task's guide leads to the city hall window, so the test waits for it to be on
            // top rather than running a fixed number of frames.
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is CenterbaseWindow);
            NoExceptions();
        }
    }
}
