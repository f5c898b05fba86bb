/*
 * Drives the running game through the shared fixture to test the update check, hotfix loading, the
 * server clock, player statistics, renaming, settings, server pushes, help and starting a new
 * game. Each test queues the server's replies with game.Answer or game.Push, triggers a request or
 * a UI action, and then steps frames with RunUntil or RunFrames until the expected state shows.
 * Commands the game sends to this class are recorded in cmds through ICmdReceiver, and Dispose
 * unregisters them. The fixture is shared by the whole "Game" collection, so most tests put back
 * what they change, such as names, props, hook fields, local data and open windows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Boot, network session, hot update and hotfix, player and settings: the hot update check, a
    /// hotfix patch, the server clock, the player's statistics, name and head photo, the sound and
    /// language settings, the server's pushes, the help questions and starting a new game.
    /// </summary>
    [Collection("Game")]
    public class BootNetHotfixTests : ICmdReceiver, IDisposable
    {
        /// <summary>
        /// The single game instance shared by every test in the "Game" collection; its state
        /// carries over from one test to the next.
        /// </summary>
        readonly GameFixture game;
        /// <summary>
        /// Names of the commands received since this test registered for them, in arrival order;
        /// tests check it with Contains.
        /// </summary>
        readonly List<string> cmds = new List<string>();

        public BootNetHotfixTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Keeps only the command name and ignores its arguments, which is all the assertions read.
        /// </summary>
        void ICmdReceiver.HandlerCmd(string cmd, params object[] args)
        {
            cmds.Add(cmd);
        }

        /// <summary>
        /// Removes every registration made with RegistCmd, so a later test's commands are not
        /// delivered to this finished instance.
        /// </summary>
        public void Dispose()
        {
            this.UnRegistAllCmd();
        }

        /// <summary>
        /// Wall-clock UTC seconds, truncated to int so they compare directly with
        /// ServerDateSync.ServerUTC.
        /// </summary>
        static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        [Fact]
        public void HotUpdate_TheCheckAnswersNoUpdateAndTheUpdaterGoesOnToLoadingAndLogin()
        {
            // Remembers how many scenes have been entered, so Skip(scenes) later compares only the
            // scenes this test passes through.
            int scenes = game.Scenes.Count;
            UIManager.Instance.GotoScene(SCENE_DEF.UpdateScene);
            // Waits for at least two new scene entries and for the main scene, which the update,
            // loading and login steps reach in turn.
            game.RunUntil(() => game.Scenes.Count > scenes + 1 && game.InMainScene(), 1200);

            Assert.Equal(new[] { "UpdateScene", "LoadingScene", "MainScene" }, game.Scenes.Skip(scenes));
            // After a check that reports no update, the hotfix version reported is the same as the
            // core version.
            Assert.Equal(Main.CoreVersion, Main.HotfixVersion);
            // The new login's tutorial, skipped as the fixture left it.
            game.SkipTutorial();
        }

        [Fact]
        public void HotUpdate_AForcedUpdateCarriesNoVersionAndASuggestedOneItsLinks()
        {
            // forceUpdate 2 maps to ForceUpdateLevel.Must, and for that level the parsed object
            // leaves NewVersion null even though the JSON contains one.
            GameVersionResponse must = new GameVersionResponse().Decode(LitJson.JsonMapper.ToObject(
                "{\"forceUpdate\":2,\"newVersion\":\"0.0.12\",\"updateUrl_android\":\"a\"}"));
            // forceUpdate 1 is the suggested level, which keeps newVersion.
            GameVersionResponse suggest = new GameVersionResponse().Decode(LitJson.JsonMapper.ToObject(
                "{\"forceUpdate\":1,\"newVersion\":\"0.0.12\",\"updateUrl_ios\":\"i\"}"));

            Assert.Equal(GameVersionResponse.ForceUpdateLevel.Must, must.UpdateLevel);
            Assert.Null(must.NewVersion);
            Assert.Equal("a", must.AppDownloadUrl_android);
            Assert.Equal("0.0.12", suggest.NewVersion);
            Assert.Equal("i", suggest.AppDownloadUrl_ios);
            // Only the iOS link was sent, so the Android link stays null and is not taken from the
            // other platform.
            Assert.Null(suggest.AppDownloadUrl_android);
        }

        [Fact]
        public void Hotfix_AStoredPatchIsAppliedAndItsFixFunctionReplacesTheGameMethod()
        {
            // The patch is this library: Hotfix.Version and TechnologyTreePosPatch (BootNetHotfixPatch.cs).
            string stored = Path.Combine(ResourceManager.Instance.UpdatePath, HotfixDllUpdater.HotfixDllLocalUrl);
            // Saves this test assembly as the stored hotfix patch; it contains Hotfix.Version and
            // the two patch classes.
            ResourceManager.Instance.ResourceSave(HotfixDllUpdater.HotfixDllLocalUrl, File.ReadAllBytes(GetType().Assembly.Location));
            // Static non-public hook fields on TechnologyTreePos; the hotfix loader fills them
            // with the patch methods, and the finally block clears them again.
            FieldInfo hook = typeof(TechnologyTreePos).GetField("__fix_GetRelationKey__", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo named = typeof(TechnologyTreePos).GetField("__fix_IsRelation__", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                // Stays null if the callback is never called, so Assert.True(applied) also fails
                // when Startup reports nothing.
                bool? applied = null;
                // No new patch to download: the updater applies the stored one.
                HotfixDllUpdater.Startup(null, ok => applied = ok);

                // Startup reports success through its callback.
                Assert.True(applied);
                // A class marked FixClass(typeof(TechnologyTreePos)) patches the method with the
                // same name, GetRelationKey.
                Assert.Equal("patched", new TechnologyTreePos().GetRelationKey(new TechnologyTreePos()));
                // RelationPatch.AnyRelation, marked FixFunction(typeof(TechnologyTreePos), "__fix_IsRelation__").
                Assert.True(new TechnologyTreePos().IsRelation(9));
            }
            finally
            {
                // Clearing both hooks and deleting the stored file keeps the patch from affecting
                // other tests or a later Startup.
                hook.SetValue(null, null);
                named.SetValue(null, null);
                File.Delete(stored);
            }
            // With the hooks cleared, the original methods run again: two default positions give
            // the key "0-0", and tree 9 is not related.
            Assert.Equal("0-0", new TechnologyTreePos().GetRelationKey(new TechnologyTreePos()));
            Assert.False(new TechnologyTreePos().IsRelation(9));
        }

        [Fact]
        public void ServerTime_LoginSetsTheClockWhichTicksAndAResyncMovesIt()
        {
            // Login has already set the clock to within five seconds of real time.
            Assert.InRange(ServerDateSync.Instance.ServerUTC, Now() - 5, Now() + 5);
            // The ServerTime command marks that the clock has been synced at least once before the
            // test replaces the answer.
            this.RegistCmd("ServerTime");
            game.RunUntil(() => cmds.Contains("ServerTime"), 120);

            // An hour behind: the clock crosses no server midnight, which would start a new day.
            int behind = Now() - 3600;
            // A successful answer: code 0, then 8, then the hour of the UTC+8 day, then the UTC
            // seconds. For example, behind = 1,700,000,000 gives 472222 hours, plus 8 is 472230,
            // and 472230 % 24 = 6.
            game.Answer(NetChannels.Login, ServerTimeRequester.Type, b =>
            {
                b.WriteInt8(0);
                b.WriteInt8(8);
                b.WriteInt8((behind / 3600 + 8) % 24);
                b.WriteUInt32((uint)behind);
            });
            new ServerTimeRequester().Exec();
            // The clock going more than a minute back shows that the queued answer has been
            // applied.
            game.RunUntil(() => ServerDateSync.Instance.ServerUTC < behind + 60);
            Assert.InRange(ServerDateSync.Instance.ServerUTC, behind, behind + 5);

            // The server's own answer puts the clock back.
            new ServerTimeRequester().Exec();
            // No answer is queued, so the fixture's server answers with the real time, which is
            // about 3600 seconds later than behind.
            game.RunUntil(() => ServerDateSync.Instance.ServerUTC > behind + 3000);
        }

        [Fact]
        public void ServerTime_AnHourAheadOfTheZoneIsDaylightSavingAndARefusalKeepsTheClock()
        {
            int now = Now();
            // The current hour in UTC+8, worked out the same way the answers encode it.
            int hour = (now / 3600 + 8) % 24;
            // The hour field is one ahead of the zone's hour while the seconds are real; the test
            // name calls this daylight saving.
            game.Answer(NetChannels.Login, ServerTimeRequester.Type, b =>
            {
                b.WriteInt8(0);
                b.WriteInt8(8);
                b.WriteInt8((hour + 1) % 24);
                b.WriteUInt32((uint)now);
            });
            // Queued after the success answer, so the second Exec receives it: code 1, which the
            // requester logs as a refusal.
            game.Answer(NetChannels.Login, ServerTimeRequester.Type, b => b.WriteInt8(1));
            new ServerTimeRequester().Exec();
            // ServerHour follows the hour field as sent, not one computed from the seconds.
            game.RunUntil(() => ServerDateSync.Instance.ServerHour == (hour + 1) % 24);
            int clock = ServerDateSync.Instance.ServerUTC;

            // Counting earlier refusal log lines lets the wait below detect only the refusal
            // caused by this test.
            int refusals = game.Logs.Count(l => l.Contains("ServerTimeRequester(1001:5):code=1"));
            new ServerTimeRequester().Exec();
            game.RunUntil(() => game.Logs.Count(l => l.Contains("ServerTimeRequester(1001:5):code=1")) > refusals);
            // The refusal leaves the clock alone apart from ticking, at most two seconds here.
            Assert.InRange(ServerDateSync.Instance.ServerUTC, clock, clock + 2);
            Assert.Equal((hour + 1) % 24, ServerDateSync.Instance.ServerHour);

            // A final request without a queued answer brings the hour back to the real UTC+8 hour,
            // so later tests see the real clock.
            new ServerTimeRequester().Exec();
            game.RunUntil(() => ServerDateSync.Instance.ServerHour == (Now() / 3600 + 8) % 24);
        }

        /// <summary>
        /// Writes a statistics answer: a 0 status byte, a count byte equal to half the number of
        /// arguments, then each type as a byte and its value as an int32. For example,
        /// (ATTACK_WIN_NUM, 3, ATTACK_LOSE_NUM, 1) gives a count of 2.
        /// </summary>
        static void WriteStatistics(ByteArray b, params int[] typeValue)
        {
            b.WriteUInt8(0);
            b.WriteUInt8((byte)(typeValue.Length / 2));
            for (int i = 0; i < typeValue.Length; i += 2)
            {
                b.WriteUInt8((byte)typeValue[i]);
                b.WriteInt32(typeValue[i + 1]);
            }
        }

        [Fact]
        public void Statistics_ThePlayerInfoWindowAsksForTheStatisticsAndListsThemWithTheWinRate()
        {
            // Two answers are queued for the two requests made here: the Exec below and the
            // request the window sends as it opens on the statistics page.
            for (int i = 0; i < 2; i++)
            {
                game.Answer(NetChannels.PlayerInfo, RqtPlayerStatistica.TYPE, b => WriteStatistics(b,
                    (int)PlayerStatisticaType.ATTACK_WIN_NUM, 3, (int)PlayerStatisticaType.ATTACK_LOSE_NUM, 1, (int)PlayerStatisticaType.ENEMY_SOLDIER_DEAD_NUM, 40));
            }
            // As the head menu opens it on the statistics page.
            new RqtPlayerStatistica().Exec();
            UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow, (int)HeadMenu.PageIndex.Statistics);
            // Lets the window build its panel before it is searched for.
            game.RunFrames(2);
            Transform rows = UIManager.Instance.WindowRoot.GetComponentInChildren<PlayerStatisticsPanel>().transform.Find("scrollView/content");
            // The list is complete once it has ten rows.
            game.RunUntil(() => rows.childCount == 10);

            Assert.Equal(40, Player.Instance.StatisticaMgr.GetPlayerStaisticaList()[PlayerStatisticaType.ENEMY_SOLDIER_DEAD_NUM]);
            // The attack win rate comes from 3 wins and 1 loss: 3 / 4 = 75.
            Assert.Equal(75, Player.Instance.StatisticaMgr.GetWinningProbability());
            // Row positions follow the PlayerStatisticaType values, so the enum value is used as
            // the child index.
            Assert.Equal("40", rows.GetChild((int)PlayerStatisticaType.ENEMY_SOLDIER_DEAD_NUM).Find("resultText").GetComponent<UnityEngine.UI.Text>().text);
            UIManager.Instance.CloseWindow(WINDOW_DEF.PlayerInfoWindow);
        }

        [Fact]
        public void Attributes_ThePlayerInfoWindowsAttributesTabListsTheCitysProtectedResources()
        {
            // Opens the player info window through the head menu; Tab1 is the attributes tab.
            GameFixture.TapMenu<HeadMenu>();
            game.RunFrames(2);
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "btngroup/Tab1");
            game.RunFrames(2);
            Transform rows = UIManager.Instance.WindowRoot.GetComponentInChildren<PlayerAttributesPanel>().transform.Find("scrollView/content");

            // The attributes tab has three rows, in this order.
            Assert.Equal(new[] { "木材保护量", "铁矿保护量", "白银保护量" }, rows.Cast<Transform>().Select(r => r.Find("infoText").GetComponent<UnityEngine.UI.Text>().text));
            UIManager.Instance.CloseWindow(WINDOW_DEF.PlayerInfoWindow);
        }

        [Fact]
        public void Statistics_TheDefenseWinRateRowShowsTheShareOfDefensesWon()
        {
            // Two answers again, one for the explicit request and one for the window's.
            for (int i = 0; i < 2; i++)
            {
                game.Answer(NetChannels.PlayerInfo, RqtPlayerStatistica.TYPE, b => WriteStatistics(b,
                    (int)PlayerStatisticaType.DEFENSE_WIN_NUM, 3, (int)PlayerStatisticaType.DEFENSE_LOS_NUM, 1));
            }
            // Only the defense counts are sent; the defense win rate row is derived from them.
            new RqtPlayerStatistica().Exec();
            UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow, (int)HeadMenu.PageIndex.Statistics);
            game.RunFrames(2);
            Transform rows = UIManager.Instance.WindowRoot.GetComponentInChildren<PlayerStatisticsPanel>().transform.Find("scrollView/content");
            game.RunUntil(() => rows.childCount == 10);

            // 3 defenses won of 4: 75%, however often the panel refreshes.
            Assert.Equal("75%", rows.GetChild((int)PlayerStatisticaType.DEFENSE_VICTORY).Find("resultText").GetComponent<UnityEngine.UI.Text>().text);
            // The raw count row shows the number as sent.
            Assert.Equal("3", rows.GetChild((int)PlayerStatisticaType.DEFENSE_WIN_NUM).Find("resultText").GetComponent<UnityEngine.UI.Text>().text);
            UIManager.Instance.CloseWindow(WINDOW_DEF.PlayerInfoWindow);
        }

        [Fact]
        public void Statistics_ANewAnswerReplacesTheOldAndWithoutVictoriesTheWinRateIsNought()
        {
            // Two answers, used in queue order: the first has 1 win and 1 loss, the second only 2
            // losses.
            game.Answer(NetChannels.PlayerInfo, RqtPlayerStatistica.TYPE, b => WriteStatistics(b,
                (int)PlayerStatisticaType.ATTACK_WIN_NUM, 1, (int)PlayerStatisticaType.ATTACK_LOSE_NUM, 1));
            game.Answer(NetChannels.PlayerInfo, RqtPlayerStatistica.TYPE, b => WriteStatistics(b,
                (int)PlayerStatisticaType.ATTACK_LOSE_NUM, 2));
            RqtPlayerStatistica first = new RqtPlayerStatistica();
            RqtPlayerStatistica second = new RqtPlayerStatistica();
            first.Exec();
            second.Exec();
            // ATTACK_LOSE_NUM reaching 2 shows that the second answer has been applied.
            game.RunUntil(() => Player.Instance.StatisticaMgr.GetPlayerStaisticaList().GetValueOrDefault(PlayerStatisticaType.ATTACK_LOSE_NUM) == 2);

            // The win count from the first answer does not survive; the list holds only what the
            // latest answer sent.
            Assert.Equal(0, Player.Instance.StatisticaMgr.GetPlayerStaisticaList()[PlayerStatisticaType.ATTACK_WIN_NUM]);
            // With 0 wins out of 2 the rate is 0.
            Assert.Equal(0, Player.Instance.StatisticaMgr.GetWinningProbability());
        }

        /// <summary>
        /// Opens the rename prompt and types the name without confirming. Last() picks the newest
        /// prompt in case an earlier one is still present.
        /// </summary>
        static ModifyNamePrompt ShowRenamePrompt(GameFixture game, string name)
        {
            ModifyNamePrompt.Show();
            game.RunFrames(2);
            ModifyNamePrompt prompt = UIManager.Instance.CustomRoot.GetComponentsInChildren<ModifyNamePrompt>().Last();
            prompt.transform.Find("_uiNameInput").GetComponent<UnityEngine.UI.InputField>().text = name;
            return prompt;
        }

        [Fact]
        public void Rename_ThePromptSpendsARenameCardAndThePlayerTakesTheNewName()
        {
            string name = Player.Instance.Name;
            // Gives the player one rename card, which is the prop the prompt spends.
            Player.Instance.PropMgr.UpdateProp(AppCfg.ModifyNamePropSid, 1);
            ModifyNamePrompt prompt = ShowRenamePrompt(game, "Renamed");
            // Confirm is enabled only with a card and a name that is long enough.
            Assert.True(prompt.transform.Find("_uiConfirmButton").GetComponent<UIButton>().enabled);

            game.Answer(NetChannels.PlayerInfo, RqtChangePlayerName.TYPE, b => b.WriteUInt8(0));
            GameFixture.Click(prompt, "_uiConfirmButton");
            // Unity's overloaded == makes the destroyed prompt compare equal to null, so this
            // waits for the prompt to close.
            game.RunUntil(() => prompt == null);
            Assert.Equal("Renamed", Player.Instance.Name);
            // A confirmed rename spends the card.
            Assert.Equal(0, Player.Instance.PropMgr.GetPropCount(AppCfg.ModifyNamePropSid));
            // Puts back the original name for later tests.
            Player.Instance.SetPlayerName(name);
        }

        [Fact]
        public void Rename_ATooShortNameOrNoCardKeepsConfirmOffAndARefusalKeepsTheName()
        {
            string name = Player.Instance.Name;
            // No card yet: even a valid name leaves Confirm disabled.
            ModifyNamePrompt noCard = ShowRenamePrompt(game, "Renamed");
            Assert.False(noCard.transform.Find("_uiConfirmButton").GetComponent<UIButton>().enabled);
            GameFixture.Click(noCard, "_uiCancelButton");

            Player.Instance.PropMgr.UpdateProp(AppCfg.ModifyNamePropSid, 1);
            // Now with a card, a one-letter name is too short.
            ModifyNamePrompt prompt = ShowRenamePrompt(game, "R");
            Assert.False(prompt.transform.Find("_uiConfirmButton").GetComponent<UIButton>().enabled);

            // No answer is queued for this request, and the player keeps the old name.
            prompt.transform.Find("_uiNameInput").GetComponent<UnityEngine.UI.InputField>().text = "Refused";
            GameFixture.Click(prompt, "_uiConfirmButton");
            // Confirm stays off until the answer, then comes back.
            game.RunUntil(() => prompt.transform.Find("_uiConfirmButton").GetComponent<UIButton>().enabled);
            Assert.Equal(name, Player.Instance.Name);
            // A refusal does not spend the card.
            Assert.Equal(1, Player.Instance.PropMgr.GetPropCount(AppCfg.ModifyNamePropSid));
            GameFixture.Click(prompt, "_uiCancelButton");
            // Takes back the card given above, so the count returns to where it started.
            Player.Instance.PropMgr.UpdateProp(AppCfg.ModifyNamePropSid, -1);
        }

        [Fact]
        public void Sound_MoreWindowOpensTheSoundSwitchesWhichTurnTheMusicOnAndOff()
        {
            UIWindow more = UIManager.Instance.ShowWindow(WINDOW_DEF.MoreWindow);
            GameFixture.Click(more, "SoundBtn");
            SoundControlWindow sound = UIManager.Instance.WindowRoot.GetComponentInChildren<SoundControlWindow>();
            game.RunFrames(2);
            // The music player is the AudioSource on the AudioManager.
            AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
            try
            {
                // The player's settings (main state 110) start with the music off.
                game.Answer(NetChannels.PlayerInfo, RqtChangePlayerSet.TYPE, b => b.WriteUInt8(0));
                GameFixture.Click(sound, "soundControl");
                // Bit 0 of the set data is the music switch: 1 means music on, and the main theme
                // is then loaded.
                game.RunUntil(() => (Player.Instance.SetMgr.GetSetData() & 1) == 1 && music.clip != null && music.clip.name == "MainMusic");
                // The local audio state is stored inverted: 0 while the music is on, 1 while it is
                // off.
                Assert.Equal(0, LocalUserData.Instance.GetInteger("Change_AudioState"));

                game.Answer(NetChannels.PlayerInfo, RqtChangePlayerSet.TYPE, b => b.WriteUInt8(0));
                GameFixture.Click(sound, "soundControl");
                // The second click clears bit 0 and stops the music.
                game.RunUntil(() => (Player.Instance.SetMgr.GetSetData() & 1) == 0 && !music.isPlaying);
                Assert.Equal(1, LocalUserData.Instance.GetInteger("Change_AudioState"));
            }
            finally
            {
                // Resets the local audio state to 0, the value it has while the music is on,
                // whatever the assertions did.
                LocalUserData.Instance.SaveData("Change_AudioState", 0, true);
                UIManager.Instance.CloseWindow(WINDOW_DEF.SoundControlWindow);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MoreWindow);
            }
        }

        [Fact]
        public void Binding_TheMoreWindowOpensTheAccountBindingsAndABindButtonAsksTheDeviceToBind()
        {
            UIWindow more = UIManager.Instance.ShowWindow(WINDOW_DEF.MoreWindow);
            GameFixture.Click(more, "IDManagerBtn");
            game.RunFrames(2);
            BindingItem[] items = UIManager.Instance.WindowRoot.GetComponentsInChildren<BindingItem>();
            // One row per IDBinding row, none bound yet.
            Assert.Equal(2, items.Length);
            // Both rows show the unbound label ##10175 on their button.
            Assert.Equal(Language.Trans("##10175"), items[0].transform.Find("bingdingBtn").GetComponent<UIButton>().Text);

            this.RegistCmd(CMDDef.PlatForm_Bind);
            GameFixture.Click(items[0], "bingdingBtn");
            // The command arrives during the click itself, with no frames run.
            Assert.Contains(CMDDef.PlatForm_Bind, cmds);
            UIManager.Instance.CloseWindow(WINDOW_DEF.BindPlatformWindow);
            UIManager.Instance.CloseWindow(WINDOW_DEF.MoreWindow);
        }

        [Fact]
        public void Language_TheWindowListsTheSupportedLanguagesAndAChoiceReloadsThemAndLogsInAgain()
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.LanguageWindow);
            game.RunFrames(2);
            // One toggle per language the game offers.
            LegionLanguageToggle[] toggles = UIManager.Instance.WindowRoot.GetComponentsInChildren<LegionLanguageToggle>();
            // Only the supported language of the table (cn) is offered.
            Assert.Equal("cn", toggles.Single().Info.Path);

            int scenes = game.Scenes.Count;
            this.RegistCmd(CMDDef.Change_Language);
            // Setting isOn triggers the toggle's change handler, as a tap would.
            toggles[0].transform.Find("lanToggle").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            game.RunUntil(() => game.Scenes.Count > scenes + 1 && game.InMainScene(), 1200);

            Assert.Contains(CMDDef.Change_Language, cmds);
            // A language change goes back to the login scene and logs in again without passing
            // through the update scene.
            Assert.Equal(new[] { "LoginScene", "MainScene" }, game.Scenes.Skip(scenes));
            Assert.Equal("cn", LocalUserData.Instance.GetString("Change_Language"));
            // Clears the stored language choice so later logins are not affected.
            LocalUserData.Instance.SaveData("Change_Language", "", true);
            // The new login's tutorial, skipped as the fixture left it.
            game.SkipTutorial();
        }

        [Fact]
        public void Push_AServerMessageBatchReachesTheWorldChat()
        {
            this.RegistCmd("Chat_ReceiveMessages");
            // One world chat message: push type, a count of 1, two int32 values, an empty string,
            // the message type, the sender name, the text, the send time and a false flag.
            game.Push(NetChannels.Server2Client, b =>
            {
                b.WriteUInt8((byte)ServerMessageListener.PushType.WorldChat);
                b.WriteUInt8(1);
                b.WriteInt32(900001);
                b.WriteInt32(20002);
                b.WriteUTF8("");
                b.WriteUInt8((byte)ChatMessageType.Normal);
                b.WriteUTF8("Other");
                b.WriteUTF8("hello");
                b.WriteInt32(Now());
                b.WriteBoolean(false);
            });
            // Chat_ReceiveMessages shows that the batch reached the chat manager.
            game.RunUntil(() => cmds.Contains("Chat_ReceiveMessages"));

            ChatMessage message = Player.Instance.ChatMgr.MessageList.Last();
            Assert.Equal("hello", message.Message);
            Assert.Equal("Other", message.PlayerName);
            // Removes the added message so the chat list is as it was before the test.
            Player.Instance.ChatMgr.MessageList.Remove(message);
        }

        [Fact]
        public void Push_NewMailAsksTheUnreadCountsAgain()
        {
            MailGrounp social = Player.Instance.MailMgr.GetMailGroup(MailType.Social);
            // The social group's unread count before the push.
            int unread = social.GroupUnreadCount;
            // Queues an unread-count answer: status 0, the new count (two higher), then 0.
            game.Answer(NetChannels.Mail, RqtGetAllUnreadCount.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteInt32(unread + 2);
                b.WriteUInt16(0);
            });
            // The push carries no body; receiving it triggers the unread-count request that uses
            // the answer above.
            game.Push(NetChannels.EmailJBack, b => { });
            game.RunUntil(() => social.GroupUnreadCount == unread + 2);
            // Restores the original count for later tests.
            social.GroupUnreadCount = unread;
        }

        [Fact]
        public void Help_TheHelpWindowListsTheQuestionsFindsOneBySearchAndShowsItsAnswer()
        {
            UIWindow help = UIManager.Instance.ShowWindow(WINDOW_DEF.CSDHelpWindow);
            game.RunFrames(2);
            CommonProblemItem[] items = help.GetComponentsInChildren<CommonProblemItem>();
            // The help list has two questions.
            Assert.Equal(2, items.Length);

            // Searching for the second question's title leaves one matching item active and hides
            // the other.
            help.transform.Find("_SearchContent").GetComponent<UnityEngine.UI.InputField>().text = Language.Trans("##CSDHelp_Title_2");
            game.RunFrames(1);
            CommonProblemItem found = items.Single(i => i.gameObject.activeSelf);
            Assert.Equal(Language.Trans("##CSDHelp_Sub_2"), found.transform.Find("OrangeText").GetComponent<UnityEngine.UI.Text>().text);

            // Invokes the item's click handler directly, which opens the answer window.
            found.transform.Find("clickable").GetComponent<Clickable>().OnClick.Invoke();
            HelpContentWindow answer = UIManager.Instance.WindowRoot.GetComponentInChildren<HelpContentWindow>();
            Assert.Equal(Language.Trans("##CSDHelp_Content_2"), answer.transform.Find("content").GetComponent<UnityEngine.UI.Text>().text);
            UIManager.Instance.CloseWindow(WINDOW_DEF.HelpContentWindow);
            UIManager.Instance.CloseWindow(WINDOW_DEF.CSDHelpWindow);
        }

        [Fact]
        public void NewGame_TwoConfirmationsForgetTheAccountAndLogInAsANewPlayer()
        {
            int scenes = game.Scenes.Count;
            int logs = game.Logs.Count;
            // Two confirmation steps: the first opens the window, and its start button leads to a
            // second window, which LastOrDefault finds.
            for (int step = 0; step < 2; step++)
            {
                game.RunFrames(1);
                // At step 0 no window is open yet, so the window is shown here.
                StartNewGameWindow window = UIManager.Instance.WindowRoot.GetComponentsInChildren<StartNewGameWindow>().LastOrDefault() ?? (StartNewGameWindow)UIManager.Instance.ShowWindow(WINDOW_DEF.StartNewGameWindow);
                // The start button opens after a five seconds' wait; the second time the warning is red.
                game.RunUntil(() => window.transform.Find("start").GetComponent<UIButton>().Text == Language.Trans("##10625"), 420);
                // The warning text is red only at the second step.
                Assert.Equal(step == 1, window.transform.Find("content_Text").GetComponent<UnityEngine.UI.Text>().color == ColorCC.RED);
                GameFixture.Click(window, "start");
            }
            // After the second confirmation the game forgets the account and returns to login, so
            // this waits for the next main scene.
            game.RunUntil(() => game.Scenes.Count > scenes + 1 && game.InMainScene(), 1200);

            Assert.Equal(new[] { "LoginScene", "MainScene" }, game.Scenes.Skip(scenes));
            // With the account forgotten the server list is asked for a new sign-up.
            Assert.Contains(game.Logs.Skip(logs), l => l.Contains("/verify?") && l.Contains("needsign=true"));
            // The fixture's server gives the newly signed-up player this UID.
            Assert.Equal("10001", Cookie.GetUserInfo().UID);
            // The new login's tutorial, skipped as the fixture left it.
            game.SkipTutorial();
        }
    }
}
