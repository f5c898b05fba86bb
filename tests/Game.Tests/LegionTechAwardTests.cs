/*
 * Drives the legion's technology and military-award screens through the game fixture, answering
 * each server request with hand-built byte replies and checking what the windows then show. The
 * constructor snapshots gold, wood and the log count and subscribes to "cmd_network"; HandlerCmd
 * collects every request sent, so a test can wait until a given request type has gone out or prove
 * it never did. Every reply must be registered with game.Answer before the click that sends its
 * request. OpenLegion is the shared entry point, WriteTechState and WriteAward build reusable
 * reply parts, and Dispose leaves the legion and restores the snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Inside a legion: its technology (donations, the tree, a level-up) and its military awards,
    /// reached from the main screen's legion menu.
    /// </summary>
    [Collection("Game")]
    public class LegionTechAwardTests : ICmdReceiver, IDisposable
    {
        readonly GameFixture game;
        /// <summary>
        /// Taken before any test changes them: Dispose restores gold and wood from these, and logs
        /// marks where this test's log entries begin.
        /// </summary>
        readonly int gold, wood, logs;
        /// <summary>
        /// Every request sent while the test runs, in send order; comparing the count of one type
        /// before and after a click shows whether the client sent it or refused it locally.
        /// </summary>
        readonly List<MyNetRequester> replies = new List<MyNetRequester>();

        public LegionTechAwardTests(GameFixture game)
        {
            this.game = game;
            gold = Player.Instance.Gold;
            wood = Player.Instance.Wood;
            logs = game.Logs.Count;
            // From here HandlerCmd receives each "cmd_network" command until Dispose calls
            // UnRegistAllCmd.
            this.RegistCmd("cmd_network");
        }

        public void HandlerCmd(string cmd, params object[] args)
        {
            // The first argument is cast to the request type, so a command whose first argument is
            // anything else would throw an InvalidCastException here.
            replies.Add((MyNetRequester)args[0]);
        }

        /// <summary>
        /// Closes the windows and prompts, leaves the legion and gives back the gold, wood, donation
        /// props and today's gold donation.
        /// </summary>
        public void Dispose()
        {
            UIManager.Instance.CloseAllWindows();
            foreach (UIPrompt prompt in UIManager.Instance.CustomRoot.GetComponentsInChildren<UIPrompt>())
            {
                prompt.Close();
            }
            LegionMailChatTests.LeaveLegion(game);
            UIManager.Instance.CloseAllWindows();
            Player.Instance.SetGold(gold);
            // Wood is restored as a delta, adding the snapshot minus the current value: a snapshot
            // of 1000 with 1500 held now adds -500.
            Player.Instance.UpdateSource(0, wood - Player.Instance.Wood, 0, 0);
            // Donation props and today's gold count are set to zero rather than to snapshots,
            // since the tech test adds props and donates gold once.
            Player.Instance.PropMgr.SetProp(LegionCfg.LegionDonationPropSid, 0);
            Player.Instance.DailyState.SetState(DailyStateEnum.LEGION_DONATION_GOLD_COUNT_OF_TODAY, 0);
            game.RunFrames(2);
            this.UnRegistAllCmd();
        }

        void NoExceptionsLogged()
        {
            // Only entries logged after the construction-time count are checked, so earlier tests'
            // errors do not fail this one.
            game.NotLogged(logs, "Exception", "Error");
        }

        // The player's donation state as the tech answers end with it: gold donations today, the
        // last prop clear (long enough ago that all are back) and no last donation.
        static void WriteTechState(ByteArray b, byte goldToday)
        {
            // With ServerUTC at 1,000,000 the last prop clear is written as 900,000.
            b.WriteUInt16(0); b.WriteUInt8(goldToday); b.WriteInt32(ServerDateSync.Instance.ServerUTC - 100000);
            b.WriteInt32(0); b.WriteUInt8(0); b.WriteInt32(0); b.WriteUInt8(0);
        }

        // Joins a legion (the menu asks for its military awards on joining), then opens it from the
        // main screen's legion menu.
        UIWindow OpenLegion(int id)
        {
            // Registered before joining because joining makes the legion menu send the award
            // request; the reply is an empty list: result 0, a zero Int32 and a count of zero
            // awards.
            game.Answer(NetChannels.Legion, RqtGetLegionMilitaryAward.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(0); b.WriteInt16(0); });
            LegionMailChatTests.JoinLegion(game, id);
            // Waiting for the request ensures the join has finished and the award reply is used up
            // before the menu is tapped.
            game.RunUntil(() => replies.OfType<RqtGetLegionMilitaryAward>().Any());
            GameFixture.TapMenu<LegionMenu>();
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is LegionWindow);
            // Two extra frames let the window build its children before callers search them.
            game.RunFrames(2);
            return UIManager.Instance.GetTopWindow();
        }

        [Fact]
        public void Tech_DonationsRaiseThePointsAndTheTreeLevelsUpATech()
        {
            // Each test joins a different legion id.
            UIWindow legion = OpenLegion(601);
            // The server makes the player the legion's marshal, who may level its techs up.
            game.Push(NetChannels.LegionJBack, b => { b.WriteUInt8(4); b.WriteInt32(Player.Instance.UserID); b.WriteInt32(30001); });
            // Waits until the pushed post change reaches the player's own member info.
            game.RunUntil(() => Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue == LegionPost.Value.Marshal);
            // Five donation props for the prop donation below to spend.
            Player.Instance.PropMgr.UpdateProp(LegionCfg.LegionDonationPropSid, 5);

            // Finances, their details, the technology: 150 points, tech 1 at level 1, tech 2 at 0.
            GameFixture.Click(legion, "CaiWuButton");
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is LegionPropertyDetailsWindow);
            game.RunFrames(2);
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "detailBtn");
            game.RunFrames(2);
            // Tech info reply: result 0, 150 points, 2 techs as sid and level pairs (1, 1) and (2,
            // 0), then the donation state with no gold donated today.
            game.Answer(NetChannels.Legion, RqtGetLegionTechInfo.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteInt32(150); b.WriteUInt8(2); b.WriteUInt16(1); b.WriteUInt8(1); b.WriteUInt16(2); b.WriteUInt8(0);
                WriteTechState(b, 0);
            });
            // This click sends the tech info request that the reply above waits for.
            GameFixture.Click(UIManager.Instance.CustomRoot.GetComponentInChildren<LegionGoldPurposePrompt>(), "tecBtn");
            game.RunUntil(() => replies.OfType<RqtGetLegionTechInfo>().Any());
            game.RunFrames(2);
            UIWindow tech = UIManager.Instance.GetTopWindow();
            Assert.IsType<LegionTechMainWindow>(tech);
            Assert.Equal(Language.Trans("##LegionTech_DonatedPropCount", 150), GameFixture.Text(tech, "_uiDonatedCountText"));

            // The five props held are donated: 170 points.
            game.Answer(NetChannels.Legion, RqtLegionTechDonateProp.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(170); WriteTechState(b, 0); });
            // One click donates all held props in a single request.
            GameFixture.Click(tech, "_uiDonationPropButton");
            game.RunUntil(() => replies.OfType<RqtLegionTechDonateProp>().Any());
            ByteArray sent = game.Request(NetChannels.Legion, RqtLegionTechDonateProp.TYPE);
            // The request body is a false flag for a prop donation and the count 5; the gold
            // donation below sends true and the gold cost.
            Assert.Equal(new object[] { false, (ushort)5 }, new object[] { sent.ReadBoolean(), sent.ReadUInt16() });
            Assert.Equal(0, Player.Instance.PropMgr.GetPropCount(LegionCfg.LegionDonationPropSid));
            Assert.Equal(Language.Trans("##LegionTech_DonatedPropCount", 170), GameFixture.Text(tech, "_uiDonatedCountText"));

            // Too little gold: refused here with the gold prompt; enough: 250 points.
            Player.Instance.SetGold(LegionCfg.LegionGoldDonationCost - 1);
            // Gold is one short of the cost here.
            GameFixture.Click(tech, "_uiDonationGoldButton");
            game.RunFrames(5);
            // Still one donation request in total, so the gold donation never went out.
            Assert.Single(replies.OfType<RqtLegionTechDonateProp>());
            // The prompt text takes the gold held and 1 as its arguments.
            Assert.Equal(Language.Trans("##1139", LegionCfg.LegionGoldDonationCost - 1, 1), game.Prompt().Info.text);
            GameFixture.Click(game.Prompt(), "cancelBtn");
            Player.Instance.SetGold(LegionCfg.LegionGoldDonationCost);
            // Gold equals the cost exactly, so paying it leaves the 0 asserted below; the reply
            // reports 250 points and one gold donation today.
            game.Answer(NetChannels.Legion, RqtLegionTechDonateProp.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(0); b.WriteInt32(250); WriteTechState(b, 1); });
            GameFixture.Click(tech, "_uiDonationGoldButton");
            // Two requests: the earlier prop donation plus this gold one.
            game.RunUntil(() => replies.OfType<RqtLegionTechDonateProp>().Count() == 2);
            sent = game.Request(NetChannels.Legion, RqtLegionTechDonateProp.TYPE);
            Assert.Equal(new object[] { true, (ushort)LegionCfg.LegionGoldDonationCost }, new object[] { sent.ReadBoolean(), sent.ReadUInt16() });
            Assert.Equal(0, Player.Instance.Gold);
            Assert.Equal(Language.Trans("##LegionTech_DonatedPropCount", 250), GameFixture.Text(tech, "_uiDonatedCountText"));

            // The tree: tech 1 at 1/3, tech 2 open at 0/3, tech 3 (after tech 2) still locked.
            GameFixture.Click(tech, "_uiTechIcon");
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is LegionTechTreeWindow);
            game.RunFrames(2);
            // Only nodes with a Position are placed in the tree; the others are skipped.
            LegionTechNode[] nodes = UIManager.Instance.GetTopWindow().GetComponentsInChildren<LegionTechNode>().Where(n => n.Position != null).ToArray();
            // Name and level per node, ordered by sid; locked tech 3 has an empty level text,
            // leaving only the trailing space.
            Assert.Equal(new[] { "军团领地 1/3", "免费令 0/3", "军团坚守 " },
                nodes.OrderBy(n => n.Tech.Sid).Select(n => GameFixture.Text(n, "_uiName") + " " + GameFixture.Text(n, "_uiLevel")));

            // Tech 1's level-up, 200 points at level 1: it goes out and the prompt redraws at level 2.
            nodes.Single(n => n.Tech.Sid == 1).GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            LegionTechLevelUpPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<LegionTechLevelUpPrompt>();
            // The prompt shows tech 1's current bonus and the next level's.
            Assert.Equal(new[] { "军团领地", "+1", "+2" }, new[] { GameFixture.Text(prompt, "_uiTitle"), GameFixture.Text(prompt, "_uiCurrentValue"), GameFixture.Text(prompt, "_uiNextValue") });
            // Reply: result 0, 50 points left (250 minus the 200 spent), then sid 1 and its new
            // level 2.
            game.Answer(NetChannels.Legion, RqtLegionTechLevelUp.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(50); b.WriteUInt16(1); b.WriteUInt8(2); });
            GameFixture.Click(prompt, "_uiLevelUpButton");
            game.RunUntil(() => replies.OfType<RqtLegionTechLevelUp>().Any());
            game.RunFrames(2);
            // The request carries only the tech's sid.
            Assert.Equal(1, game.Request(NetChannels.Legion, RqtLegionTechLevelUp.TYPE).ReadUInt16());
            Assert.Equal(new[] { "+2", "+3" }, new[] { GameFixture.Text(prompt, "_uiCurrentValue"), GameFixture.Text(prompt, "_uiNextValue") });
            // The node found before the level-up now shows level 2, so the tree redraws its
            // existing nodes.
            Assert.Equal("2/3", GameFixture.Text(nodes.Single(n => n.Tech.Sid == 1), "_uiLevel"));

            // Level 3 needs 300 points, 50 are left: refused here.
            GameFixture.Click(prompt, "_uiLevelUpButton");
            // Five frames give the client time to send a request; the single-request check below
            // shows it did not.
            game.RunFrames(5);
            Assert.Single(replies.OfType<RqtLegionTechLevelUp>());
            // The refusal is shown as tip ##1136 under the hint root, not as a prompt.
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => GameFixture.Text(tip, "m_infoText") == Language.Trans("##1136"));
            NoExceptionsLogged();
        }

        [Fact]
        public void Tech_TappingTheMissingPointsOfALevelUpLeadsToTheDonations()
        {
            OpenLegion(603);
            // The legion menu's technology: 150 points, tech 1 at level 1, tech 2 at 0; no gold
            // donated today and every donation prop back.
            game.Answer(NetChannels.Legion, RqtGetLegionTechInfo.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteInt32(150); b.WriteUInt8(2); b.WriteUInt16(1); b.WriteUInt8(1); b.WriteUInt16(2); b.WriteUInt8(0);
                WriteTechState(b, 0);
            });
            // Opens the tech window directly with the player's own legion; the reply above is
            // registered first because opening sends the info request.
            UIWindow tech = UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTechMainWindow, Player.Instance.LegionMgr.Self);
            game.RunUntil(() => replies.OfType<RqtGetLegionTechInfo>().Any());
            game.RunFrames(2);

            // The tree, tech 1's level-up: its 200 points are missing; the row's button leads to donating.
            GameFixture.Click(tech, "_uiTechIcon");
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is LegionTechTreeWindow);
            game.RunFrames(2);
            // Tech 1's node in the tree; invoking its button opens the level-up prompt.
            UIManager.Instance.GetTopWindow().GetComponentsInChildren<LegionTechNode>().Single(n => n.Position != null && n.Tech.Sid == 1).GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            LegionTechLevelUpPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<LegionTechLevelUpPrompt>();
            // Only one condition row shows its button; with 150 points against the 200 needed,
            // that row's button is clicked.
            GameFixture.Click(prompt.GetComponentsInChildren<ConditionItem>().Single(i => i.transform.Find("button").gameObject.activeSelf), "button");
            game.RunFrames(2);
            // The click closes the prompt and the tree, leaving the tech window on top.
            Assert.Null(UIManager.Instance.CustomRoot.GetComponentInChildren<LegionTechLevelUpPrompt>());
            Assert.IsType<LegionTechMainWindow>(UIManager.Instance.GetTopWindow());
            NoExceptionsLogged();
        }

        // An award as the server lists it: sid, id, completion time, the player who won it.
        static void WriteAward(ByteArray b, short sid, int id, int seconds, string player)
        {
            // The completion time is set relative to server time, so seconds of 3600 puts it one
            // hour ahead.
            b.WriteInt16(sid); b.WriteInt32(id); b.WriteInt32(ServerDateSync.Instance.ServerUTC + seconds); b.WriteUTF8(player);
        }

        [Fact]
        public void MilitaryAwards_OpeningOneGivesItsAwardAndRemovesItsRow()
        {
            UIWindow legion = OpenLegion(602);
            // Reply: result 0, 500, then three awards, Ann (sid 1, 3600 s), Bob (sid 2, 7200 s)
            // and Cy (sid 3, 1800 s).
            game.Answer(NetChannels.Legion, RqtGetLegionMilitaryAward.TYPE, b =>
            {
                b.WriteUInt8(0); b.WriteInt32(500); b.WriteInt16(3);
                WriteAward(b, 1, 71, 3600, "Ann"); WriteAward(b, 2, 72, 7200, "Bob"); WriteAward(b, 3, 73, 1800, "Cy");
            });
            GameFixture.Click(legion, "LevelButton");
            // Two requests: the first was sent on joining, the second by this click.
            game.RunUntil(() => replies.OfType<RqtGetLegionMilitaryAward>().Count() == 2);
            game.RunFrames(2);
            UIWindow window = UIManager.Instance.GetTopWindow();
            Assert.IsType<LegionMilitaryAwardWindow>(window);
            Func<MilitaryAwardtItem[]> rows = () => window.GetComponentsInChildren<MilitaryAwardtItem>();
            // Rows come out as Bob, Ann, Cy, which matches completion times 7200, 3600 and 1800 s
            // latest first rather than the listed order.
            Assert.Equal(new[] { "银质军功箱", "铜质军功箱", "金质军功箱" }, rows().Select(r => GameFixture.Text(r, "nameTxt")));
            Assert.Equal("Bob为军团立下大功，全体成员获得银质军功箱", GameFixture.Text(rows()[0], "desTxt"));
            Assert.Equal("开启", GameFixture.Text(rows()[0], "gainOrClearBtn/Text"));
            // tipObj stays hidden while there are rows.
            Assert.False(window.transform.Find("tipObj").gameObject.activeSelf);

            // Bob's award opened: 500 wood, and its row goes.
            game.Answer(NetChannels.Legion, RqtOpenMilitaryReward.TYPE, b => { b.WriteUInt8(0); b.WriteUInt16(1); b.WriteInt32(0x0004); b.WriteInt32(500); });
            // The open reply carries result 0, an entry count of 1 and the amount 500, which is
            // what the wood rises by.
            GameFixture.Click(rows()[0], "gainOrClearBtn");
            game.RunUntil(() => replies.OfType<RqtOpenMilitaryReward>().Any());
            game.RunFrames(2);
            // The request carries the award id, Bob's 72.
            Assert.Equal(72, game.Request(NetChannels.Legion, RqtOpenMilitaryReward.TYPE).ReadInt32());
            Assert.Equal(wood + 500, Player.Instance.Wood);
            // Bob's row is gone, so Ann's is now first.
            Assert.Equal(new[] { "铜质军功箱", "金质军功箱" }, rows().Select(r => GameFixture.Text(r, "nameTxt")));

            // Ann's refused: it stays.
            game.Answer(NetChannels.Legion, RqtOpenMilitaryReward.TYPE, b => b.WriteUInt8(1));
            // Result 1 refuses the open, so Ann's row stays and the list is unchanged.
            GameFixture.Click(rows()[0], "gainOrClearBtn");
            game.RunUntil(() => replies.OfType<RqtOpenMilitaryReward>().Count() == 2);
            game.RunFrames(2);
            Assert.Equal(new[] { "铜质军功箱", "金质军功箱" }, rows().Select(r => GameFixture.Text(r, "nameTxt")));
            NoExceptionsLogged();
        }
    }
}
