/*
 * Drives the shared game's UI layer: windows opened by WINDOW_DEF and stacked, prompts and their
 * callbacks, tips, the counted loading mask, description tips, red points, the log button's tap
 * code and the build queue's instant finish. Each test runs frames through the fixture, and most
 * then check that no log starting with "Exception" appeared after the constructor noted the log
 * count. Tests that need soldiers call GiveSoldiers before TakeSoldiers. GiveSoldiers records in
 * hadSoldiers whether soldier 101 was already held, so that TakeSoldiers undoes just that. State
 * changed on the shared Player, UIManager or buildings is put back in finally blocks, because
 * other tests in the "Game" collection see the same instances.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// ui-common: windows by their WINDOW_DEF, prompts, tips, the loading mask, the log button,
    /// red points and the build queue (the guide and hints: UiCommonGuideTests).
    /// </summary>
    [Collection("Game")]
    public class UiCommonTests
    {
        /// <summary>
        /// The fixture shared by the "Game" collection; its frames, logs and prompts are those of
        /// the one running game.
        /// </summary>
        readonly GameFixture game;
        /// <summary>
        /// The log count at construction; Exceptions skips these entries so only this test's logs
        /// count.
        /// </summary>
        readonly int logsBefore;
        /// <summary>
        /// Written by GiveSoldiers and read by TakeSoldiers; without that order it stays false and
        /// TakeSoldiers drops soldier 101 even if the player held it.
        /// </summary>
        bool hadSoldiers;

        public UiCommonTests(GameFixture game)
        {
            this.game = game;
            logsBefore = game.Logs.Count;
        }

        /// <summary>
        /// The exceptions logged since the test began.
        /// </summary>
        string[] Exceptions()
        {
            // Matches by prefix only, so a log carrying "Exception" later in its text is not
            // counted.
            return game.Logs.Skip(logsBefore).Where(l => l.StartsWith("Exception")).ToArray();
        }

        /// <summary>
        /// Gives the player 20 soldiers 101 for a test; TakeSoldiers leaves the troops as they were.
        /// </summary>
        void GiveSoldiers()
        {
            // Checked before the add, because afterwards 101 is always present.
            hadSoldiers = Player.Instance.BattalionMgr.GetAllSoldiers().Any(s => s.Sid == 101);
            Player.Instance.BattalionMgr.UpdateSoldier(101, 20);
        }

        void TakeSoldiers()
        {
            Player.Instance.BattalionMgr.UpdateSoldier(101, -20);
            // Subtracting the same 20 restores an earlier count; when there was none, key 101 is
            // taken out of the private m_soldiers dictionary by reflection, so the soldier list
            // matches the one before GiveSoldiers.
            if (!hadSoldiers)
            {
                ((Dictionary<ushort, Soldier>)typeof(BaseTroops).GetField("m_soldiers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(Player.Instance.BattalionMgr)).Remove(101);
            }
        }

        [Fact]
        public void Window_OpensByItsIdFromTheTableAndItsBackButtonClosesIt()
        {
            // Opened directly by its id, not through a menu tap.
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.ShieldCheckWindow);
            game.RunFrames(2);

            Assert.IsType<ShieldCheckWindow>(window);
            Assert.Same(UIManager.Instance.WindowRoot, window.transform.parent);
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.ShieldCheckWindow));
            // A full-screen window hides the scene beneath it.
            Assert.False(UIManager.Instance.Stage.gameObject.activeSelf);

            GameFixture.Click(window, "backButton");
            // One frame lets Unity finish destroying the window, after which Unity's == makes it
            // compare equal to null.
            game.RunFrames(1);
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ShieldCheckWindow));
            Assert.True(window == null);
            // With the only full-screen window gone, the scene's stage is shown again.
            Assert.True(UIManager.Instance.Stage.gameObject.activeSelf);
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void Windows_FullScreenHidesWhatIsBelowBackClosesTheTopOnlyAndAReopenedWindowComesOnTop()
        {
            GiveSoldiers();
            try
            {
                UIWindow full = UIManager.Instance.ShowWindow(WINDOW_DEF.ShieldCheckWindow);
                // Opened with the byte 1 as its argument, after GiveSoldiers gave the player
                // soldier 101 to list.
                UIWindow popup = UIManager.Instance.ShowWindow(WINDOW_DEF.ChooseSoldierWindow, (byte)1);
                game.RunFrames(2);
                // A normal window on top leaves the full-screen one below it shown, not the scene.
                Assert.True(full.gameObject.activeSelf && popup.gameObject.activeSelf);
                Assert.False(UIManager.Instance.Stage.gameObject.activeSelf);

                // The back key is sent as a command, as the native layer sends it, and closes just
                // the top window, the popup.
                CMDCenter.DispatchCmd("Native_KeyDown_Back");
                game.RunFrames(1);
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ChooseSoldierWindow));
                Assert.Same(full, UIManager.Instance.GetTopWindow());

                // Open again, the full-screen window is the same one, on top, and hides the other.
                popup = UIManager.Instance.ShowWindow(WINDOW_DEF.ChooseSoldierWindow, (byte)1);
                // Showing an already open window returns the same instance and raises it over the
                // popup, which the full-screen window now hides.
                Assert.Same(full, UIManager.Instance.ShowWindow(WINDOW_DEF.ShieldCheckWindow));
                Assert.Same(full, UIManager.Instance.GetTopWindow());
                Assert.False(popup.gameObject.activeSelf);

                // The popup alone lets the scene show beneath it.
                UIManager.Instance.CloseWindow(WINDOW_DEF.ShieldCheckWindow);
                Assert.True(popup.gameObject.activeSelf);
                Assert.True(UIManager.Instance.Stage.gameObject.activeSelf);
            }
            finally
            {
                // Runs even when an assertion fails, so the shared UIManager and army are put back
                // for the next test.
                UIManager.Instance.CloseAllWindows();
                TakeSoldiers();
            }
            game.RunFrames(1);
            Assert.Equal(0, UIManager.Instance.GetWindowCount());
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void ChooseSoldier_ListsThePlayersSoldiersOfTheTypeAndConfirmGivesThePickedOne()
        {
            GiveSoldiers();
            try
            {
                ChooseSoldierWindow window = (ChooseSoldierWindow)UIManager.Instance.ShowWindow(WINDOW_DEF.ChooseSoldierWindow, (byte)1);
                Soldier picked = null;
                // Set before the window's first frames; it receives the soldier confirmed with
                // sure_btn.
                window.Listener = s => picked = s;
                game.RunFrames(2);

                SoldierSelectItem[] items = window.GetComponentsInChildren<SoldierSelectItem>();
                // One item is expected, the soldier 101 given above, so items[0] is that soldier.
                Assert.Single(items);
                // btnSelf selects the item; the confirm passes it to Listener and closes the
                // window.
                GameFixture.Click(items[0], "btnSelf");
                GameFixture.Click(window, "sure_btn");
                game.RunFrames(1);

                Assert.Equal(101, picked.Sid);
                Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ChooseSoldierWindow));
            }
            finally
            {
                UIManager.Instance.CloseAllWindows();
                TakeSoldiers();
            }
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void Prompt_ConfirmAndCancelCallBackAndTheBlankPanelCancelsOnlyWhenAllowed()
        {
            // Nullable, so a callback that never comes stays distinct from either result.
            PromptResult? result = null;
            PromtInfo info = new PromtInfo();
            info.text = "t1";
            info.callback = r => result = r;
            PromptPop.Show(info);
            game.RunFrames(1);
            Assert.Equal("t1", game.Prompt().transform.Find("infoTxt").GetComponent<Text>().text);
            // The callback runs at once on the click; the prompt is gone only after a frame.
            GameFixture.Click(game.Prompt(), "confirmBtn");
            Assert.Equal(PromptResult.OK, result);
            game.RunFrames(1);
            Assert.Null(game.Prompt());

            info = new PromtInfo();
            info.callback = r => result = r;
            PromptPop.Show(info);
            game.RunFrames(1);
            // With the default info, a tap on the blank panel closes the prompt and answers
            // CANCEL.
            game.Prompt().transform.Find("panel").GetComponent<Clickable>().OnClick.Invoke();
            Assert.Equal(PromptResult.CANCEL, result);
            game.RunFrames(1);
            Assert.Null(game.Prompt());

            // Without touchClose the blank panel does nothing; a named prompt closes by its name.
            info = new PromtInfo();
            info.name = "named";
            info.touchClose = false;
            // buttonStatus 1 leaves the cancel button hidden, as asserted below.
            info.buttonStatus = 1;
            result = null;
            info.callback = r => result = r;
            PromptPop.Show(info);
            game.RunFrames(1);
            game.Prompt().transform.Find("panel").GetComponent<Clickable>().OnClick.Invoke();
            Assert.Null(result);
            Assert.False(game.Prompt().transform.Find("cancelBtn").gameObject.activeSelf);
            // Closing by name returns true for the open prompt and does not call the callback, so
            // result stays null.
            Assert.True(PromptPop.TryColose("named"));
            game.RunFrames(1);
            Assert.Null(game.Prompt());
            Assert.Null(result);
        }

        [Fact]
        public void CheckCoin_TooLittleGoldAsksToTopUpAndAMonopolyPromptClearsTheOthers()
        {
            PromtInfo other = new PromtInfo();
            other.text = "other";
            PromptPop.Show(other);
            // With exactly the player's gold, the check passes and shows nothing.
            Assert.True(PrompTools.CheckCoin(Player.Instance.Gold));

            // Asking for 200 more than the player has returns false and shows one prompt formatted
            // with the gold held and the 200 short. The "other" prompt shown earlier is cleared,
            // so a single PromptPop is left.
            Assert.False(PrompTools.CheckCoin(Player.Instance.Gold + 200));
            game.RunFrames(1);
            PromptPop[] prompts = UIManager.Instance.PromptRoot.GetComponentsInChildren<PromptPop>();
            Assert.Single(prompts);
            Assert.Equal(Language.Trans("##1139", Player.Instance.Gold, 200), prompts[0].Info.text);
            GameFixture.Click(prompts[0], "cancelBtn");
            game.RunFrames(1);
            Assert.Null(game.Prompt());
        }

        [Fact]
        public void Tips_StackNewestFirstKeepFourAndGoAwayByThemselves()
        {
            // Starts from no tips so that the count below covers only this test's.
            TipsCoontrol.CloseAll();
            game.RunFrames(1);
            // One frame between tips; of the six, four are kept, and tip5, the newest, is the last
            // child.
            for (int i = 0; i < 6; i++)
            {
                TipsCoontrol.Show("tip" + i);
                game.RunFrames(1);
            }
            TipsCoontrol[] tips = UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>();
            Assert.Equal(4, tips.Length);
            Assert.Equal("tip5", tips.Last().transform.Find("m_infoText").GetComponent<Text>().text);
            // After 200 frames none remain, though none was closed.
            game.RunFrames(200);
            Assert.Empty(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>());
        }

        [Fact]
        public void Mask_ShowsWhileAnyShowMaskIsOpenAndExtraHidesDoNotUnbalanceIt()
        {
            GameObject mask = UIManager.Instance.HintRoot.Find("Mask").gameObject;
            // Two shows bring the count to 2 and one hide brings it to 1, so the mask stays shown;
            // the second hide reaches 0 and hides it.
            UIManager.Instance.ShowMask();
            UIManager.Instance.ShowMask("loading");
            UIManager.Instance.HideMask();
            Assert.True(mask.activeSelf);
            UIManager.Instance.HideMask();
            Assert.False(mask.activeSelf);
            // This extra hide at 0 does not push the count below zero: the next single show
            // displays the mask again and a single hide hides it.
            UIManager.Instance.HideMask();
            UIManager.Instance.ShowMask();
            Assert.True(mask.activeSelf);
            UIManager.Instance.HideMask();
            Assert.False(mask.activeSelf);
        }

        [Fact]
        public void DescTip_ShowsTitleAndDescriptionOverTheSceneAndATapOnItsMaskClosesIt()
        {
            // Shown under HintRoot, where it is found after a frame.
            TipsDescCoontrol.Show("a description", "a title", Vector3.zero, TipsDescCoontrol.TOP);
            game.RunFrames(1);
            TipsDescCoontrol tip = UIManager.Instance.HintRoot.GetComponentInChildren<TipsDescCoontrol>();
            Assert.Equal("a title", tip.transform.Find("m_nameText").GetComponent<Text>().text);
            Assert.Equal("a description", tip.transform.Find("m_infoText").GetComponent<Text>().text);

            // Called as a tap on the tip's mask would call it; after a frame the destroyed tip
            // compares equal to null.
            tip.HandlerMask();
            game.RunFrames(1);
            Assert.True(tip == null);
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void DescTip_AskedBelowAPointWithRoomBelowShowsBelowIt()
        {
            TipsDescCoontrol.Show("a description", "a title", Vector3.zero, TipsDescCoontrol.BOTTON, 60);
            game.RunFrames(1);
            TipsDescCoontrol tip = UIManager.Instance.HintRoot.GetComponentInChildren<TipsDescCoontrol>();
            // The 100 high box's centre 60 + 50 below the point.
            Assert.Equal(tip.transform.Find("m_relation").localPosition.y - 110, tip.transform.Find("m_contentRect").localPosition.y);

            // Closed so that the tip does not stay over later tests.
            tip.HandlerMask();
            game.RunFrames(1);
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void RedPoints_SitAtTheirAnchorAndShowWhileSomethingIsNew()
        {
            // A bare object with a RectTransform under the stage, to carry both kinds of point.
            GameObject menu = new GameObject("Menu");
            menu.AddComponent<RectTransform>();
            menu.transform.SetParent(UIManager.Instance.Stage, false);
            try
            {
                // UpperRight anchors the point at the parent's top right corner, (1, 1), and the
                // offset becomes its anchored position.
                RedPoint point = RedPoint.Create(menu.transform, IconAnchor.UpperRight, new Vector2(0, -10));
                game.RunFrames(1);
                RectTransform rect = (RectTransform)point.transform;
                Assert.Equal(new Vector2(1, 1), rect.anchorMin);
                Assert.Equal(new Vector2(0, -10), rect.anchoredPosition);
                // Setting Tip to false deactivates the point's object.
                point.Tip = false;
                Assert.False(point.gameObject.activeSelf);

                // The other kind makes its dot the first time it is enabled, once per object.
                Assert.False(RedPointEx.Get(menu).EnablePoint);
                Assert.Null(menu.transform.Find("Red_Point"));
                // The first enable makes the Red_Point child. Get returns the same component on
                // every call, so a single RedPointEx exists after several calls.
                RedPointEx.Get(menu).EnablePoint = true;
                Assert.True(menu.transform.Find("Red_Point").GetComponent<UIImage>().enabled);
                RedPointEx.Get(menu).EnablePoint = false;
                Assert.False(RedPointEx.Get(menu).EnablePoint);
                Assert.Single(menu.GetComponents<RedPointEx>());
            }
            finally
            {
                // UnityEngine.Object, since the file imports no System; destroying the menu takes
                // both points with it.
                Object.Destroy(menu);
            }
            Assert.Empty(Exceptions());
        }

        [Fact]
        public void LogButton_TheSecretTapsShowTheButtonTheFirstSceneCarriedIntoTheCity()
        {
            Transform button = UIManager.Instance.HintRoot.Find("LogBtn");
            Assert.False(button.gameObject.activeSelf);
            try
            {
                // Only the last five taps count; a wrong one in them shows nothing.
                List<LogButton.OpenKey> keys = new List<LogButton.OpenKey>() { LogButton.OpenKey.Left, LogButton.OpenKey.Right,
                    LogButton.OpenKey.Left, LogButton.OpenKey.Left, LogButton.OpenKey.Left, LogButton.OpenKey.Left };
                // The six taps end R L L L L, so the last five hold a Right and nothing shows.
                LogButton.Open(ref keys);
                Assert.False(button.gameObject.activeSelf);
                // With one more Left the last five taps are all Left: the button shows, and Open
                // empties the list passed by ref.
                keys.Add(LogButton.OpenKey.Left);
                LogButton.Open(ref keys);
                Assert.True(button.gameObject.activeSelf);
                Assert.Empty(keys);
            }
            finally
            {
                // Hides the button and clears the static Enbaled so that later tests start with it
                // off.
                button.GetComponent<LogButton>().SetActive(false);
                LogButton.Enbaled = false;
            }
        }

        [Fact]
        public void BuildQueue_ABuildWithASecondLeftFinishesAtOnceWithoutTheQueue()
        {
            Building hall = Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing);
            byte level = hall.Level;
            BuildInfosMgr queue = Player.Instance.City.buildInfoMgr;
            try
            {
                // The server sends no instant builds: one with a second left is not queued.
                BuildingBuildInfo info = new BuildingBuildInfo(hall.Id);
                // One second ahead of server time.
                info.CompleteTime = ServerDateSync.Instance.ServerUTC + 1;
                // Add completes the build at once: the hall is one level higher and no build info
                // for it is queued.
                queue.Add(info);
                Assert.Equal(level + 1, hall.Level);
                Assert.Null(queue.GetByBuildingId(hall.Id));
            }
            finally
            {
                // Level is set back by reflection, then the player's status properties are updated
                // to follow the restored level.
                typeof(Building).GetProperty("Level").SetValue(hall, level);
                Player.Instance.UpdateStatusProperty(true, true, true);
            }
        }
    }
}
