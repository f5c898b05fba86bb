/*
 * Exercises the legion flows against canned server bytes. The Write helpers lay out a listed
 * legion, the player's own legion, a member and store goods, field by field in the order the
 * client reads them. Each reply is queued with game.Answer before the tap or Exec that sends its
 * request, and tests then wait on the replies list or on LegionMgr.Self before checking windows,
 * tips, the player's post and their gold and resources. Every test that joins or creates a legion
 * leaves it before it ends, so Self is null again, and every test finishes with
 * NoExceptionsLogged.
 */
using System.Linq;
using Core;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The legion: finding, joining, creating and leaving one, its members and its store.
    /// </summary>
    public partial class LegionMailChatTests
    {
        // A legion as the list sends it.
        static void WriteLegionSample(ByteArray b, int id, string name, string shortName)
        {
            // The id, name and short name come first, then a flag encoded from 1, 2 and 3. "Chief"
            // is the commander name the legion window shows.
            b.WriteInt32(id); b.WriteUTF8(name); b.WriteUTF8(shortName); b.WriteInt32(LegionFlagUtils.Encode(1, 2, 3)); b.WriteUInt8(2);
            b.WriteUInt16(12); b.WriteUInt16(50); b.WriteUInt8(1); b.WriteInt32(7); b.WriteInt32(9000);
            b.WriteUTF8("Chief"); b.WriteUInt8(1); b.WriteUTF8("Welcome");
        }

        // The player's own legion as a join or create reply carries it: the legion, its gold, wage state, tech.
        static void WriteLegionSelf(ByteArray b, int id, string name, string shortName)
        {
            // Unlike the list sample, the leader's id 30001 and name come right after the flag
            // fields, and the counts are 13 and 50. The marshal pushes and the member list use the
            // same id 30001.
            b.WriteInt32(id); b.WriteUTF8(name); b.WriteUTF8(shortName); b.WriteInt32(LegionFlagUtils.Encode(1, 2, 3)); b.WriteUInt8(2);
            b.WriteInt32(30001); b.WriteUTF8("Chief"); b.WriteUInt16(13); b.WriteUInt16(50); b.WriteUInt8(1); b.WriteInt32(7); b.WriteInt32(9000);
            b.WriteInt32(100); b.WriteInt32(200); b.WriteUInt8(1); b.WriteUTF8("Welcome");
            // The legion's gold. The treasury window shows it as "5,000".
            b.WriteInt32(5000);
            // Two zeroed int-and-byte pairs: no wage state and no tech.
            b.WriteInt32(0); b.WriteUInt8(0);
            b.WriteInt32(0); b.WriteUInt8(0);
        }

        // Leaves the legion through the leave prompt, as the legion's management does; the legion list comes back.
        void LeaveLegion()
        {
            // Shows the leave prompt directly, as the legion management does, without opening any
            // management window.
            LegionOutPrompt.Show();
            game.RunFrames(2);
            LegionOutPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<LegionOutPrompt>();
            // The confirmation toggle is switched on before sure is clicked.
            prompt.transform.Find("yesToggle").GetComponent<UIToggle>().isOn = true;
            game.Answer(NetChannels.Legion, RqtOutLegion.TYPE, b => b.WriteUInt8(0));
            GameFixture.Click(prompt, "sureBtn");
            // Self is cleared once the leave reply has been handled.
            game.RunUntil(() => Player.Instance.LegionMgr.Self == null);
            game.RunFrames(2);
            // Leaving opens the legion list, which is closed here so the next step starts without
            // it. Callers then check that their own legion window has gone.
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.LegionListWindow));
            UIManager.Instance.CloseWindow(WINDOW_DEF.LegionListWindow);
        }

        [Fact]
        public void Legion_FindJoinAndLeave()
        {
            // Success byte, an int16 count of 1, then legion 501.
            game.Answer(NetChannels.Legion, RqtGetLegionList.TYPE, b => { b.WriteUInt8(0); b.WriteInt16(1); WriteLegionSample(b, 501, "IronWolves", "IW"); });
            LegionListWindow list = Open<LegionListWindow>(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
            LoopListController rows = list.GetComponentInChildren<LegionListPanel>().transform.Find("_uiItemContainer").GetComponent<LoopListController>();
            game.RunUntil(() => rows.GetItemComponent<LegionItem>().Count == 1);

            // Recruiting is open: the reply joins at once, and the list gives way to the legion's window.
            game.Answer(NetChannels.Legion, RqtApplyJionLegion.TYPE, b => { b.WriteUInt8(0); b.WriteBoolean(true); WriteLegionSelf(b, 501, "IronWolves", "IW"); });
            // RqtGetLegion is answered too, because the legion window that opens after joining
            // asks for its legion.
            game.Answer(NetChannels.Legion, RqtGetLegion.TYPE, b => { b.WriteUInt8(0); WriteLegionSample(b, 501, "IronWolves", "IW"); });
            rows.GetItemComponent<LegionItem>()[0].OnClickApplyButton();
            // RqtGetLegion is the last reply in the chain, so once it arrives the join has been
            // handled.
            game.RunUntil(() => replies.OfType<RqtGetLegion>().Any());
            game.RunFrames(2);
            // The cast throws if anything other than the legion window is on top.
            LegionWindow window = (LegionWindow)UIManager.Instance.GetTopWindow();
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.LegionListWindow));
            Assert.Equal(501, Player.Instance.LegionMgr.Self.Id);
            // A legion joined this way makes the player a plain member.
            Assert.Equal(LegionPost.Value.Member, Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue);
            Assert.Equal("Chief", window.transform.Find("_uiCommanderName").GetComponent<UnityEngine.UI.Text>().text);

            LeaveLegion();
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.LegionWindow));
            NoExceptionsLogged();
        }

        [Fact]
        public void Legion_CreateSendsWhatWasTypedSpendsTheGoldAndItsChatSendsTheLineTyped()
        {
            int gold = Player.Instance.Gold;
            LegionCreateWindow create = Open<LegionCreateWindow>(WINDOW_DEF.LegionCreateWindow);
            create.transform.Find("_uiNameInput").GetComponent<UnityEngine.UI.InputField>().text = "NightOwls";
            create.transform.Find("_uiShortNameInput").GetComponent<UnityEngine.UI.InputField>().text = "NOW";
            // Reads the flag the create window offers by default, so the request sent can be
            // compared with it.
            int flag = create.transform.Find("_uiLegionFlag").GetComponent<LegionFlagView>().Data;

            // The reply carries the player's new gold, the current gold less the creation cost,
            // followed by legion 502.
            game.Answer(NetChannels.Legion, RqtCreateLegion.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(gold - LegionCfg.LegionGoldCostForCreate); WriteLegionSelf(b, 502, "NightOwls", "NOW"); });
            game.Answer(NetChannels.Legion, RqtGetLegion.TYPE, b => { b.WriteUInt8(0); WriteLegionSample(b, 502, "NightOwls", "NOW"); });
            GameFixture.Click(create, "_uiCreateButton");
            game.RunUntil(() => replies.OfType<RqtGetLegion>().Any());
            game.RunFrames(2);
            // game.Request gives the bytes the client sent: name, short name and flag, read in
            // that order.
            ByteArray sent = game.Request(NetChannels.Legion, RqtCreateLegion.TYPE);
            Assert.Equal(new object[] { "NightOwls", "NOW", flag }, new object[] { sent.ReadUTF8(), sent.ReadUTF8(), sent.ReadInt32() });
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.LegionCreateWindow));
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.LegionWindow));
            Assert.Equal("NightOwls", Player.Instance.LegionMgr.Self.Name);
            // The creator becomes the marshal.
            Assert.Equal(LegionPost.Value.Marshal, Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue);
            // Gold now matches the value in the reply.
            Assert.Equal(gold - LegionCfg.LegionGoldCostForCreate, Player.Instance.Gold);

            // The legion's chat tab: the line typed goes out as typed.
            game.Answer(NetChannels.Chat, RqtGetAllLegionChatMessage.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(0); });
            game.Answer(NetChannels.Chat, RqtGetLastLegionChatMessage.TYPE, b => { b.WriteUInt8(0); b.WriteBoolean(false); });
            ChatPanel panel = Open<ChatWindow>(WINDOW_DEF.ChatWindow, ChatWindow.PageIndex.LegionChat).GetComponentInChildren<ChatPanel>();
            game.Answer(NetChannels.Chat, RqtSendLegionNormalMessage.TYPE, b => b.WriteUInt8(0));
            panel.transform.Find("_uiInput").GetComponent<UnityEngine.UI.InputField>().text = "Rally at dawn";
            GameFixture.Click(panel, "_uiSendButton");
            game.RunUntil(() => replies.OfType<RqtSendLegionNormalMessage>().Any());
            // The first string in the send request is the line that was typed.
            Assert.Equal("Rally at dawn", game.Request(NetChannels.Chat, RqtSendLegionNormalMessage.TYPE).ReadUTF8());
            UIManager.Instance.CloseWindow(WINDOW_DEF.ChatWindow);
            // ChatPanel.Index is static and outlives the window, so it is set back to 0.
            ChatPanel.Index = 0;

            LeaveLegion();
            // Gold is restored after leaving, undoing the creation cost.
            Player.Instance.SetGold(gold);
            NoExceptionsLogged();
        }
    
        [Fact]
        public void Legion_ARequestToAClosedLegionOnlyAppliesAndTooLittleGoldCreatesNothing()
        {
            game.Answer(NetChannels.Legion, RqtGetLegionList.TYPE, b => { b.WriteUInt8(0); b.WriteInt16(1); WriteLegionSample(b, 503, "Quiet", "QT"); });
            LegionListWindow list = Open<LegionListWindow>(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
            LoopListController rows = list.GetComponentInChildren<LegionListPanel>().transform.Find("_uiItemContainer").GetComponent<LoopListController>();
            game.RunUntil(() => rows.GetItemComponent<LegionItem>().Count == 1);
            // A false reply carries no legion, so Self stays null and the list window stays open.
            game.Answer(NetChannels.Legion, RqtApplyJionLegion.TYPE, b => { b.WriteUInt8(0); b.WriteBoolean(false); });
            rows.GetItemComponent<LegionItem>()[0].OnClickApplyButton();
            game.RunUntil(() => replies.OfType<RqtApplyJionLegion>().Any());
            game.RunFrames(2);
            Assert.Null(Player.Instance.LegionMgr.Self);
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.LegionListWindow));
            UIManager.Instance.CloseWindow(WINDOW_DEF.LegionListWindow);

            int gold = Player.Instance.Gold;
            // One gold short of the creation cost.
            Player.Instance.SetGold(LegionCfg.LegionGoldCostForCreate - 1);
            LegionCreateWindow create = Open<LegionCreateWindow>(WINDOW_DEF.LegionCreateWindow);
            create.transform.Find("_uiNameInput").GetComponent<UnityEngine.UI.InputField>().text = "PoorOnes";
            create.transform.Find("_uiShortNameInput").GetComponent<UnityEngine.UI.InputField>().text = "POR";
            // Calls the create handler directly. No answer is queued for a create request.
            create.OnClickCreateButton();
            game.RunFrames(5);
            // Gold is restored before the assertions, so a failure does not leave the player short
            // for later tests.
            Player.Instance.SetGold(gold);
            UIManager.Instance.CloseWindow(WINDOW_DEF.LegionCreateWindow);
            Assert.DoesNotContain(replies, r => r is RqtCreateLegion);
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<UnityEngine.UI.Text>().text == Language.Trans("##LegionCreate_GoldNotEnough"));
            NoExceptionsLogged();
        }

        // A member as the member list sends it: id, name, head, post, development, honor this week and last, last online.
        static void WriteMember(ByteArray b, int id, string name, LegionPost.Value post)
        {
            // Id, name, an empty head and the post byte, then development 100, honor 10 and 20,
            // and last-online time 1700000000.
            b.WriteInt32(id); b.WriteUTF8(name); b.WriteUTF8(""); b.WriteUInt8((byte)post);
            b.WriteInt32(100); b.WriteInt32(10); b.WriteInt32(20); b.WriteInt32(1700000000);
        }

        // Joins a legion whose recruiting is open, as a legion's apply button does.
        internal static void JoinLegion(GameFixture game, int id)
        {
            // The apply reply is true and includes the player's own legion, named "Herons", under
            // the given id.
            game.Answer(NetChannels.Legion, RqtApplyJionLegion.TYPE, b => { b.WriteUInt8(0); b.WriteBoolean(true); WriteLegionSelf(b, id, "Herons", "HR"); });
            // Exec sends the request without any window, so no legion window opens.
            new RqtApplyJionLegion(id).Exec();
            // Waits until the reply has set Self.
            game.RunUntil(() => Player.Instance.LegionMgr.Self != null);
        }

        /// <summary>
        /// The player leaves the legion, the server agreeing.
        /// </summary>
        internal static void LeaveLegion(GameFixture game)
        {
            // The matching leave without a prompt. No legion list window is expected to follow.
            game.Answer(NetChannels.Legion, RqtOutLegion.TYPE, b => b.WriteUInt8(0));
            new RqtOutLegion().Exec();
            game.RunUntil(() => Player.Instance.LegionMgr.Self == null);
        }

        [Fact]
        public void Legion_MembersAreListedByTheirPosts()
        {
            JoinLegion(game, 504);

            game.Answer(NetChannels.Legion, RqtGetLegionMemberList.TYPE, b =>
            {
                b.WriteUInt8(0);
                // Success byte, then counts 3 and 50, then the marshal, a tech-guidance officer
                // and the player as a plain member.
                b.WriteUInt16(3); b.WriteUInt16(50);
                WriteMember(b, 30001, "Chief", LegionPost.Value.Marshal);
                WriteMember(b, 30003, "Sage", LegionPost.Value.TechGuidance);
                WriteMember(b, Player.Instance.UserID, Player.Instance.Name, LegionPost.Value.Member);
            });
            // The member window is given Self and asks for the member list queued above.
            LegionMemberWindow window = Open<LegionMemberWindow>(WINDOW_DEF.LegionMemberWindow, Player.Instance.LegionMgr.Self);
            game.RunUntil(() => replies.OfType<RqtGetLegionMemberList>().Any());
            game.RunFrames(2);
            Assert.Equal(3, Player.Instance.LegionMgr.Self.MemberList.Count);
            // Both count texts are built through the same language key with their numbers, so the
            // test does not depend on the wording.
            Assert.Equal(Language.Trans("##14279", 1, 5), window.transform.Find("_uiPostedCategory/_uiMemberCount").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(Language.Trans("##14279", 1, 48), window.transform.Find("_uiNormalCategory/_uiMemberCount").GetComponent<UnityEngine.UI.Text>().text);

            NormalMemberCategoryItem members = window.transform.Find("_uiNormalCategory").GetComponent<NormalMemberCategoryItem>();
            // Expanding the normal category fills its container with member items.
            members.OnClickToggleButton();
            game.RunFrames(2);
            // Only the player is a plain member.
            Assert.Single(members.transform.Find("_uiItemContainer").GetComponentsInChildren<LegionMemberItem>());

            LeaveLegion();
            // Leaving also closed the member window.
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.LegionMemberWindow));
            NoExceptionsLogged();
        }

        [Fact]
        public void Legion_PushesAboutOthersShowTheirTipsAndTheTreasuryItsNewGold()
        {
            JoinLegion(game, 507);
            // True once any tip in the hint root has exactly this text.
            System.Func<string, bool> tipShown = text => UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>().Any(t => GameFixture.Text(t, "m_infoText") == text);

            // Recruiting opened by an officer not in the member list held here (it is asked for
            // only in the member window): the tip names no one.
            game.Push(NetChannels.LegionJBack, b => { b.WriteUInt8(9); b.WriteInt32(30005); b.WriteInt16(1); });
            // Officer 30005 is not in the member list held here, so both name arguments are null
            // in the expected tip.
            game.RunUntil(() => tipShown(Language.Trans("##14287", null, null, Language.Trans("##14281"))));

            // Help with a building queue that is no longer running here: the tip names no building.
            game.Push(NetChannels.Server2Client, b => { b.WriteUInt8((byte)ServerMessageListener.PushType.LegionTimeHelp); b.WriteUInt8(0); b.WriteInt32(999); b.WriteInt32(1700000000); b.WriteUTF8("Mate"); });
            // Queue 999 is not running here, so the building argument is null and only the mate's
            // name fills the tip.
            game.RunUntil(() => tipShown(Language.Trans("##14318", "Mate", null)));

            // A gold donation while the treasury is open: its total shows the new gold.
            System.Action<ByteArray> noRecords = b => { b.WriteUInt8(0); b.WriteUInt8(0); b.WriteUInt8(0); };
            // The treasury asks for its records when it opens, and this reply gives none.
            game.Answer(NetChannels.Legion, RqtLegionPropertyDetailInfo.TYPE, noRecords);
            LegionPropertyDetailsWindow treasury = Open<LegionPropertyDetailsWindow>(WINDOW_DEF.LegionPropertyDetailsWindow);
            game.RunUntil(() => replies.OfType<RqtLegionPropertyDetailInfo>().Any());
            // 5000 is the legion gold written by WriteLegionSelf.
            Assert.Equal("5,000", GameFixture.Text(treasury, "countTxt"));
            // A second answer is queued before the push, because the donation push makes the open
            // window ask again.
            game.Answer(NetChannels.Legion, RqtLegionPropertyDetailInfo.TYPE, noRecords);
            game.Push(NetChannels.LegionJBack, b => { b.WriteUInt8(7); b.WriteInt32(30005); b.WriteInt16(1); b.WriteInt32(5300); });
            // The second reply has arrived, so the total now comes from the pushed 5300.
            game.RunUntil(() => replies.OfType<RqtLegionPropertyDetailInfo>().Count() == 2);
            Assert.Equal("5,300", GameFixture.Text(treasury, "countTxt"));

            LeaveLegion();
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.LegionPropertyDetailsWindow));
            NoExceptionsLogged();
        }

        [Fact]
        public void Legion_JoinedAfterLoginTheHelpButtonShowsAMatesTimeHelpRequest()
        {
            // The help button starts hidden, since the player has no legion.
            UnityEngine.GameObject help = MainScene.Instance.transform.Find("uiUiContainer/Help").gameObject;
            Assert.False(help.activeSelf);
            // Queued before joining, because joining makes the client ask for the help list. This
            // first answer is empty.
            game.Answer(NetChannels.Legion, RqtGetLegionTimeHelpList.TYPE, b => { b.WriteUInt8(0); b.WriteUInt16(0); });
            JoinLegion(game, 512);
            game.RunUntil(() => replies.OfType<RqtGetLegionTimeHelpList>().Any());

            // A mate asks for help with a building queue: the list is asked for again and the button shows it.
            game.Answer(NetChannels.Legion, RqtGetLegionTimeHelpList.TYPE, b =>
            {
                // One entry from mate 30002, named "Mate".
                b.WriteUInt8(0); b.WriteUInt16(1);
                b.WriteUInt8(0); b.WriteInt32(77); b.WriteUInt16(5); b.WriteUInt16(0); b.WriteInt32(30002); b.WriteUTF8("Mate"); b.WriteUInt16(1); b.WriteUInt8(3);
            });
            // Push type 5 makes the client ask for the help list again, and the reply queued above
            // answers it.
            game.Push(NetChannels.LegionJBack, b => b.WriteUInt8(5));
            game.RunUntil(() => replies.OfType<RqtGetLegionTimeHelpList>().Count() == 2);
            Assert.True(help.activeSelf);
            // The button is shown with its red point, and the legion counts one help request.
            Assert.True(help.GetComponent<RedPointEx>().EnablePoint);
            Assert.Equal(1, Player.Instance.LegionMgr.Self.GetTimeHelpCount());

            // The static leave is used here because no legion window was opened.
            LeaveLegion(game);
            NoExceptionsLogged();
        }
    
        // Goods as the legion store sends them: sid, group, type, value, prop, price type, price, discount, post limited.
        static void WriteGoods(ByteArray b, ushort sid, GoodsType type, GoodsPriceType priceType, int price)
        {
            // The group byte is 0, and value 50 is the amount the buyer receives. The prop is 0,
            // the discount byte 100 and the post-limited byte 0.
            b.WriteUInt16(sid); b.WriteUInt8(0); b.WriteInt8((byte)type); b.WriteInt32(50);
            b.WriteUInt16(0); b.WriteInt8((byte)priceType); b.WriteInt32(price); b.WriteInt8(100);
            b.WriteUInt8(0);
        }

        [Fact]
        public void LegionStore_BuysWithWoodButNotBeyondTheHonorHeld()
        {
            JoinLegion(game, 505);
            game.Answer(NetChannels.Legion, RqtGetLegionStoreInfo.TYPE, b =>
            {
                b.WriteUInt8(0);
                // Two goods: sid 1 sells iron for 200 wood, and sid 2 sells iron for 100 legion
                // honor.
                b.WriteUInt8(2);
                WriteGoods(b, 1, GoodsType.IRON, GoodsPriceType.WOOD, 200);
                WriteGoods(b, 2, GoodsType.IRON, GoodsPriceType.LEGION_HONOR, 100);
            });
            LegionStoreWindow store = Open<LegionStoreWindow>(WINDOW_DEF.LegionStoreWindow);
            // Waits until the store has built both goods items.
            game.RunUntil(() => store.GetComponentsInChildren<LegionGoodsItem>().Length == 2);
            LegionGoodsItem[] goods = store.GetComponentsInChildren<LegionGoodsItem>();

            int wood = Player.Instance.Wood, iron = Player.Instance.Iron;
            game.Answer(NetChannels.Legion, RqtBuyLegionGoods.TYPE, b => b.WriteUInt8(0));
            goods.Single(g => g.Data.Sid == 1).ClickBuyHandler();
            game.RunUntil(() => replies.OfType<RqtBuyLegionGoods>().Any());
            // Buying sid 1 takes 200 wood and gives 50 iron.
            Assert.Equal(wood - 200, Player.Instance.Wood);
            Assert.Equal(iron + 50, Player.Instance.Iron);
            // Gives back the 200 wood and takes back the 50 iron, so resources match the start of
            // the test.
            Player.Instance.UpdateSource(0, 200, -50, 0);

            // No honor yet: the honor goods are refused here and not asked for.
            goods.Single(g => g.Data.Sid == 2).ClickBuyHandler();
            // No answer is queued for this buy, so any refusal has to come from the client.
            game.RunFrames(5);
            // Still only the one buy reply from sid 1.
            Assert.Single(replies.OfType<RqtBuyLegionGoods>());
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<UnityEngine.UI.Text>().text == Language.Trans("##LegionStore_HonorNotEnough"));

            LeaveLegion();
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.LegionStoreWindow));
            NoExceptionsLogged();
        }

        [Fact]
        public void Legion_APushedApplicationReachesTheRecruitList()
        {
            JoinLegion(game, 506);
            // Answered because the legion window asks for its legion when it opens.
            game.Answer(NetChannels.Legion, RqtGetLegion.TYPE, b => { b.WriteUInt8(0); WriteLegionSample(b, 506, "Herons", "HR"); });
            LegionWindow window = Open<LegionWindow>(WINDOW_DEF.LegionWindow);

            // The server pushes that the player is the new marshal, then that someone applies.
            game.Push(NetChannels.LegionJBack, b => { b.WriteUInt8(4); b.WriteInt32(Player.Instance.UserID); b.WriteInt32(30001); });
            // The post push names the player first and 30001 second, and the player's post becomes
            // marshal.
            game.RunUntil(() => Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue == LegionPost.Value.Marshal);
            // Success byte, a count of 1, then applicant 30009 "Newcomer" with an empty head, a
            // time and 300.
            System.Action<ByteArray> applicants = b => { b.WriteUInt8(0); b.WriteUInt8(1); b.WriteInt32(30009); b.WriteUTF8("Newcomer"); b.WriteUTF8(""); b.WriteInt32(1700000000); b.WriteInt32(300); };
            game.Answer(NetChannels.Legion, RqtGetLegionApplyList.TYPE, applicants);
            // Push type 1 makes the client ask for the application list.
            game.Push(NetChannels.LegionJBack, b => b.WriteUInt8(1));
            game.RunUntil(() => replies.OfType<RqtGetLegionApplyList>().Any());
            Assert.Equal("Newcomer", Player.Instance.LegionMgr.Self.ApplyList.Single().PlayerName);

            // The recruit button opens the applications, asked for again.
            game.Answer(NetChannels.Legion, RqtGetLegionApplyList.TYPE, applicants);
            // The recruit button asks for the list again and opens the recruit window.
            GameFixture.Click(window, "zhaoMuBtn");
            game.RunUntil(() => replies.OfType<RqtGetLegionApplyList>().Count() == 2);
            game.RunFrames(2);
            LegionRecruitManagementWindow recruit = (LegionRecruitManagementWindow)UIManager.Instance.GetTopWindow();
            // Unity names instantiated copies with "(Clone)", so the filter keeps the created row
            // and skips any item that was not cloned.
            Assert.Equal("Newcomer", recruit.GetComponentsInChildren<LegionApplyItem>().Single(i => i.name.EndsWith("(Clone)")).transform.Find("_uiPlayerName").GetComponent<UnityEngine.UI.Text>().text);

            // The recruit window is closed before leaving.
            UIManager.Instance.CloseWindow(WINDOW_DEF.LegionRecruitManagementWindow);
            LeaveLegion();
            NoExceptionsLogged();
        }

        [Fact]
        public void LegionMail_AMarshalMadeAMemberWhileWritingSendsNothingAndIsNotLeftBehindTheMask()
        {
            JoinLegion(game, 511);
            game.Answer(NetChannels.Legion, RqtGetLegion.TYPE, b => { b.WriteUInt8(0); WriteLegionSample(b, 511, "Herons", "HR"); });
            LegionWindow window = Open<LegionWindow>(WINDOW_DEF.LegionWindow);
            game.Push(NetChannels.LegionJBack, b => { b.WriteUInt8(4); b.WriteInt32(Player.Instance.UserID); b.WriteInt32(30001); });
            // Waits until the post push has made the player marshal, which is needed to open the
            // group mail.
            game.RunUntil(() => Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue == LegionPost.Value.Marshal);

            // The marshal opens the group mail; while it is being written the server makes the
            // player a plain member, who may send none.
            GameFixture.Click(window, "QunFaYouJianButton");
            game.RunFrames(2);
            LegionMailPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<LegionMailPrompt>();
            // Demotes the player to a plain member through the server-to-client post push while
            // the prompt is still open.
            game.Push(NetChannels.Server2Client, b => { b.WriteUInt8((byte)ServerMessageListener.PushType.LegionPost); b.WriteInt32(Player.Instance.UserID); b.WriteUInt8((byte)LegionPost.Value.Member); });
            game.RunUntil(() => Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue == LegionPost.Value.Member);
            prompt.transform.Find("_uiInput").GetComponent<UnityEngine.UI.InputField>().text = "Muster at noon";
            // The send is pressed after the demotion has been handled.
            GameFixture.Click(prompt, "_uiSandButton");
            game.RunFrames(5);
            // No mail reply arrives, and the hint root's mask is not left on.
            Assert.DoesNotContain(replies, r => r is RqtLegionMailSend);
            Assert.False(UIManager.Instance.HintRoot.Find("Mask").gameObject.activeSelf);

            // The prompt is closed by hand before leaving.
            prompt.Close();
            LeaveLegion();
            NoExceptionsLogged();
        }
    }
}
