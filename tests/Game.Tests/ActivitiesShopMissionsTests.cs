/*
 * Drives the client's missions, payment, market, rankings, login activities, VIP, time missions,
 * time-limited activities and roulette end to end. Each test sets the bytes that come back for a
 * request with game.Answer, starts the request directly or through the real UI control, then waits
 * with RunUntil or RunFrames for the effect on Player.Instance or on the windows. Answers are
 * written field by field with ByteArray, so helpers such as LoadMarket, WriteDiscountMarket,
 * WritePage and WriteRankEntry must keep the exact order the client's readers consume. xUnit runs
 * the Game collection one test at a time, but the tests share Player.Instance and the other
 * singletons. So each test saves the gold, resources, windows or mission state it touches and puts
 * them back in finally, and unregisters any Listener it made so it stops recording.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Missions, activities, shop, payment, VIP and rankings: each job from the request the
    /// player's button sends to its effect, with the test playing the server.
    /// </summary>
    [Collection("Game")]
    public class ActivitiesShopMissionsTests
    {
        /// <summary>
        /// The fixture that runs frames, holds the registered answers and collects Logs; several
        /// tests note Logs.Count at their start and inspect only the lines after it, so output from
        /// earlier tests cannot fail them.
        /// </summary>
        readonly GameFixture game;

        public ActivitiesShopMissionsTests(GameFixture game)
        {
            this.game = game;
        }

        // Keeps the arguments of the commands it is registered for.
        sealed class Listener : ICmdReceiver
        {
            /// <summary>
            /// The args of each call in arrival order; tests read Got[0][0] for the first argument
            /// of the first broadcast, or scan every entry for request objects.
            /// </summary>
            public readonly List<object[]> Got = new List<object[]>();

            public Listener(string cmd)
            {
                // Registration happens in the constructor, so every test that makes a Listener
                // calls UnRegistAllCmd in finally; otherwise the registration outlives the test.
                this.RegistCmd(cmd);
            }

            public void HandlerCmd(string cmd, params object[] args)
            {
                // cmd is not checked; since each Listener registers a single command, Got holds
                // only that command's calls.
                Got.Add(args);
            }
        }

        static void Code(ByteArray data, byte code = 0)
        {
            // Writes the leading result byte of an answer. Every call here keeps the default 0,
            // the code the tests treat as accepted; refusals come from registering no answer,
            // which the refusal tests detect as a non-zero Code.
            data.WriteUInt8(code);
        }

        // A mission block with the start mission alone, not yet done.
        static void ResetMissions()
        {
            // One entry is written, sid 301 with progress 0, so GetMissions yields exactly that
            // mission, which is what CompleteStartMission asserts before it proceeds.
            Player.Instance.MissionMgr.ReadMission(GameFixture.Bytes(d => { d.WriteInt16(0); d.WriteUInt8(1); d.WriteUInt16(301); d.WriteInt32(0); }));
        }

        // The start mission's progress as the server sends it when the mission starts: done.
        void CompleteStartMission()
        {
            // The reset comes first so the Single() calls below cannot trip on a mission left
            // behind by an earlier test.
            ResetMissions();
            Assert.Equal(301, Player.Instance.MissionMgr.GetMissions().Single().Sid);
            // The answer echoes sid 301 with progress 1; the wait on IsCompleted below is what
            // confirms that this reply completes the mission.
            game.Answer(NetChannels.Mission, RqtGetNewMission.TYPE, d => { Code(d); d.WriteUInt16(301); d.WriteInt32(1); });
            new RqtGetNewMission(301).Exec();
            game.RunUntil(() => Player.Instance.MissionMgr.GetMissions().Single().IsCompleted);
        }

        [Fact]
        public void MainMission_ProgressFromServerThenClaim_GrantsTheAwardAndStartsTheNext()
        {
            // Saved before anything runs, so finally can restore the gold whatever the assertions
            // do; LoginMissions then puts back the login's mission block for the other tests.
            int gold = Player.Instance.Gold;
            try
            {
                CompleteStartMission();
                // The main screen's task bar shows the main mission done (icon2); tapped, it claims it.
                MainSceneTaskBar bar = MainScene.Instance.GetComponentInChildren<MainSceneTaskBar>();
                Assert.True(bar.transform.Find("icon2").gameObject.activeSelf);
                Assert.Equal("领取开启征程的奖励", bar.transform.Find("uiTaskMessage").GetComponent<UnityEngine.UI.Text>().text);
                game.Answer(NetChannels.Mission, RqtReciveMissionAward.TYPE, d => Code(d));
                bar.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                // A successful claim replaces 301 with 1001, so the sid of the single mission
                // switches. The bar redraws later, which is why icon1 gets its own wait.
                game.RunUntil(() => Player.Instance.MissionMgr.GetMissions().Single().Sid == 1001);
                // Then the next one, not done (icon1).
                game.RunUntil(() => bar.transform.Find("icon1").gameObject.activeSelf);
                Assert.Equal("完成城池建设的目标", bar.transform.Find("uiTaskMessage").GetComponent<UnityEngine.UI.Text>().text);

                // Checked after both waits, so the 100 gold from 301's award has been applied by
                // then.
                Assert.Equal(gold + 100, Player.Instance.Gold);
                Assert.False(Player.Instance.MissionMgr.GetMissions().Single().IsCompleted);
            }
            finally
            {
                Player.Instance.SetGold(gold);
                game.LoginMissions();
            }
        }

        [Fact]
        public void MissionWindow_TheRecommendedMissionsClaimButtonGrantsItsAwardAndShowsTheNextsAward()
        {
            int gold = Player.Instance.Gold;
            // Only lines logged after this index are checked for exceptions at the end of the
            // test.
            int logStart = game.Logs.Count;
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.MissionWindow);
            try
            {
                CompleteStartMission();
                game.RunFrames(2);
                RecoMissionItem reco = window.GetComponentInChildren<MissionPanel>().transform.Find("m_recoMission").GetComponent<RecoMissionItem>();
                game.Answer(NetChannels.Mission, RqtReciveMissionAward.TYPE, d => Code(d));
                GameFixture.Click(reco, "m_reciveBtn");
                // After the claim the recommended slot holds 1001, so its award list and icon are
                // checked against the next mission, not the claimed one.
                game.RunUntil(() => reco.RecoMission.Sid == 1001);
                game.RunFrames(2);
                Assert.Equal(gold + 100, Player.Instance.Gold);
                // Exactly one award entry, so the entries shown for 301 are not left in the
                // rebuilt list.
                Assert.Equal(1, reco.transform.Find("m_awardScroll").GetComponent<UnityEngine.UI.ScrollRect>().content.childCount);
                Assert.Equal("Mission_Icon_1001", reco.transform.Find("m_icon").GetComponent<UnityEngine.UI.Image>().sprite.name);

                // Mission 1001 done: its claim grants its award too.
                game.Answer(NetChannels.Mission, RqtGetNewMission.TYPE, d => { Code(d); d.WriteUInt16(1001); d.WriteInt32(1); });
                new RqtGetNewMission(1001).Exec();
                game.RunUntil(() => reco.RecoMission.IsCompleted);
                game.Answer(NetChannels.Mission, RqtReciveMissionAward.TYPE, d => Code(d));
                GameFixture.Click(reco, "m_reciveBtn");
                // Each of the two claims grants 100, so the second claim shows up as gold reaching
                // the saved amount plus 200.
                game.RunUntil(() => Player.Instance.Gold == gold + 200);
                game.RunFrames(2);
                // Once 1001 is claimed, no mission with that sid remains; the test does not check
                // what takes its place.
                Assert.DoesNotContain(Player.Instance.MissionMgr.GetMissions(), m => m.Sid == 1001);
                Assert.DoesNotContain(game.Logs.Skip(logStart), l => l.StartsWith("Exception"));
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.MissionWindow);
                Player.Instance.SetGold(gold);
                game.LoginMissions();
            }
        }

        [Fact]
        public void MainMission_RefusedClaim_KeepsTheMissionAndGrantsNothing()
        {
            int gold = Player.Instance.Gold;
            try
            {
                CompleteStartMission();
                // The claim is built directly from the completed mission, and no game.Answer
                // precedes it, so the reply refuses the claim.
                RqtReciveMissionAward claim = new RqtReciveMissionAward(Player.Instance.MissionMgr.GetMissions().Single());
                claim.Exec();
                // Code stays 0 until the reply arrives, so a non-zero Code marks the refusal. The
                // two extra frames let any late handler act before gold and sid are checked.
                game.RunUntil(() => claim.Code != 0);
                game.RunFrames(2);

                Assert.Equal(gold, Player.Instance.Gold);
                Assert.Equal(301, Player.Instance.MissionMgr.GetMissions().Single().Sid);
            }
            finally
            {
                game.LoginMissions();
            }
        }

        [Fact]
        public void MainMission_AClaimRefusedFromTheTaskBarCanBeTappedAgain()
        {
            int gold = Player.Instance.Gold;
            try
            {
                CompleteStartMission();
                MainSceneTaskBar bar = MainScene.Instance.GetComponentInChildren<MainSceneTaskBar>();
                // Records every network request the client sends, so both tapped claims can be
                // seen as RqtReciveMissionAward objects in a[0].
                Listener sent = new Listener(MyNetRequester.CMD_NETWORK_REQUEST);
                try
                {
                    // Refused by the server (the stand-in answers an unset request with an error).
                    bar.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                    // Waiting on the request's own Code, not on gold, tells the refused attempt
                    // apart from the accepted one that follows.
                    game.RunUntil(() => sent.Got.Any(a => a[0] is RqtReciveMissionAward claim && claim.Code != 0));
                    game.RunFrames(2);

                    game.Answer(NetChannels.Mission, RqtReciveMissionAward.TYPE, d => Code(d));
                    bar.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                    game.RunUntil(() => Player.Instance.MissionMgr.GetMissions().Single().Sid == 1001);
                    // Exactly two claims: one per tap, with no extra claim sent after the refusal.
                    Assert.Equal(2, sent.Got.Count(a => a[0] is RqtReciveMissionAward));
                    Assert.Equal(gold + 100, Player.Instance.Gold);
                    // The claim's effect plays to its end, when the bar takes taps again.
                    game.RunUntil(() => bar.transform.Find("animObj").GetComponent<Animator>() == null);
                }
                finally
                {
                    sent.UnRegistAllCmd();
                }
            }
            finally
            {
                Player.Instance.SetGold(gold);
                game.LoginMissions();
            }
        }

        static void StoreAnswers(string json)
        {
            // Delivers the JSON through Unity's SendMessage to the NativeSDKManager object's
            // NativeMessage handler. The tests send result false for an unpaid purchase, and
            // result true with payId, original and signature for a paid one.
            NativeSDKManager.Instance.gameObject.SendMessage("NativeMessage", json);
        }

        [Fact]
        public void Pay_TheStoreAnswersUnpaid_NothingIsGrantedNorSentToTheServer()
        {
            int gold = Player.Instance.Gold;
            // Counts log lines naming NetPayGooglePay before the purchase; an equal count
            // afterwards shows the client made no server request.
            int sent = game.Logs.Count(l => l.Contains("NetPayGooglePay"));

            // The gold pack's buy button: the store is asked and, off a device, never answers.
            Player.Instance.PayGroup.Pay(1);
            game.RunFrames(5);
            // The store's answer for a purchase not paid.
            StoreAnswers("{\"type\":\"GooglePay\",\"result\":false}");
            game.RunFrames(5);

            Assert.Equal(gold, Player.Instance.Gold);
            Assert.Equal(sent, game.Logs.Count(l => l.Contains("NetPayGooglePay")));
            // The unpaid answer surfaces as a tip under HintRoot whose text is the translation of
            // key ##3192.
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<UnityEngine.UI.Text>().text == Language.Trans("##3192"));
        }

        [Fact]
        public void Pay_StorePaidAndServerDelivers_SetsTheGoldOnlyOnTheServersAnswer()
        {
            int gold = Player.Instance.Gold;
            Listener completed = new Listener("Pay_Complete");
            try
            {
                // The int32 after the code is the gold total the reply carries, the saved gold
                // plus 60, followed by a boolean the test leaves false. The assert below expects
                // the gold to be set to this value.
                game.Answer(NetChannels.GooglePay, NetPayGooglePay.TYPE, d => { Code(d); d.WriteInt32(gold + 60); d.WriteBoolean(false); });
                StoreAnswers("{\"type\":\"GooglePay\",\"result\":true,\"payId\":1,\"original\":\"order-1\",\"signature\":\"sig\"}");
                // Checked right after the store's answer and before any frame runs, so gold must
                // not change until the server's reply is handled.
                Assert.Equal(gold, Player.Instance.Gold);
                game.RunUntil(() => completed.Got.Count > 0);
                // Pay_Complete's first argument is the payId from the store JSON, as a ushort.
                Assert.Equal((ushort)1, completed.Got[0][0]);

                Assert.Equal(gold + 60, Player.Instance.Gold);
                // PayResidual holds purchases still waiting for the server's answer; once the
                // server has answered, it is empty.
                Assert.Equal(0, LocalUserData.Instance.GetPlayerJsonData("PayResidual").Count);
            }
            finally
            {
                completed.UnRegistAllCmd();
                Player.Instance.SetGold(gold);
            }
        }

        [Fact]
        public void Pay_ServerRefusesThePurchase_GrantsNothingAndDoesNotSendItAgain()
        {
            int gold = Player.Instance.Gold;
            // No answer is registered for NetPayGooglePay here, so the server's reply is a
            // refusal.
            StoreAnswers("{\"type\":\"GooglePay\",\"result\":true,\"payId\":1,\"original\":\"order-2\",\"signature\":\"sig\"}");
            // Kept until the server has answered, so a new login would send it again.
            Assert.Equal(1, LocalUserData.Instance.GetPlayerJsonData("PayResidual").Count);
            // The pending entry is removed after the refusal too, so it is not sent again; gold is
            // then checked to be unchanged.
            game.RunUntil(() => LocalUserData.Instance.GetPlayerJsonData("PayResidual").Count == 0);
            game.RunFrames(2);

            Assert.Equal(gold, Player.Instance.Gold);
        }

        // One goods of the market: 1000 wood for 50 gold (group 1, full price).
        void LoadMarket()
        {
            // Listens for Market_Init, so the helper returns only once the goods list is loaded,
            // and then unregisters the listener.
            Listener init = new Listener("Market_Init");
            game.Answer(NetChannels.Market, RqtMarket.TYPE, d =>
            {
                Code(d);
                // One goods: sid 7, group 1, 1000 wood, a zero uint16, then a coin price of 50 and
                // 100 for full price. The test below reads it back with GetGoods(1).
                d.WriteInt16(1);
                d.WriteUInt16(7); d.WriteUInt8(1); d.WriteInt8((sbyte)GoodsType.WOOD); d.WriteInt32(1000);
                d.WriteUInt16(0); d.WriteInt8((sbyte)GoodsPriceType.COIN); d.WriteInt32(50); d.WriteInt8(100);
            });
            new RqtMarket().Exec();
            game.RunUntil(() => init.Got.Count > 0);
            init.UnRegistAllCmd();
        }

        [Fact]
        public void Market_BuyGoods_PaysThePriceAndGrantsTheGoodsOnTheServersYes()
        {
            Player p = Player.Instance;
            // All four resources are saved because SetSource in finally resets them together.
            int gold = p.Gold, wood = p.Wood, iron = p.Iron, silver = p.Silver;
            LoadMarket();
            Goods goods = p.Market.GetGoods(1).Single();
            try
            {
                // The buy button of the goods' window, for two of them.
                game.Answer(NetChannels.Market, RqtBuyGoods.TYPE, d => Code(d));
                // Two units at 50 gold and 1000 wood each: 100 gold spent and 2000 wood granted.
                // The wait is on wood, so the reply has been applied before gold is checked.
                new RqtBuyGoods(goods, 2).Exec();
                game.RunUntil(() => p.Wood != wood);

                Assert.Equal(gold - 100, p.Gold);
                Assert.Equal(wood + 2000, p.Wood);
            }
            finally
            {
                p.SetSource(gold, wood, iron, silver);
            }
        }

        [Fact]
        public void Market_RefusedBuy_NeitherPaysNorGrants()
        {
            Player p = Player.Instance;
            int gold = p.Gold, wood = p.Wood;
            LoadMarket();
            RqtBuyGoods buy = new RqtBuyGoods(p.Market.GetGoods(1).Single(), 1);
            // No answer is registered, so the purchase is refused and Code turns non-zero; neither
            // gold nor wood may change.
            buy.Exec();
            game.RunUntil(() => buy.Code != 0);

            Assert.Equal(gold, p.Gold);
            Assert.Equal(wood, p.Wood);
        }

        // The discount market after refreshCount refreshes: 500 wood at 50% of 30 gold.
        static void WriteDiscountMarket(ByteArray d, sbyte refreshCount)
        {
            // After the code come the refresh count, then one goods (sid 9, a zero byte, 500
            // wood), a zero uint16, a coin price of 30, 50 for the discount, and a final sbyte 0.
            Code(d); d.WriteInt8(refreshCount); d.WriteUInt8(1);
            d.WriteUInt16(9); d.WriteUInt8(0); d.WriteInt8((sbyte)GoodsType.WOOD); d.WriteInt32(500);
            d.WriteUInt16(0); d.WriteInt8((sbyte)GoodsPriceType.COIN); d.WriteInt32(30); d.WriteInt8(50); d.WriteInt8(0);
        }

        [Fact]
        public void DiscountMarket_RefreshCostsByTheCountAndADiscountGoodsSellsOut()
        {
            Player p = Player.Instance;
            int gold = p.Gold, wood = p.Wood, iron = p.Iron, silver = p.Silver;
            try
            {
                game.Answer(NetChannels.DiscountMarket, RqtDiscountMarket.TYPE, d => WriteDiscountMarket(d, 1));
                new RqtDiscountMarket().Exec();
                game.RunUntil(() => p.Market.RefreshTimes == 1);
                // Prices 0, 20, 50 by count; the last one stays past the list.
                Assert.Equal(20, p.Market.GetRefreshCoin());

                // The refresh button: paid at the count before it.
                game.Answer(NetChannels.DiscountMarket, RqtRefreshDiscountMarket.TYPE, d => WriteDiscountMarket(d, 5));
                new RqtRefreshDiscountMarket().Exec();
                game.RunUntil(() => p.Market.RefreshTimes == 5);
                // The refresh is charged 20, the price at count 1, even though the reply raised
                // the count to 5.
                Assert.Equal(gold - 20, p.Gold);
                // A count of 5 lies beyond the three listed prices, so the last one, 50, applies.
                Assert.Equal(50, p.Market.GetRefreshCoin());

                // The single goods from the discount reply, cast to DiscountGoods so the test can
                // wait on its SellOut flag.
                DiscountGoods goods = (DiscountGoods)p.Market.GetGoods(0).Single();
                game.Answer(NetChannels.DiscountMarket, RqtBuyDiscountGoods.TYPE, d => Code(d));
                new RqtBuyDiscountGoods(goods).Exec();
                game.RunUntil(() => goods.SellOut);
                // 50% of 30 is 15 gold, taken on top of the 20 already paid for the refresh.
                Assert.Equal(gold - 20 - 15, p.Gold);
                Assert.Equal(wood + 500, p.Wood);
            }
            finally
            {
                p.SetSource(gold, wood, iron, silver);
            }
        }

        [Fact]
        public void MarketWindow_TheDiscountPagesBuyButtonBuysTheGoodAndShowsItSoldOut()
        {
            Player p = Player.Instance;
            int gold = p.Gold, wood = p.Wood, iron = p.Iron, silver = p.Silver;
            int logStart = game.Logs.Count;
            // The market opens on its discount page, which asks for the discount goods.
            game.Answer(NetChannels.DiscountMarket, RqtDiscountMarket.TYPE, d => WriteDiscountMarket(d, 0));
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow);
            try
            {
                // Waits until the window has built exactly one discount item, one for each goods
                // in the reply.
                game.RunUntil(() => window.GetComponentsInChildren<GoodsDiscountItem>().Length == 1);
                GoodsDiscountItem item = window.GetComponentInChildren<GoodsDiscountItem>();
                game.Answer(NetChannels.DiscountMarket, RqtBuyDiscountGoods.TYPE, d => Code(d));
                GameFixture.Click(item, "m_buyButton");
                game.RunUntil(() => p.Wood == wood + 500);
                game.RunFrames(2);

                // Only the 15 gold discount price is taken, since this test makes no refresh.
                Assert.Equal(gold - 15, p.Gold);
                // Once sold out, the buy button's text becomes the translation of ##1215.
                Assert.Equal(Language.Trans("##1215"), item.transform.Find("m_buyButton").GetComponent<Core.UIButton>().Text);
                Assert.DoesNotContain(game.Logs.Skip(logStart), l => l.StartsWith("Exception"));
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.MarketWindow);
                p.SetSource(gold, wood, iron, silver);
            }
        }

        [Fact]
        public void MarketWindow_EmptyGoodsListsAreAskedForOnce()
        {
            // The server has no goods on either page.
            Player.Instance.Market.Reset();
            // The log index is taken after Reset, so only the requests sent by opening the window
            // and clicking the tab are counted.
            int logStart = game.Logs.Count;
            game.Answer(NetChannels.DiscountMarket, RqtDiscountMarket.TYPE, d => { Code(d); d.WriteInt8(0); d.WriteUInt8(0); });
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow);
            try
            {
                // RefreshUTC turns positive once the empty discount reply has been handled, even
                // though it holds no goods.
                game.RunUntil(() => Player.Instance.Market.RefreshUTC > 0);
                game.Answer(NetChannels.Market, RqtMarket.TYPE, d => { Code(d); d.WriteInt16(0); });
                // Clicks m_buttonGroup/1, the market's second tab, which sends the RqtMarket
                // request the wait below looks for.
                GameFixture.Click(window.GetComponentInChildren<MarketPanel>(), "m_buttonGroup/1");
                game.RunUntil(() => game.Logs.Skip(logStart).Any(l => l.Contains("Code: 0 , At Class:RqtMarket")));
                // Ten more frames give the panels time to ask again; the two Single checks then
                // show that each empty list led to exactly one request.
                game.RunFrames(10);
                Assert.Single(game.Logs.Skip(logStart), l => l.Contains("class is : RqtDiscountMarket"));
                Assert.Single(game.Logs.Skip(logStart), l => l.Contains("class is : RqtMarket"));
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.MarketWindow);
                Player.Instance.Market.Reset();
            }
        }

        static void WriteRankEntry(ByteArray d, string name)
        {
            // A personal board's entry: id, value, rank, name, head.
            d.WriteInt32(20001); d.WriteInt32(9000); d.WriteInt32(1); d.WriteUTF8(name); d.WriteUTF8("");
        }

        [Fact]
        public void Rank_Overview_KeepsEachBoardsFirst()
        {
            Listener refreshed = new Listener("Rank_Refresh");
            try
            {
                // As the ranking window asks on opening: one personal board with its first.
                game.Answer(NetChannels.Rank, RqtTotalRank.TYPE, d =>
                {
                    // The int32 is the overview's refresh time, ten minutes past server time,
                    // followed by board 1 with the boolean true and its first entry.
                    Code(d); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600); d.WriteUInt8(1);
                    d.WriteUInt8(1); d.WriteBoolean(true); WriteRankEntry(d, "First");
                });
                new RqtTotalRank().Exec();
                game.RunUntil(() => refreshed.Got.Count > 0);

                // With the boolean true, board 1 appears in GetPairs(true), while GetPairs(false)
                // stays empty.
                IRankData first = Player.Instance.RankMgr.GetPairs(true).Single().Value;
                Assert.Equal("First", first.Name);
                Assert.Empty(Player.Instance.RankMgr.GetPairs(false));
            }
            finally
            {
                refreshed.UnRegistAllCmd();
            }
        }

        [Fact]
        public void RankList_OpenedForABoard_AsksForItsPageAndShowsARowPerEntry()
        {
            game.Answer(NetChannels.Rank, RqtRankByType.TYPE, d =>
            {
                // Board 1, with my rank 5 (checked through GetMyRank(1)), then 100, then two
                // entries named A and B.
                Code(d); d.WriteUInt8(1); d.WriteInt32(5); d.WriteInt32(100); d.WriteUInt8(2);
                WriteRankEntry(d, "A"); WriteRankEntry(d, "B");
            });
            // The board id is passed to the window as a ushort argument.
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.RankListWindow, (ushort)1);
            try
            {
                Transform rows = window.transform.Find("content");
                // Three children under content for two entries: one more than the RankItem rows,
                // which the name check counts on their own.
                game.RunUntil(() => rows.childCount == 3);

                Assert.Equal(5, Player.Instance.RankMgr.GetMyRank(1));
                Assert.Equal(new[] { "A", "B" }, rows.GetComponentsInChildren<RankItem>().Select(r => r.RankData.Name));
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.RankListWindow);
            }
        }

        [Fact]
        public void RankList_ABoardOpenedAgainFromTheCache_ShowsEachRowOnce()
        {
            // Rankings from the prosperity menu, board 3 from its tile; back twice, and again: the
            // overview's new refresh time draws the board from the cache, then from its fresh page.
            string[][] pages = { new[] { "Octavia", "Titus", "Severus" }, new[] { "Titus", "Severus", "Octavia" } };
            try
            {
                // Two rounds with the same board. The second round's reply lists the names in a
                // new order, so a stale or repeated row would break the exact sequence check.
                for (int open = 0; open < 2; open++)
                {
                    string[] names = pages[open];
                    game.Answer(NetChannels.Rank, RqtTotalRank.TYPE, d =>
                    {
                        Code(d); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600 + open); d.WriteUInt8(1);
                        d.WriteUInt8(3); d.WriteBoolean(true); WriteRankEntry(d, names[0]);
                    });
                    MainScene.Instance.GetComponentInChildren<ProsperityMenu>().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                    UIWindow ranks = UIManager.Instance.GetTopWindow();
                    RankTypeItem tile = null;
                    // The tile is found by its first name, which is this round's names[0], so the
                    // wait ends only once this round's overview is shown.
                    game.RunUntil(() => (tile = ranks.GetComponentsInChildren<RankTypeItem>().FirstOrDefault(t => t.transform.Find("firstName").GetComponent<UIText>().text == names[0])) != null);
                    game.Answer(NetChannels.Rank, RqtRankByType.TYPE, d =>
                    {
                        Code(d); d.WriteUInt8(3); d.WriteInt32(1); d.WriteInt32(9000); d.WriteUInt8(3);
                        foreach (string name in names) WriteRankEntry(d, name);
                    });
                    tile.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                    UIWindow list = UIManager.Instance.GetTopWindow();
                    // The page held before the tap. Waiting until GetPage(3) returns a different
                    // object means the fresh page has replaced the cached one.
                    RankDataPage cached = Player.Instance.RankMgr.GetPage(3);
                    game.RunUntil(() => Player.Instance.RankMgr.GetPage(3) != cached);
                    game.RunFrames(2);

                    // Checks exact order and count: every name appears once, in the fresh page's
                    // order.
                    Assert.Equal(names, list.transform.Find("content").GetComponentsInChildren<RankItem>().Select(r => r.transform.Find("nameTxt").GetComponent<UIText>().text));
                    // Both back buttons close the list and the rankings window, so the next round
                    // starts from the main scene's menu.
                    GameFixture.Click(list, "backButton");
                    GameFixture.Click(ranks, "backButton");
                    game.RunFrames(1);
                }
            }
            finally
            {
                UIManager.Instance.CloseAllWindows();
            }
        }

        // The login's common activities: six entries of sid 1 (the login-days activity), the
        // first open with no day claimed.
        internal static void ReadLoginActivities()
        {
            Player.Instance.CommonActivityMgr.ReadByte(GameFixture.Bytes(d =>
            {
                // Every entry is sid 1 followed by an open flag; only the first is open, and only
                // it is followed by the zero byte.
                for (int i = 0; i < CommonActivityManager.LOGIN_COUNT; i++)
                {
                    d.WriteUInt8(1);
                    d.WriteBoolean(i == 0);
                    if (i == 0)
                    {
                        d.WriteUInt8(0);
                    }
                }
            }));
        }

        [Fact]
        public void CommonActivities_TheLoginsClosedActivitiesAreNotKept()
        {
            // As the server's login sent them: the login-days one open, five closed.
            Assert.Single(Player.Instance.CommonActivityMgr.Activities);
            Assert.NotNull(Player.Instance.CommonActivityMgr.GetActivity<TotalLogin>());
        }

        [Fact]
        public void LoginDays_ClaimTheReachedDay_GrantsItsAwardOnce()
        {
            Player p = Player.Instance;
            int gold = p.Gold;
            // Set to one signed day before the activities are read, so the first target is
            // claimable and CanRecived is true.
            p.MainState.SetState(MainStateEnum.SIGN_COUNT, 1);
            ReadLoginActivities();
            try
            {
                TotalLogin login = p.CommonActivityMgr.GetActivity<TotalLogin>();
                Assert.True(login.CanRecived);

                // The day's claim button.
                game.Answer(NetChannels.CommonActivity, RqtGetTotalLogin.TYPE, d => Code(d));
                // Claims Targets[0]; its state turning Recived marks the reply as applied.
                new RqtGetTotalLogin(login.Targets[0]).Exec();
                game.RunUntil(() => login.Targets[0].State == ActivityItemState.Recived);

                Assert.Equal(gold + 100, p.Gold);
                // With the only reached day claimed, nothing is left to claim.
                Assert.False(login.CanRecived);
            }
            finally
            {
                // The sign count goes back to 0 and the activities are read again, so later tests
                // see the login block with no day claimed.
                p.MainState.SetState(MainStateEnum.SIGN_COUNT, 0);
                ReadLoginActivities();
                p.SetGold(gold);
            }
        }

        // The VIP block of the login (level, points, end of activation).
        static void ReadVip(byte level, int point, int endDate)
        {
            // The finally blocks call it with an end of 0 and level 0 to leave VIP inactive.
            Player.Instance.VIPMgr.BytesRead(GameFixture.Bytes(d => { d.WriteUInt8(level); d.WriteInt32(point); d.WriteInt32(endDate); }));
        }

        void UseProp(ushort sid)
        {
            // One of the prop is given first so GetProp can return it; HadProp turning false shows
            // the use was applied.
            Player.Instance.PropMgr.UpdateProp(sid, 1);
            game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, d => Code(d));
            new RqtUseProp(Player.Instance.PropMgr.GetProp(sid)).Exec();
            game.RunUntil(() => !Player.Instance.PropMgr.HadProp(sid));
        }

        [Fact]
        public void Vip_PointsPropLevelsUpAndTimePropActivatesTheLevelsProperty()
        {
            VIPManager vip = Player.Instance.VIPMgr;
            try
            {
                // 250 points: level 0 needs 100, level 1 needs 200, so level 1 with 150 left.
                ReadVip(0, 150, 0);
                // 1101 adds the 100 points that take the 150 read above to 250.
                UseProp(1101);
                Assert.Equal(1, vip.Level);
                Assert.Equal(150, vip.Point);

                // No property while not active; the time prop starts an hour.
                Assert.Equal(0m, Player.Instance.Property.GetValue((StatusPropertyType)39));
                UseProp(1102);
                game.RunFrames(2);
                Assert.True(vip.IsActiving());
                // The status property cast from 39 reads 0 while inactive and 10 once activated;
                // the finally recomputes status properties after the VIP reset so this value does
                // not stay.
                Assert.Equal(10m, Player.Instance.Property.GetValue((StatusPropertyType)39));
            }
            finally
            {
                ReadVip(0, 0, 0);
                Player.Instance.UpdateStatusProperty(true);
            }
        }

        [Fact]
        public void VipWindow_TheActivateButtonUsesTheTimePropAndTheWindowShowsTheActivation()
        {
            int logStart = game.Logs.Count;
            // The time prop the quick-use list should offer.
            Player.Instance.PropMgr.UpdateProp(1102, 1);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.VIPWindow);
            try
            {
                game.RunFrames(2);
                // The remaining-time text is empty while VIP is not active.
                Assert.Equal("", window.transform.Find("m_activeRemaining").GetComponent<UnityEngine.UI.Text>().text);

                // The activate button lists the VIP time props; the held one is used.
                GameFixture.Click(window, "ActiveButton");
                game.RunFrames(2);
                // The quick-use window opened by the button must list exactly one PropQuickItem,
                // the held 1102.
                PropQuickItem item = UIManager.Instance.GetTopWindow().transform.Find("m_loopScroll").GetComponent<LoopListController>().GetItemComponent<PropQuickItem>().Single();
                game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, d => Code(d));
                GameFixture.Click(item, "m_button");
                game.RunUntil(() => Player.Instance.VIPMgr.IsActiving());
                game.RunFrames(2);

                Assert.False(Player.Instance.PropMgr.HadProp(1102));
                Assert.NotEqual("", window.transform.Find("m_activeRemaining").GetComponent<UnityEngine.UI.Text>().text);
                // The last level's dot shows what the top level gives.
                window.transform.Find("m_pointGroup").GetChild(2).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                // Tapping the last dot must not log an exception; no other effect of the tap is
                // checked.
                Assert.DoesNotContain(game.Logs.Skip(logStart), l => l.StartsWith("Exception"));
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropQuickUseWindow);
                UIManager.Instance.CloseWindow(WINDOW_DEF.VIPWindow);
                ReadVip(0, 0, 0);
                Player.Instance.UpdateStatusProperty(true);
            }
        }

        [Fact]
        public void Vip_TheActivationEndsOnTheFirstTickPastItsEnd()
        {
            Listener disabled = new Listener("VIP_DISABLE");
            try
            {
                // Active with an end one second away, so the manager's tick must pass it during
                // the wait.
                ReadVip(1, 0, ServerDateSync.Instance.ServerUTC + 1);
                Assert.True(Player.Instance.VIPMgr.IsActiving());
                game.RunUntil(() => disabled.Got.Count > 0, 300);

                Assert.False(Player.Instance.VIPMgr.IsActiving());
                // The end clears EndDate to 0 as well as the active state.
                Assert.Equal(0, Player.Instance.VIPMgr.EndDate);
            }
            finally
            {
                disabled.UnRegistAllCmd();
                ReadVip(0, 0, 0);
            }
        }

        [Fact]
        public void Vip_ThePlayerInfoShowsTheTimeLeftThenNotActiveOnceItEnds()
        {
            // Two seconds of activation left: the head menu's player info counts them down.
            ReadVip(1, 0, ServerDateSync.Instance.ServerUTC + 2);
            try
            {
                GameFixture.TapMenu<HeadMenu>();
                game.RunFrames(2);
                UnityEngine.UI.Text left = UIManager.Instance.WindowRoot.GetComponentInChildren<PlayerInfoView>().transform.Find("_vipSurplusTime").GetComponent<UnityEngine.UI.Text>();
                // While the two seconds last, the text is not the inactive one; the same Text
                // object is read again after the end.
                Assert.NotEqual("未激活", left.text);
                game.RunUntil(() => !Player.Instance.VIPMgr.IsActiving(), 300);
                game.RunFrames(2);
                Assert.Equal("未激活", left.text);
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.PlayerInfoWindow);
                ReadVip(0, 0, 0);
            }
        }

        // A daily time-mission page as the server sends it: its missions, the started one first.
        static void WritePage(ByteArray d, int startedEnd, params ushort[] sids)
        {
            d.WriteInt8(TimeMission.DAILY);
            d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3600);
            // started is 1 when an end time is given; the first sid is then written as the started
            // mission with that end and left out of the list that follows. For example,
            // WritePage(d, 0, 1) writes false, a count of 1 and sid 1.
            int started = startedEnd != 0 ? 1 : 0;
            d.WriteBoolean(started == 1);
            if (started == 1)
            {
                d.WriteUInt16(sids[0]); d.WriteInt32(startedEnd);
            }
            d.WriteInt8((sbyte)(sids.Length - started));
            foreach (ushort sid in sids.Skip(started))
            {
                d.WriteUInt16(sid);
            }
        }

        static void ReadDailyPage(int startedEnd, params ushort[] sids)
        {
            // ReadDailyPage(0) with no sids reads an empty page, which the finally blocks use to
            // clear the daily missions.
            Player.Instance.MissionMgr.TimeRead(GameFixture.Bytes(d => WritePage(d, startedEnd, sids)));
        }

        [Fact]
        public void TimeMission_RefreshStartAndClaim_GrantsTheSilverOnce()
        {
            Player p = Player.Instance;
            int silver = p.Silver;
            try
            {
                // The page's refresh, then the mission's start button: it ends now.
                game.Answer(NetChannels.TimeMission, RqtRefreshTimeMission.Type, d => { Code(d); WritePage(d, 0, 1); });
                new RqtRefreshTimeMission(TimeMission.DAILY, false).Exec();
                // The refreshed page holds one mission and nothing started, so CurrentMission is
                // null.
                game.RunUntil(() => p.MissionMgr.GetTimePage(TimeMission.DAILY).Missions.Count == 1);
                TimeMissionPage page = p.MissionMgr.GetTimePage(TimeMission.DAILY);
                Assert.Null(page.CurrentMission);

                // The begin reply's int32 is the end time, set to the current server time, so the
                // mission has already ended and GetRecived turns true.
                game.Answer(NetChannels.TimeMission, RqtBeginMission.TYPE, d => { Code(d); d.WriteInt32(ServerDateSync.Instance.ServerUTC); });
                new RqtBeginMission(page.Missions[0]).Exec();
                game.RunUntil(() => page.CurrentMission != null);
                Assert.True(p.MissionMgr.GetRecived(TimeMission.DAILY));

                // The claim button.
                game.Answer(NetChannels.TimeMission, RqtReciveAward.TYPE, d => Code(d));
                new RqtReciveAward(page.CurrentMission).Exec();
                // A claim removes the mission from the page; silver rises by 100, and the page no
                // longer reports a claimable mission.
                game.RunUntil(() => page.Missions.Count == 0);

                Assert.Equal(silver + 100, p.Silver);
                Assert.False(p.MissionMgr.GetRecived(TimeMission.DAILY));
            }
            finally
            {
                // Only silver is restored; gold, wood and iron are passed through with their
                // current values.
                p.SetSource(p.Gold, p.Wood, p.Iron, silver);
                ReadDailyPage(0);
            }
        }

        [Fact]
        public void TimeMission_NotYetEnded_IsNotClaimable()
        {
            // Started, with an end ten minutes ahead: a current mission exists, but GetRecived is
            // false.
            ReadDailyPage(ServerDateSync.Instance.ServerUTC + 600, 1);
            try
            {
                Assert.NotNull(Player.Instance.MissionMgr.GetTimePage(TimeMission.DAILY).CurrentMission);
                Assert.False(Player.Instance.MissionMgr.GetRecived(TimeMission.DAILY));
            }
            finally
            {
                ReadDailyPage(0);
            }
        }

        [Fact]
        public void TimeMission_TheRefreshBeforeItIsDue_OffersTheRefreshItemNotTheMoveItem()
        {
            // The daily page, its refresh an hour away; the tasks menu, the daily tab, the refresh.
            ReadDailyPage(0);
            GameFixture.TapMenu<TaskMenu>();
            UIWindow window = UIManager.Instance.GetTopWindow();
            try
            {
                game.RunFrames(2);
                GameFixture.Click(window, "btngroup/1");
                GameFixture.Click(window.GetComponentInChildren<TimeMissionPanel>(), "RefreshButton");
                UIWindow prompt = UIManager.Instance.GetTopWindow();
                Assert.Equal(new[] { "任务刷新令", "可立即刷新日常、军团与VIP任务的任务列表。" }, new[] { prompt.transform.Find("prop_name").GetComponent<UnityEngine.UI.Text>().text, prompt.transform.Find("prop_detailed").GetComponent<UnityEngine.UI.Text>().text });
            }
            finally
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropBuyOrUseWindow);
                UIManager.Instance.CloseWindow(WINDOW_DEF.MissionWindow);
            }
        }

        [Fact]
        public void TimeLimitActivities_TheListAsked_KeepsWhichAreOpen()
        {
            Listener got = new Listener("Activity_TimeLimit_Get");
            try
            {
                // As the time-limited activities window asks on opening.
                game.Answer(NetChannels.TimeLimitActivity, NetGetTimeLimitData.TYPE, d =>
                {
                    // One activity, sid 1, open, ending in ten minutes; sid 2 is not in the list,
                    // so its state reads false.
                    Code(d); d.WriteUInt8(1); d.WriteUInt16(1); d.WriteBoolean(true); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600);
                });
                new NetGetTimeLimitData(0).Exec();
                game.RunUntil(() => got.Got.Count > 0);

                // Activity_TimeLimit_Get passes the parsed list as its first argument.
                Assert.Single((List<TimeLimitData>)got.Got[0][0]);
                Assert.True(Player.Instance.FixedActivityMgr.GetState(1));
                Assert.False(Player.Instance.FixedActivityMgr.GetState(2));
            }
            finally
            {
                got.UnRegistAllCmd();
            }
        }

        [Fact]
        public void Gambling_APaidDrawSpendsItsChipsAndGrantsThePrizeWhenTheWheelStops()
        {
            int gold = Player.Instance.Gold;
            Listener prize = new Listener("Get_RouletteSID");
            try
            {
                // The casino's info on opening: 100 chips, the roulette at 10 a draw, no free draw.
                game.Answer(NetChannels.Gambling, RqtGetGamblingInfo.TYPE, d =>
                {
                    Code(d); d.WriteInt32(100); d.WriteUInt8((byte)GamblingType.IN_ROULETTE);
                    d.WriteInt16(10); d.WriteInt16(90); d.WriteUInt8(0); d.WriteBoolean(false);
                });
                new RqtGetGamblingInfo(false).Exec();
                // The 100 chips from the reply mark it as handled.
                game.RunUntil(() => GamblingManager.Instance.GetGamblingCion() == 100);

                // The draw button: prize 1 is 100 gold.
                game.Answer(NetChannels.Gambling, RqtGamblingRouletteDraw.TYPE, d =>
                {
                    // The draw reply starts with the 90 chips left after a 10-chip draw, which
                    // GetGamblingCion then reports.
                    Code(d); d.WriteInt32(90); d.WriteUInt8(0); d.WriteUInt8(1); d.WriteInt32(0x0002); d.WriteInt32(100);
                });
                new RqtGamblingRouletteDraw(false, false).Exec();
                // Get_RouletteSID fires before the prize is applied, so the chips have already
                // dropped to 90 while gold is still unchanged.
                game.RunUntil(() => prize.Got.Count > 0);
                Assert.Equal(90, GamblingManager.Instance.GetGamblingCion());
                Assert.Equal(gold, Player.Instance.Gold);

                // The 100 gold arrives only later, when the wheel stops.
                game.RunUntil(() => Player.Instance.Gold == gold + 100, 400);
            }
            finally
            {
                prize.UnRegistAllCmd();
                Player.Instance.SetGold(gold);
            }
        }
    }
}
