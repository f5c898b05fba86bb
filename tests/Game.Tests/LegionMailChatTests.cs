/*
 * These xUnit tests drive the game's mail, private-message, world and legion chat, and watchtower
 * screens through a shared GameFixture. Each test stages the bytes of a server reply with
 * game.Answer or a server push with game.Push. It then opens a window or runs a request, steps
 * frames with RunUntil or RunFrames until the expected state appears, and asserts on both the
 * managers and the UI objects. The class collects every MyNetRequester passed with "cmd_network"
 * in replies, so a test can wait until a given request's reply has been handled. Because the
 * fixture and the Player and UIManager singletons carry over between tests, each test closes its
 * windows, resets the managers it used and restores ChatPanel.Index before finally checking that
 * it logged no exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Legion, mail, chat and the watchtower, as the player reaches them from the main scene.
    /// </summary>
    [Collection("Game")]
    public partial class LegionMailChatTests : ICmdReceiver, IDisposable
    {
        /// <summary>
        /// The single fixture shared by the "Game" collection; its logs, frame loop and staged
        /// replies carry over from test to test.
        /// </summary>
        readonly GameFixture game;
        /// <summary>
        /// Log count when this test instance was built, so NoExceptionsLogged looks only at entries
        /// this test added.
        /// </summary>
        readonly int logStart;
        /// <summary>
        /// Every requester announced through "cmd_network" since construction; tests wait on
        /// OfType&lt;T&gt;() of this list to know a reply was processed.
        /// </summary>
        readonly List<MyNetRequester> replies = new List<MyNetRequester>();

        public LegionMailChatTests(GameFixture game)
        {
            this.game = game;
            // The mark is taken before any request is made, so exceptions from this test's own
            // traffic fall after it.
            logStart = game.Logs.Count;
            // Subscribes before any test body runs, so no reply sent during the test is missed.
            this.RegistCmd("cmd_network");
        }

        public void HandlerCmd(string cmd, params object[] args)
        {
            // Assumes the first argument of "cmd_network" is the requester; any other first
            // argument would throw InvalidCastException here.
            replies.Add((MyNetRequester)args[0]);
        }

        public void Dispose()
        {
            // Unsubscribes at the end of the test, so this instance's list stops growing while
            // later tests run.
            this.UnRegistAllCmd();
        }

        void NoExceptionsLogged()
        {
            // Fails the test if any log entry from logStart onward contains "Exception", including
            // ones the UI caught and logged rather than threw.
            game.NotLogged(logStart, "Exception");
        }

        // The System units' status as RqtGetAllUnreadCount's reply: social total, count, (id, new, unread)...
        void AnswerUnreadCounts(int social, params int[] idAndUnread)
        {
            game.Answer(NetChannels.Mail, RqtGetAllUnreadCount.TYPE, b =>
            {
                // The leading byte is the result code; every staged reply in these tests opens
                // with 0 before its payload.
                b.WriteUInt8(0);
                b.WriteInt32(social);
                // The pairs become the unit count: AnswerUnreadCounts(3, 2, 4, 3, 0) writes social
                // total 3, then 2 units: unit 2 with new=true and 4 unread, and unit 3 with
                // new=false and 0 unread.
                b.WriteUInt16((ushort)(idAndUnread.Length / 2));
                for (int i = 0; i < idAndUnread.Length; i += 2)
                {
                    b.WriteInt32(idAndUnread[i]);
                    b.WriteBoolean(idAndUnread[i + 1] > 0);
                    b.WriteInt32(idAndUnread[i + 1]);
                }
            });
        }

        T Open<T>(WINDOW_DEF id, params object[] args) where T : UIWindow
        {
            // The cast throws if the id opens a window of another type, so a mismatch between the
            // id and T fails at once.
            T window = (T)UIManager.Instance.ShowWindow(id, args);
            // Two frames let the window's start-up logic run, and send its first request, before
            // the caller looks at it.
            game.RunFrames(2);
            return window;
        }

        [Fact]
        public void Mailbox_ListsTheUnitsWithTheServersUnreadCounts()
        {
            // Social total 3, unit 2 with 4 unread and unit 3 with none, staged before the window
            // opens so its first count request gets this reply.
            AnswerUnreadCounts(3, 2, 4, 3, 0);
            MailWindow window = Open<MailWindow>(WINDOW_DEF.MailWindow);
            game.RunUntil(() => window.GetComponentsInChildren<MailUnitItem>().Length > 0);

            MailUnitItem[] items = window.GetComponentsInChildren<MailUnitItem>();
            // Six rows although the reply names only two units: the mailbox lists its units
            // whatever the reply holds and fills in counts only for those it names.
            Assert.Equal(6, items.Length);
            MailUnitItem system = items.Single(i => i.Unit.ID == 2);
            Assert.Equal("4", system.transform.Find("m_countTxt").GetComponent<UIText>().text);
            Assert.Equal("3", items.Single(i => i.Unit.Type == MailType.Social).transform.Find("m_countTxt").GetComponent<UIText>().text);
            Assert.True(Player.Instance.MailMgr.AnyNew());
            UIManager.Instance.CloseWindow(WINDOW_DEF.MailWindow);
            // Clears the unread state so a later test's AnyNew check does not see these counts.
            Player.Instance.MailMgr.Reset();
            NoExceptionsLogged();
        }

        // A mail head as a unit's list sends it: id, date, read, title, award not drawn.
        static void WriteMailHead(ByteArray b, int id, bool read, string title, bool noDrawed)
        {
            b.WriteInt32(id);
            // The date is a fixed base plus the id, so each mail's date differs and can be traced
            // back to its id.
            b.WriteInt32(1700000000 + id);
            b.WriteBoolean(read);
            b.WriteUTF8(title);
            b.WriteBoolean(noDrawed);
        }

        [Fact]
        public void SystemMails_ListReadAndClaim()
        {
            MailUnit unit = Player.Instance.MailMgr.GetMailGroup(MailType.System).GetUnit(2);
            game.Answer(NetChannels.Mail, RqtMails.TYPE, b =>
            {
                b.WriteUInt8(0);
                // Two heads follow: 11 unread with its award not yet drawn, and 12 already read,
                // so the unit starts with exactly one unread mail.
                b.WriteUInt8(2);
                WriteMailHead(b, 11, false, "Welcome", true);
                WriteMailHead(b, 12, true, "Notice", false);
            });
            MailListWindow list = Open<MailListWindow>(WINDOW_DEF.MailListWindow, unit);
            LoopListController rows = list.transform.Find("m_scrollView").GetComponent<LoopListController>();
            game.RunUntil(() => rows.GetItemComponent<MailItem>().Count == 2);
            // Only mail 11 counts as unread; mail 12 arrived with its read flag set.
            Assert.Equal(1, unit.UnreadCount);

            // Reading: the row asks for the content, then opens it; the server marks it read.
            game.Answer(NetChannels.Mail, RqtMailInfo.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteInt32(11);
                b.WriteInt32(1700000011);
                b.WriteBoolean(true);
                b.WriteUTF8("Welcome");
                b.WriteUTF8("Hello, commander.");
                // The content reply carries the read flag as true, which is what brings the unit's
                // unread count from 1 to 0 below.
                b.WriteBoolean(true);
                b.WriteUInt16(0);
            });
            MailItem row = rows.GetItemComponent<MailItem>().Single(i => i.transform.Find("m_nameTxt").GetComponent<UnityEngine.UI.Text>().text == "Welcome");
            // The click calls the same listener a tap on the row would, sending RqtMailInfo for
            // mail 11 and then opening MailInfoWindow from the reply.
            row.ItemClickListener();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.MailInfoWindow));
            game.RunFrames(2);
            MailInfoWindow info = (MailInfoWindow)UIManager.Instance.GetTopWindow();
            Assert.Equal("Hello, commander.", info.transform.Find("m_infoTxt").GetComponent<UnityEngine.UI.Text>().text);
            // The read state comes from the content reply alone; the list was not fetched again.
            Assert.Equal(0, unit.UnreadCount);
            UIManager.Instance.CloseWindow(WINDOW_DEF.MailInfoWindow);

            // Claiming: the undrawn mail is sent; the reply marks it drawn and the button goes.
            game.Answer(NetChannels.Mail, RqtGetMailsAward.TYPE, b => { b.WriteUInt8(0); b.WriteUInt16(0); });
            // Sends the undrawn mail to be claimed; the staged reply of code 0 and an empty list
            // is enough to mark it drawn.
            list.AwardAndReadButtonClick();
            game.RunUntil(() => !unit.AnyNew);
            game.RunFrames(2);
            // With nothing left to draw, the list hides its award button once the unit has no new
            // mail.
            Assert.False(list.transform.Find("m_awardButton").gameObject.activeSelf);

            UIManager.Instance.CloseWindow(WINDOW_DEF.MailListWindow);
            Player.Instance.MailMgr.Reset();
            NoExceptionsLogged();
        }
    
        [Fact]
        public void PrivateMessages_OpenAThreadFromTheSocialListAndReply()
        {
            game.Answer(NetChannels.Mail, RqtMailGroup.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteUInt16(1);
                // One thread row: the other player's id 20002, name, empty head, time, last text
                // "hi" and a trailing int.
                b.WriteInt32(20002); b.WriteUTF8("Ally"); b.WriteUTF8(""); b.WriteInt32(1700000100); b.WriteUTF8("hi"); b.WriteInt32(1);
            });
            SocialMailListWindow threads = Open<SocialMailListWindow>(WINDOW_DEF.SocialMailListWindow);
            LoopListController rows = threads.transform.Find("m_scrollView").GetComponent<LoopListController>();
            game.RunUntil(() => rows.GetItemComponent<MailSocialUnitItem>().Count == 1);
            SocialMailUnit unit = (SocialMailUnit)Player.Instance.MailMgr.GetMailGroup(MailType.Social).GetUnit(20002);
            // The thread list alone leaves the thread marked new; only fetching its mails clears
            // that below.
            Assert.True(unit.AnyNew);

            // The thread's mails: head, sender id, head photo, text; fetched means read.
            game.Answer(NetChannels.Mail, RqtMails.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteUInt8(1);
                b.WriteInt32(31); b.WriteInt32(1700000100); b.WriteBoolean(false); b.WriteUTF8("Ally");
                b.WriteInt32(20002); b.WriteUTF8(""); b.WriteUTF8("hi");
            });
            rows.GetItemComponent<MailSocialUnitItem>()[0].ItemClickListener();
            // Tapping the row fetches the thread's mails and then opens PrivateSocialWindow; the
            // wait holds until the single mail has been stored.
            game.RunUntil(() => unit.GetMails().Count == 1);
            game.RunFrames(2);
            PrivateSocialWindow chat = (PrivateSocialWindow)UIManager.Instance.GetTopWindow();
            Assert.False(unit.AnyNew);
            Assert.Equal(1, chat.transform.Find("m_scroll").GetComponent<LoopListController>().Length);

            // The send reply gives the new mail's id 32 and its time; the local thread grows by
            // one mail from it.
            game.Answer(NetChannels.Mail, RqtPrivateMailSend.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(32); b.WriteInt32(1700000200); });
            chat.transform.Find("InputRow/Input").GetComponent<UnityEngine.UI.InputField>().text = "see you";
            chat.SendButtonClick();
            game.RunUntil(() => unit.GetMails().Count == 2);
            game.RunFrames(2);
            // After a send, the unit's Info shows the text just sent, the same as a received line
            // would.
            Assert.Equal("see you", unit.Info);
            Assert.Equal(2, chat.transform.Find("m_scroll").GetComponent<LoopListController>().Length);

            UIManager.Instance.CloseWindow(WINDOW_DEF.PrivateSocialWindow);
            UIManager.Instance.CloseWindow(WINDOW_DEF.SocialMailListWindow);
            Player.Instance.MailMgr.Reset();
            NoExceptionsLogged();
        }

        [Fact]
        public void PrivateMessages_ANewThreadShowsInTheEmptyListAndStaysChosenForDeletionWhileRepliesCome()
        {
            // An empty thread list, so the window has to show its no-message text until a thread
            // is added locally.
            game.Answer(NetChannels.Mail, RqtMailGroup.TYPE, b => { b.WriteUInt8(0); b.WriteUInt16(0); });
            SocialMailListWindow threads = Open<SocialMailListWindow>(WINDOW_DEF.SocialMailListWindow);
            LoopListController rows = threads.transform.Find("m_scrollView").GetComponent<LoopListController>();
            // Waits for the group reply itself, since there are no rows to wait on.
            game.RunUntil(() => replies.OfType<RqtMailGroup>().Any());
            Assert.Equal(Language.Trans("##1262"), GameFixture.Text(threads, "m_noMessageTxt"));

            // A message to a legion member, as the member list's button starts one: a new thread.
            game.Answer(NetChannels.Mail, RqtMails.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(0); });
            // Opening a conversation with a player who has no thread yet, the way the legion
            // member list does, creates the thread locally after its empty mails reply.
            UIManager.Instance.ShowWindow(WINDOW_DEF.PrivateSocialWindow, 1, new OtherPlayerInfo() { ID = 20003, PlayerName = "Mate", HeroHead = "" });
            game.RunUntil(() => replies.OfType<RqtMails>().Any());
            UIManager.Instance.CloseWindow(WINDOW_DEF.PrivateSocialWindow);
            game.RunFrames(2);
            // The new thread appears in the still-open list once the conversation closes, and the
            // empty-list text is cleared.
            Assert.Equal(1, rows.Length);
            Assert.Equal("", GameFixture.Text(threads, "m_noMessageTxt"));

            // Chosen for deletion; a mail arriving meanwhile asks for the counts, and that reply
            // leaves the choice as it was.
            GameFixture.Click(threads, "m_defaultPanel/EnterRichPanelButton");
            rows.GetItemComponent<MailSocialUnitItem>()[0].transform.Find("m_toggleBtn").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            AnswerUnreadCounts(0);
            // An empty EmailJBack push is only a signal; it triggers a counts request, answered
            // with no units, while the thread's toggle is still on.
            game.Push(NetChannels.EmailJBack, b => { });
            game.RunUntil(() => replies.OfType<RqtGetAllUnreadCount>().Any());
            game.RunFrames(2);
            game.Answer(NetChannels.Mail, RqtDeleteMailUnits.TYPE, b => b.WriteUInt8(0));
            GameFixture.Click(threads, "m_richPanel/DeleteButton");
            game.RunUntil(() => replies.OfType<RqtDeleteMailUnits>().Any());
            ByteArray sent = game.Request(NetChannels.Mail, RqtDeleteMailUnits.TYPE);
            // The delete request holds a count byte and then each chosen id: 1 and 20003, proving
            // the toggle survived the counts reply.
            Assert.Equal(new object[] { (byte)1, 20003 }, new object[] { sent.ReadUInt8(), sent.ReadInt32() });
            Assert.Equal(0, rows.Length);

            UIManager.Instance.CloseWindow(WINDOW_DEF.SocialMailListWindow);
            Player.Instance.MailMgr.Reset();
            NoExceptionsLogged();
        }

        // A world chat message as the server writes it: id, player, head, type, name, text, time, no translations.
        static void WriteChatMessage(ByteArray b, int id, string name, string text)
        {
            b.WriteInt32(id);
            // The sender id is 20000 plus the message id, so message 1 comes from player 20001 at
            // time base plus 1.
            b.WriteInt32(20000 + id);
            b.WriteUTF8("");
            b.WriteUInt8((byte)ChatMessageType.Normal);
            b.WriteUTF8(name);
            b.WriteUTF8(text);
            b.WriteInt32(1700000000 + id);
            b.WriteBoolean(false);
        }

        [Fact]
        public void WorldChat_ShowsTheHistorySendsAndReceivesThePush()
        {
            // One history message, staged before the world page opens and asks for it.
            game.Answer(NetChannels.Chat, RqtGetAllMessage.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(1); WriteChatMessage(b, 1, "Ann", "hello"); });
            ChatWindow window = Open<ChatWindow>(WINDOW_DEF.ChatWindow, ChatWindow.PageIndex.WorldChat);
            ChatPanel panel = window.GetComponentInChildren<ChatPanel>();
            LoopListController list = panel.transform.Find("_uiChatContainer").GetComponent<LoopListController>();
            game.RunUntil(() => list.Length == 1);

            game.Answer(NetChannels.Chat, RqtSendMessage.TYPE, b => b.WriteUInt8(0));
            panel.transform.Find("_uiInput").GetComponent<UnityEngine.UI.InputField>().text = "hi all";
            panel.OnClickSendButton();
            game.RunUntil(() => replies.OfType<RqtSendMessage>().Any());
            // Waits for the send reply and checks its code 0; the message itself only appears when
            // the server pushes it back below.
            Assert.Equal(0, replies.OfType<RqtSendMessage>().Single().Code);

            // The server broadcasts the messages: a batch of world chat on the Server2Client channel.
            game.Push(NetChannels.Server2Client, b => { b.WriteUInt8((byte)ServerMessageListener.PushType.WorldChat); b.WriteUInt8(1); WriteChatMessage(b, 2, Player.Instance.Name, "hi all"); });
            // The pushed copy of the player's own message is what adds the second row; the send
            // reply added none.
            game.RunUntil(() => list.Length == 2);
            Assert.Equal("hi all", Player.Instance.ChatMgr.MessageList.Last().Message);

            UIManager.Instance.CloseWindow(WINDOW_DEF.ChatWindow);
            NoExceptionsLogged();
        }

        [Fact]
        public void LegionChat_ARowThatShowedAShareAndNowShowsALineOpensNoMapWhenTapped()
        {
            JoinLegion(game, 510);
            // A history reply is staged only when the manager will ask for one, so no staged reply
            // is left over for a later test.
            if (Player.Instance.ChatMgr.NeedUpdateLegionChat)
            {
                game.Answer(NetChannels.Chat, RqtGetAllLegionChatMessage.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(0); });
            }
            game.Answer(NetChannels.Chat, RqtGetLastLegionChatMessage.TYPE, b => { b.WriteUInt8(0); b.WriteBoolean(false); });
            ChatPanel panel = Open<ChatWindow>(WINDOW_DEF.ChatWindow, ChatWindow.PageIndex.LegionChat).GetComponentsInChildren<ChatPanel>().Single(p => p.WindowPage == (int)ChatWindow.PageIndex.LegionChat);
            LoopListController list = panel.transform.Find("_uiChatContainer").GetComponent<LoopListController>();
            game.RunFrames(2);
            // Rows already shown, possibly carried over from earlier legion chat, so the waits
            // below count on from this number.
            int shown = list.Length;

            // A mate shares a place (a share line: sender's VIP, tag, post, then the place), then
            // nine lines follow.
            int now = ServerDateSync.Instance.ServerUTC;
            Action<ByteArray, int> line = (b, id) =>
            {
                b.WriteInt32(id); b.WriteInt32(30002); b.WriteUTF8(""); b.WriteUInt8((byte)ChatMessageType.Normal);
                b.WriteUTF8("Mate"); b.WriteUTF8("line " + id); b.WriteInt32(now); b.WriteBoolean(false);
            };
            game.Push(NetChannels.Server2Client, b =>
            {
                b.WriteUInt8((byte)ServerMessageListener.PushType.LegionChat); b.WriteUInt8(10);
                b.WriteInt32(1); b.WriteInt32(30002); b.WriteUTF8(""); b.WriteUInt8((byte)ChatMessageType.LegionChat_Share);
                // After the text and time come the share fields: VIP 0, tag "HR", post 1, place
                // 120 by 130, then the no-translations flag.
                b.WriteUTF8("Mate"); b.WriteUTF8("Look here"); b.WriteInt32(now); b.WriteUInt8(0); b.WriteUTF8("HR"); b.WriteUInt8(1);
                b.WriteInt32(120); b.WriteInt32(130); b.WriteBoolean(false);
                for (int id = 2; id <= 10; id++)
                {
                    line(b, id);
                }
            });
            game.RunUntil(() => list.Length == shown + 10);
            ChatMsgItem row = list.GetItemComponent<ChatMsgItem>().Single(i => GameFixture.Text(i, "m_messageTxt") == "Look here");

            // One more line: the list scrolls on and the share's row comes round with it; tapped, it
            // is only a line.
            game.Push(NetChannels.Server2Client, b => { b.WriteUInt8((byte)ServerMessageListener.PushType.LegionChat); b.WriteUInt8(1); line(b, 11); });
            game.RunUntil(() => GameFixture.Text(row, "m_messageTxt") == "line 11");
            row.transform.Find("m_msgTxtClickable").GetComponent<Clickable>().OnPointerClick(null);
            game.RunFrames(2);
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.ChatWindow));
            // The tap leaves the chat open and the main scene in place, so the reused row kept
            // none of the share's map target.
            Assert.Equal(SCENE_DEF.MainScene, UIManager.Instance.CurrentSceneName);

            LeaveLegion(game);
            UIManager.Instance.CloseWindow(WINDOW_DEF.ChatWindow);
            // ChatPanel.Index is static and was moved to the legion page; it is put back to the
            // world page for the tests after this one.
            ChatPanel.Index = 0;
            Player.Instance.ChatMgr.LegionChatMsgList.Clear();
            NoExceptionsLogged();
        }

        [Fact]
        public void WorldChat_ASystemLineShowsItsParametersBracesAndAll()
        {
            // A system line: its text key and parameters, here a name with braces in it and a level.
            game.Push(NetChannels.Server2Client, b =>
            {
                b.WriteUInt8((byte)ServerMessageListener.PushType.WorldChat); b.WriteUInt8(1);
                // A System line with empty name and the text key "1133" in the message field,
                // followed below by its two parameters.
                b.WriteInt32(1); b.WriteInt32(0); b.WriteUTF8(""); b.WriteUInt8((byte)ChatMessageType.System); b.WriteUTF8("");
                b.WriteUTF8("1133"); b.WriteInt32(1700000001); b.WriteUInt8(2); b.WriteUTF8("{Bob}"); b.WriteUTF8("3"); b.WriteBoolean(false);
            });
            // The main screen's chat line shows the newest line.
            MessageMenu menu = MainScene.Instance.GetComponentInChildren<MessageMenu>();
            game.RunUntil(() => Player.Instance.ChatMgr.MessageList.Count > 0 && Player.Instance.ChatMgr.MessageList.Last().Type == ChatMessageType.System);
            game.RunFrames(2);
            // Braces in a parameter are shown literally and do not break the line's formatting;
            // the check looks only at the end of the main screen's line.
            Assert.EndsWith("{Bob} 等级3", GameFixture.Text(menu, "_uiChatMessageText"));
            NoExceptionsLogged();
        }
    
        [Fact]
        public void Chat_TheLegionTabIsRefusedOutsideALegionAndAGMLineIsNoChat()
        {
            game.Answer(NetChannels.Chat, RqtGetAllMessage.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(0); });
            ChatWindow window = Open<ChatWindow>(WINDOW_DEF.ChatWindow, ChatWindow.PageIndex.WorldChat);
            // Clicking the legion tab when the player is in no legion is refused: the tab
            // selection and ChatPanel.Index both stay at the world page.
            GameFixture.Click(window.transform.Find("btngroup").GetComponent<Buttongroup>(), "Legion");
            game.RunFrames(2);
            Assert.Equal(0, ChatPanel.Index);
            Assert.Equal(0, window.transform.Find("btngroup").GetComponent<Buttongroup>().SelectButton.Index);
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<UnityEngine.UI.Text>().text == Language.Trans("##14160"));

            // "@gm: 12 7" goes to the GM channel as its codes, not to the world.
            game.Answer(NetChannels.GMCode, RqtGMCode.TYPE, b => b.WriteUInt8(0));
            ChatPanel panel = window.GetComponentInChildren<ChatPanel>();
            // Text starting "@gm:" is taken as GM codes, here 12 and 7, and sent on the GMCode
            // channel instead of as chat.
            panel.transform.Find("_uiInput").GetComponent<UnityEngine.UI.InputField>().text = "@gm: 12 7";
            panel.OnClickSendButton();
            game.RunUntil(() => replies.OfType<RqtGMCode>().Any());
            game.RunFrames(2);
            // No world send took place; replies holds only the GM request's entry.
            Assert.DoesNotContain(replies, r => r is RqtSendMessage);

            UIManager.Instance.CloseWindow(WINDOW_DEF.ChatWindow);
            NoExceptionsLogged();
        }

        [Fact]
        public void Chat_TheMainScreensLineOpensTheWorldWhenTheLegionTabLastSeenIsNoLongerOpen()
        {
            // The chat was last left on the legion tab, of a legion the player is no longer in.
            // (The world page asks for the history only when it has none; that is left unanswered.)
            ChatPanel.Index = (int)ChatWindow.PageIndex.LegionChat;
            // Tapping the main screen's chat line opens ChatWindow on the page ChatPanel.Index
            // names, unless that page is closed to the player.
            GameFixture.TapMenu<MessageMenu>();
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is ChatWindow);
            game.RunFrames(2);
            // The legion page is not open outside a legion, so both the tab and the static index
            // fall back to 0, the world page.
            Assert.Equal(0, UIManager.Instance.GetTopWindow().transform.Find("btngroup").GetComponent<Buttongroup>().SelectButton.Index);
            Assert.Equal(0, ChatPanel.Index);

            UIManager.Instance.CloseWindow(WINDOW_DEF.ChatWindow);
            ChatPanel.Index = 0;
            NoExceptionsLogged();
        }

        [Fact]
        public void Chat_TheLatestMessageDropsARepeatAndAGapAsksForTheHistory()
        {
            ChatManager chat = Player.Instance.ChatMgr;
            game.Answer(NetChannels.Chat, RqtGetAllMessage.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(1); WriteChatMessage(b, 100, "Ann", "a"); });
            // Runs the history request directly; after its reply the manager no longer needs a
            // world chat update.
            new RqtGetAllMessage().Exec();
            game.RunUntil(() => replies.OfType<RqtGetAllMessage>().Any());
            Assert.False(chat.NeedUpdateWorldChat);

            // The latest message is id 100, which the history already holds, so the list stays at
            // one entry.
            game.Answer(NetChannels.Chat, RqtGetLastMessage.TYPE, b => { b.WriteUInt8(0); b.WriteBoolean(true); WriteChatMessage(b, 100, "Ann", "a"); });
            new RqtGetLastMessage().Exec();
            game.RunUntil(() => replies.OfType<RqtGetLastMessage>().Any());
            Assert.Single(chat.MessageList);

            // Id 103 after the last known 100 leaves 101 and 102 missing: the message is still
            // added, and the manager flags that the history is needed.
            game.Answer(NetChannels.Chat, RqtGetLastMessage.TYPE, b => { b.WriteUInt8(0); b.WriteBoolean(true); WriteChatMessage(b, 103, "Bob", "d"); });
            new RqtGetLastMessage().Exec();
            game.RunUntil(() => replies.OfType<RqtGetLastMessage>().Count() == 2);
            // The list shows the gap as it is: 100 then 103, with nothing filled in between.
            Assert.Equal(new[] { 100, 103 }, chat.MessageList.Select(m => m.Id));
            Assert.True(chat.NeedUpdateWorldChat);
            NoExceptionsLogged();
        }

        [Fact]
        public void Mail_ANewMailPushAsksTheCountsAgainAndAMailWithItsAwardCannotBeDeleted()
        {
            // The push only says that mail came: the counts are asked for again.
            AnswerUnreadCounts(0, 2, 1);
            game.Push(NetChannels.EmailJBack, b => { });
            // The empty push leads to a counts request; the staged reply names unit 2 with 1
            // unread, which makes AnyNew true.
            game.RunUntil(() => Player.Instance.MailMgr.AnyNew());
            Assert.Equal(1, Player.Instance.MailMgr.GetMailGroup(MailType.System).GetUnit(2).UnreadCount);

            MailUnit unit = Player.Instance.MailMgr.GetMailGroup(MailType.System).GetUnit(2);
            game.Answer(NetChannels.Mail, RqtMails.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteUInt8(2);
                WriteMailHead(b, 41, true, "Gift", true);
                WriteMailHead(b, 42, true, "Note", false);
            });
            // Fetches unit 2's mails directly: 41 still has its award undrawn, and 42 does not.
            new RqtMails(unit).Exec();
            game.RunUntil(() => unit.GetMails().Count == 2);

            MailInfoWindow gift = Open<MailInfoWindow>(WINDOW_DEF.MailInfoWindow, unit.GetMails()[0]);
            // Deleting mail 41 is refused because its award is undrawn: the window stays open and
            // a tip is shown, with no delete request sent.
            gift.DeleteBtnClick();
            game.RunFrames(2);
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.MailInfoWindow));
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<UnityEngine.UI.Text>().text == Language.Trans("##1268"));
            UIManager.Instance.CloseWindow(WINDOW_DEF.MailInfoWindow);

            game.Answer(NetChannels.Mail, RqtDeleteMails.TYPE, b => b.WriteUInt8(0));
            MailInfoWindow note = Open<MailInfoWindow>(WINDOW_DEF.MailInfoWindow, unit.GetMails()[1]);
            // Mail 42 has nothing to claim, so the delete goes out and its reply removes the mail
            // and closes the window.
            note.DeleteBtnClick();
            game.RunUntil(() => unit.GetMails().Count == 1);
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.MailInfoWindow));
            // Only the mail with the undrawn award remains in the unit.
            Assert.Equal(41, unit.GetMails()[0].ID);

            Player.Instance.MailMgr.Reset();
            NoExceptionsLogged();
        }

        // An attack on the city as the watchtower reports it: id, arrival, what the tower shows (the
        // name only), the attacker, hero, start, three kinds of soldiers.
        static void WriteTowerAttack(ByteArray b, int id, int arrival)
        {
            b.WriteInt32(id); b.WriteInt32(arrival);
            // Four flags for what the tower shows: only the first is set, so the attack shows the
            // name and nothing else.
            b.WriteBoolean(true); b.WriteBoolean(false); b.WriteBoolean(false); b.WriteBoolean(false);
            b.WriteInt32(30002); b.WriteUTF8("Raider"); b.WriteUTF8("RD"); b.WriteUTF8("");
            // A 0 count, 1, then a place of 120 by 130, each written as a 16-bit value, unlike the
            // 32-bit ints of the legion share.
            b.WriteUInt16(0); b.WriteUInt8(1); b.WriteInt16(120); b.WriteInt16(130);
            for (int i = 0; i < 3; i++)
            {
                // Each of the three soldier kinds is written as a 0 count and a 0 value, so the
                // attack carries no soldier details.
                b.WriteUInt16(0); b.WriteInt32(0);
            }
        }

        [Fact]
        public void Watchtower_AnIncomingAttackWarnsUntilTheTowerShowsIt()
        {
            // At login a raised warning flag fetches the attacks.
            int now = ServerDateSync.Instance.ServerUTC;
            // One attack, id 77, arriving 600 seconds after the current server time, so it is
            // still on its way when checked.
            game.Answer(NetChannels.City, RqtTowerDetail.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(1); WriteTowerAttack(b, 77, now + 600); });
            new RqtTowerDetail().Exec();
            game.RunUntil(() => Player.Instance.TowerMgr.TowerAtkWarning);

            // The watchtower's warning page lists it; once seen the warning goes out.
            game.Answer(NetChannels.City, RqtTowerDetail.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(1); WriteTowerAttack(b, 77, now + 600); });
            // The warning page asks for the tower details again, which is why a second identical
            // reply is staged just above.
            GameObject panel = TowerWarningPanel.ShowGameObject(UIManager.Instance.WindowRoot);
            game.RunUntil(() => panel.GetComponentsInChildren<TowerItem>().Length == 1);
            Assert.Equal(Language.Trans("##14309", "RD", "Raider"), panel.GetComponentInChildren<TowerItem>().transform.Find("leftName").GetComponent<UnityEngine.UI.Text>().text);
            // Showing the attack on the tower page clears the manager's warning flag.
            game.RunUntil(() => !Player.Instance.TowerMgr.TowerAtkWarning);

            UnityEngine.Object.Destroy(panel);
            // Resets the tower state and lets two frames pass after destroying the panel, so the
            // next test starts without the panel or its warning.
            Player.Instance.TowerMgr.Reset();
            game.RunFrames(2);
            NoExceptionsLogged();
        }
    }
}
