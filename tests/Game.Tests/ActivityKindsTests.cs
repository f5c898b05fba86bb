/*
 * Drives each activity kind through the shared GameFixture end to end. A test queues the server's
 * answer with game.Answer before the action that sends the request, then loads the activity's data
 * in one of two ways: it runs the activity's login request again, or it reads a hand-built login
 * block into CommonActivityMgr through Login. It then opens the page and checks texts, button
 * states and gold. A claim is awaited by RunUntil on the gold it adds, and store purchases are
 * made by sending a NativeMessage JSON to the native SDK object. Each test instance snapshots the
 * log count, gold and three main states and restores them in Dispose, while the fixed-activity
 * tests clear that manager in finally blocks.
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
    /// The activity kinds with a page and a table row, each as the server sends it (the login's
    /// request for it, or the login's block), opened from the activity window (the first recharge
    /// from its main screen button, the fixed activity from its time-limited row): what the page
    /// shows, its claim, save or buy, and one that is refused.
    /// </summary>
    [Collection("Game")]
    public class ActivityKindsTests : IDisposable
    {
        readonly GameFixture game;
        /// <summary>
        /// Log count when the test starts; the log checks below Skip this many lines, so only what
        /// this test logged is searched.
        /// </summary>
        readonly int logs;
        readonly int gold;
        /// <summary>
        /// Values of the StateKeys main states at the start, index for index, written back in
        /// Dispose; SIGN_COUNT is among them because the seven-days test sets it.
        /// </summary>
        readonly int[] states;
        static readonly int[] StateKeys = { MainStateEnum.SIGN_COUNT, 144, 127 };

        /// <summary>
        /// xunit builds one instance per test, so this snapshot is taken fresh before every test,
        /// while the fixture itself is shared through the Game collection, whose tests xunit does
        /// not run in parallel.
        /// </summary>
        public ActivityKindsTests(GameFixture game)
        {
            this.game = game;
            logs = game.Logs.Count;
            gold = Player.Instance.Gold;
            states = StateKeys.Select(k => Player.Instance.MainState.GetState(k)).ToArray();
        }

        /// <summary>
        /// Closes the windows, gives back the login's activities, the main states, the gold.
        /// </summary>
        public void Dispose()
        {
            // Windows are closed before the data is put back, so no page of this test is still
            // open while the login's activities are read again.
            UIManager.Instance.CloseAllWindows();
            ActivitiesShopMissionsTests.ReadLoginActivities();
            // The states are restored by position, so StateKeys and states must keep the same
            // length and order.
            for (int i = 0; i < StateKeys.Length; i++)
            {
                Player.Instance.MainState.SetState(StateKeys[i], states[i]);
            }
            Player.Instance.SetGold(gold);
            // Two frames let the restored data settle before the next test starts.
            game.RunFrames(2);
        }

        /// <summary>
        /// Called as the last step of each test, after its final waits, so the log check sees
        /// everything the test's work produced.
        /// </summary>
        void NoExceptions()
        {
            game.NotLogged(logs, "Exception", "Error");
        }

        static bool Shown(Component owner, string path)
        {
            // activeSelf is the object's own flag, so a child that is switched on under a hidden
            // parent still counts as shown.
            return owner.transform.Find(path).gameObject.activeSelf;
        }

        // The login's block of common activities with this kind's entry first, the others closed.
        static void Login(byte sid, Action<ByteArray> write)
        {
            // The loop starts at 1 because write has just filled the first entry; each remaining
            // slot gets sid 1 and false, so the block holds LOGIN_COUNT entries in all.
            Player.Instance.CommonActivityMgr.ReadByte(GameFixture.Bytes(d =>
            {
                d.WriteUInt8(sid);
                write(d);
                for (int i = 1; i < CommonActivityManager.LOGIN_COUNT; i++)
                {
                    d.WriteUInt8(1);
                    d.WriteBoolean(false);
                }
            }));
        }

        // The store answers the purchase of payId paid and the server delivers it.
        void Paid(ushort payId)
        {
            // The gold is read at call time and written into the delivery answer, which is queued
            // before the message because the message is what starts the purchase.
            int now = Player.Instance.Gold;
            game.Answer(NetChannels.GooglePay, NetPayGooglePay.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(now); d.WriteBoolean(false); });
            // The order string ends with payId, so purchases of different payIds carry different
            // orders.
            NativeSDKManager.Instance.gameObject.SendMessage("NativeMessage",
                "{\"type\":\"GooglePay\",\"result\":true,\"payId\":" + payId + ",\"original\":\"order-43-" + payId + "\",\"signature\":\"sig\"}");
        }

        // The task row of the page whose description is desc.
        static ActivityTaskItem Row(Component page, string desc)
        {
            // Single throws when no row or more than one row has this description, so a missing or
            // duplicated row fails the test.
            return page.GetComponentsInChildren<ActivityTaskItem>().Single(r => GameFixture.Text(r, "m_desc") == desc);
        }

        [Fact]
        public void LimitUpgrade_TheReachedLevelsAwardIsClaimedAndTheNextIsNotDue()
        {
            // The login's request answered on: nothing claimed, the city hall at level 1.
            game.Answer(NetChannels.CommonActivity, RqtGetLimitUpgrade.TYPE, d => { d.WriteUInt8(0); d.WriteBoolean(true); d.WriteUInt8(0); d.WriteInt8(1); });
            // The login's request is run again so that the answer queued above is the one it
            // reads; RunUntil then waits until the manager holds the activity.
            new RqtGetLimitUpgrade(LimitUpgrade.ActivitySid).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<LimitUpgrade>() != null);

            LimitUpgradePanel page = ActivityPagesTests.OpenPage<LimitUpgradePanel>(game);
            ActivityTaskItem reached = Row(page, "市政府达到1级"), next = Row(page, "市政府达到5级");
            // The level 1 read from the answer gives 1/1 on the reached row and 1/5 on the next,
            // so only the first one can be claimed.
            Assert.Equal(new[] { "1/1", "1/5" }, new[] { GameFixture.Text(reached, "m_progressTxt"), GameFixture.Text(next, "m_progressTxt") });
            // A row that is not yet due shows its go button instead of its claim button.
            Assert.False(Shown(next, "m_reciveBtn"));
            Assert.True(Shown(next, "m_goBtn"));

            game.Answer(NetChannels.CommonActivity, RqtGetLimitUpgradeAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(reached, "m_reciveBtn");
            // The award raises gold by 100, so this wait ends only once the claim's answer has
            // been handled.
            game.RunUntil(() => Player.Instance.Gold == gold + 100);
            // Reads the claim request this test sent; its first 16-bit value must be 4300.
            Assert.Equal(4300, game.Request(NetChannels.CommonActivity, RqtGetLimitUpgradeAward.TYPE).ReadUInt16());
            // After the claim, the row shows its tip.
            Assert.True(Shown(reached, "m_tip"));
            NoExceptions();
        }

        [Fact]
        public void FirstRecharge_ClaimableOnlyOncePaid_ThenItsAwardArrives()
        {
            // The login's request answered: not paid yet.
            game.Answer(NetChannels.CommonActivity, RqtGetFirstRecharge.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(0); });
            new RqtGetFirstRecharge(FirstRecharge.ActivitySid).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<FirstRecharge>() != null);

            // Invoking onClick directly bypasses pointer raycasts, and the two frames that follow
            // let the window open.
            MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnFirstRecharge").GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            // The page is taken from whichever window is now on top.
            FirstRechargeActivityPanel page = UIManager.Instance.GetTopWindow().GetComponentInChildren<FirstRechargeActivityPanel>();
            Assert.Equal("首次充值任意金额，即可领取超值首充礼包。", GameFixture.Text(page, "m_desc"));
            Assert.True(Shown(page, "m_goBtn"));
            Assert.False(Shown(page, "m_reciveBtn"));
            // The banner links its hero.
            GameFixture.Click(page, "m_bannerBtn");
            game.RunFrames(2);
            // IsType returns the typed window, which is closed so that the later checks run on the
            // recharge page again.
            Assert.IsType<HeroPreviewWindow>(UIManager.Instance.GetTopWindow()).Close();
            game.RunFrames(2);

            // Before the payment the go button was shown; once it is delivered, the claim button
            // must take its place.
            Paid(1);
            game.RunUntil(() => Shown(page, "m_reciveBtn"));
            Assert.False(Shown(page, "m_goBtn"));
            game.Answer(NetChannels.CommonActivity, RqtGetFirstRechargeAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(page, "m_reciveBtn");
            game.RunUntil(() => Player.Instance.Gold == gold + 100);
            // After the claim, the button keeps showing with its text changed, and the main screen
            // button is hidden.
            Assert.Equal("已领取", page.transform.Find("m_reciveBtn").GetComponent<UIButton>().Text);
            Assert.False(Shown(MainScene.Instance, "uiUiContainer/ActivityGroup/btnFirstRecharge"));
            NoExceptions();
        }

        [Fact]
        public void TotalRecharge_TheReachedSumsAwardIsClaimedTheHigherIsNotDueAndTheBannerLinksItsEquipment()
        {
            // The login's request answered on: 0.99 recharged, nothing claimed.
            game.Answer(NetChannels.CommonActivity, RqtGetTotalRecharge.TYPE, d => { d.WriteUInt8(0); d.WriteBoolean(true); d.WriteInt32(99); d.WriteUInt8(0); });
            new RqtGetTotalRecharge(TotalRecharge.ActivitySid).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<TotalRecharge>() != null);

            TotalRechargePanel page = ActivityPagesTests.OpenPage<TotalRechargePanel>(game);
            ActivityTaskItem[] rows = page.GetComponentsInChildren<ActivityTaskItem>();
            // Rows come in hierarchy order, so index 0 is the 0.99 row that has been reached and
            // index 1 the 9.99 row that has not.
            Assert.Equal(new[] { "0.99/0.99", "0.99/9.99" }, rows.Select(r => GameFixture.Text(r, "m_progressTxt")));
            Assert.False(Shown(rows[1], "m_reciveBtn"));

            game.Answer(NetChannels.CommonActivity, RqtGetTotalRechargeAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(rows[0], "m_reciveBtn");
            game.RunUntil(() => Player.Instance.Gold == gold + 100);
            Assert.True(Shown(rows[0], "m_tip"));
            // The banner links its equipment.
            GameFixture.Click(page, "m_bannerBtn");
            game.RunFrames(2);
            // The banner opens the equipment preview window, whose name text is checked.
            Assert.Equal("青龙偃月刀 Lv.10", GameFixture.Text(Assert.IsType<EquipPreviewWindow>(UIManager.Instance.GetTopWindow()), "m_name"));
            NoExceptions();
        }

        [Fact]
        public void DayRecharge_TodaysAndTheTotalAwardsAreClaimedAndTomorrowIsNotDue()
        {
            // The login's request answered on: 0.99 recharged on day 1, nothing claimed.
            game.Answer(NetChannels.CommonActivity, RqtGetDayRecharge.TYPE, d =>
            {
                d.WriteUInt8(0); d.WriteBoolean(true);
                d.WriteInt8(1); d.WriteUInt8(1); d.WriteInt32(99);
                d.WriteBoolean(false); d.WriteUInt8(0);
            });
            new RqtGetDayRecharge(DayRecharge.ActivitySid).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<DayRecharge>() != null);

            DayRechargePanel page = ActivityPagesTests.OpenPage<DayRechargePanel>(game);
            // Rows are looked up by description, so the checks do not depend on their order on the
            // page.
            ActivityTaskItem today = Row(page, "第1天充值"), tomorrow = Row(page, "第2天充值"), total = Row(page, "累计1天完成每日充值");
            Assert.Equal(new[] { "0.99/0.99", "1/1" }, new[] { GameFixture.Text(today, "m_progressTxt"), GameFixture.Text(total, "m_progressTxt") });
            Assert.False(Shown(tomorrow, "m_reciveBtn"));
            // Tomorrow's go button is present but not interactable.
            Assert.False(tomorrow.transform.Find("m_goBtn").GetComponent<Button>().interactable);

            game.Answer(NetChannels.CommonActivity, RqtGetDayRechargeAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(today, "m_reciveBtn");
            game.RunUntil(() => Player.Instance.Gold == gold + 100);
            // Today's claim took gold to gold + 100, and the total claim to gold + 300, so the
            // total award is the other 200.
            game.Answer(NetChannels.CommonActivity, RqtGetDayRechargeTotalAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(total, "m_reciveBtn");
            game.RunUntil(() => Player.Instance.Gold == gold + 300);
            Assert.True(Shown(today, "m_tip") && Shown(total, "m_tip"));
            NoExceptions();
        }

        [Fact]
        public void DayAndTotalRecharge_ARefusedLoginRequestIsReadAsRefused()
        {
            // The login's requests for them refused: code 1, nothing more.
            game.Answer(NetChannels.CommonActivity, RqtGetDayRecharge.TYPE, d => d.WriteUInt8(1));
            game.Answer(NetChannels.CommonActivity, RqtGetTotalRecharge.TYPE, d => d.WriteUInt8(1));
            new RqtGetDayRecharge(DayRecharge.ActivitySid).Exec();
            new RqtGetTotalRecharge(TotalRecharge.ActivitySid).Exec();
            // Each request logs a line ending in At Class: and its name; the wait ends once both
            // appear after this test's start, in either order.
            game.RunUntil(() => new[] { "RqtGetDayRecharge", "RqtGetTotalRecharge" }.All(r => game.Logs.Skip(logs).Any(l => l.EndsWith("At Class:" + r))));
            // Two more frames let anything that follows the refusals run before the log check.
            game.RunFrames(2);
            NoExceptions();
        }

        [Fact]
        public void SevenDays_DayOnesTaskIsClaimedForAPointAndDayTwosIsLocked()
        {
            // Logged in once; the login's block: started today, no points, no task done.
            Player.Instance.MainState.SetState(MainStateEnum.SIGN_COUNT, 1);
            Login(5, d =>
            {
                d.WriteBoolean(true); d.WriteInt32(0); d.WriteInt32(0); d.WriteUInt8(0); d.WriteUInt8(0);
                // Two tasks, 4310 and 4311, each written with zero progress and not done.
                d.WriteUInt8(2); d.WriteUInt16(4310); d.WriteInt32(0); d.WriteBoolean(false); d.WriteUInt16(4311); d.WriteInt32(0); d.WriteBoolean(false);
            });

            SevenDaysActivityPanel page = ActivityPagesTests.OpenPage<SevenDaysActivityPanel>(game);
            SevenDaysActivityTaskItem task = page.GetComponentInChildren<SevenDaysActivityTaskItem>();
            Assert.Equal(new[] { "累计登录1天", "1/1" }, new[] { GameFixture.Text(task, "title_Txt"), GameFixture.Text(task, "progress_Txt") });
            game.Answer(NetChannels.CommonActivity, RqtGetSevenDaysAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(task, "m_reciveBtn");
            game.RunUntil(() => Player.Instance.Gold == gold + 100);
            // The claim adds one point, so the total goes from 0 to 1.
            Assert.Equal("当前积分：1", GameFixture.Text(page, "m_finishCount"));

            // Day 2's tab: its task is shown locked.
            page.GetComponentsInChildren<SevenDayRadioBtn>()[1].transform.Find("m_radio").GetComponent<Button>().onClick.Invoke();
            // Looked up again after the tab switch because the page now shows day 2's task; the
            // earlier reference belongs to day 1's.
            task = page.GetComponentInChildren<SevenDaysActivityTaskItem>();
            Assert.Equal(new[] { "累计在线1小时", "0/1" }, new[] { GameFixture.Text(task, "title_Txt"), GameFixture.Text(task, "progress_Txt") });
            Assert.True(Shown(task, "m_lock"));
            // A locked task's go button stays visible but is not interactable.
            Assert.False(task.transform.Find("m_goBtn").GetComponent<Button>().interactable);
            NoExceptions();
        }

        [Fact]
        public void NoobGrowUp_NotBoughtShowsTheTip_BoughtTheReachedLevelsAwardIsClaimed()
        {
            // The login's block: open, not bought, nothing claimed.
            Login(6, d => { d.WriteBoolean(true); d.WriteBoolean(false); d.WriteInt8(0); });
            NoobGrowUpActivityPanel page = ActivityPagesTests.OpenPage<NoobGrowUpActivityPanel>(game);
            UIButton buyButton = page.transform.Find("m_buyBtn").GetComponent<UIButton>();
            // The buy button shows the price and can be pressed while the fund is not bought.
            Assert.Equal("$4.99", buyButton.Text);
            Assert.True(buyButton.interactable);
            NoobGrowUpActivityItem row = page.GetComponentsInChildren<NoobGrowUpActivityItem>().Single(r => GameFixture.Text(r, "m_title") == "市政府达到1级");
            GameFixture.Click(row, "m_goBtn");
            game.RunFrames(2);
            // Contains searches every tip under HintRoot, so tips left over from earlier steps do
            // not matter.
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(), t => GameFixture.Text(t, "m_infoText") == "请先购买成长基金");

            // The buy button asks the store, which answers paid.
            GameFixture.Click(page, "m_buyBtn");
            // The click sends the purchase and Paid answers it right after; the buy button hides
            // once the delivery is read.
            Paid(4300);
            game.RunUntil(() => !Shown(page, "m_buyBtn"));
            // The row is found again, so the claim goes to the row the page holds after the
            // purchase.
            row = page.GetComponentsInChildren<NoobGrowUpActivityItem>().Single(r => GameFixture.Text(r, "m_title") == "市政府达到1级");
            game.Answer(NetChannels.CommonActivity, RqtGetGrowup.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(row, "m_reciveBtn");
            game.RunUntil(() => Player.Instance.Gold == gold + 100);
            // The first 16-bit value of the growth claim request must be 43.
            Assert.Equal(43, game.Request(NetChannels.CommonActivity, RqtGetGrowup.TYPE).ReadUInt16());
            NoExceptions();
        }

        [Fact]
        public void MonthCard_TheRunningCardsDayIsClaimed_TheOtherIsForSale_ItsInfoOpensAndGoesBack()
        {
            // The login's block: the week card runs for 7 days, never claimed.
            Login(13, d => { d.WriteInt8(1); d.WriteUInt16(4314); d.WriteInt64(ServerDateSync.Instance.ServerUTC + 7 * 86400); d.WriteInt32(0); });
            // The card's end time is 7 * 86400 = 604800 seconds past the current server time,
            // which is seven days.
            MonthCardPanel page = ActivityPagesTests.OpenPage<MonthCardPanel>(game);
            MonthCardItem[] cards = page.GetComponentsInChildren<MonthCardItem>();
            // Cards come in hierarchy order: the running one first, the one for sale second.
            Assert.Equal(new[] { "周卡", "月卡" }, cards.Select(c => GameFixture.Text(c, "m_title")));
            Assert.True(Shown(cards[0], "m_recivedBtn"));
            Assert.Equal(new[] { "$4.99", "有效期30天" }, new[] { GameFixture.Text(cards[1], "m_price"), GameFixture.Text(cards[1], "m_residuceTxt") });
            Assert.False(Shown(cards[1], "m_recivedBtn"));
            // The card that is not owned shows its price, its 30-day term and its tip, but no
            // claim button.
            Assert.True(Shown(cards[1], "m_tipObj"));

            // The answer carries today's day number from GetDays, so the claim counts for the
            // current day.
            int today = ServerDateSync.Instance.GetDays();
            game.Answer(NetChannels.CommonActivity, RqtGetMonthCard.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(today); });
            GameFixture.Click(cards[0], "m_recivedBtn");
            game.RunUntil(() => Player.Instance.Gold == gold + 100);

            // The first card's info button opens the info window, and its back button must close
            // it again.
            GameFixture.Click(page.GetComponentInChildren<MonthCardItem>(), "InfoButton");
            game.RunFrames(2);
            MonthCardInfoWindow info = Assert.IsType<MonthCardInfoWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal("特权卡说明", GameFixture.Text(info, "titleText"));
            Assert.StartsWith("购买特权卡后立即生效", GameFixture.Text(info, "m_desc"));
            GameFixture.Click(info, "backButton");
            game.RunFrames(2);
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.MonthCardInfoWindow));
            NoExceptions();
        }

        [Fact]
        public void MonthCard_ARefusedClaimLeavesTheClaimButtonFree()
        {
            // The login's block: the week card runs for 7 days, never claimed; its claim is refused.
            Login(13, d => { d.WriteInt8(1); d.WriteUInt16(4314); d.WriteInt64(ServerDateSync.Instance.ServerUTC + 7 * 86400); d.WriteInt32(0); });
            MonthCardPanel page = ActivityPagesTests.OpenPage<MonthCardPanel>(game);
            // Only the refusal code is sent back.
            game.Answer(NetChannels.CommonActivity, RqtGetMonthCard.TYPE, d => d.WriteUInt8(1));
            GameFixture.Click(page.GetComponentInChildren<MonthCardItem>(), "m_recivedBtn");
            // The wait ends once the refusal is logged; the two frames after it let the page react
            // before the button is checked.
            game.RunUntil(() => game.Logs.Skip(logs).Any(l => l.Contains("At Class:RqtGetMonthCard")));
            game.RunFrames(2);
            // After a refused claim the button can still be pressed.
            Assert.True(page.GetComponentInChildren<MonthCardItem>().transform.Find("m_recivedBtn").GetComponent<Button>().interactable);
            NoExceptions();
        }

        [Fact]
        public void ManageGold_TheTierShowsItsTerms_ASaveBeyondTheGoldIsRefused_ASavedSumComesBackWithItsGain()
        {
            // The login's block: nothing saved.
            Login(4, d => d.WriteUInt8(0));
            ManageGoldActivityPanel page = ActivityPagesTests.OpenPage<ManageGoldActivityPanel>(game);
            ManageGoldActivityItem tier = page.GetComponentInChildren<ManageGoldActivityItem>();
            // The first tier is read for its name, duration and gain.
            Assert.Equal(new[] { "短期理财", "存入时长：1d", "收益：20%" }, new[] { GameFixture.Text(tier, "m_nameTxt"), GameFixture.Text(tier, "m_initTimeTxt"), GameFixture.Text(tier, "m_profixTxt") });

            // The tier's buy window offers 100 to 1000; 1000 is more gold than the player has.
            Player.Instance.SetGold(500);
            GameFixture.Click(tier, "m_buyBtn");
            game.RunFrames(2);
            ManageGoldActivityBuyWindow buy = Assert.IsType<ManageGoldActivityBuyWindow>(UIManager.Instance.GetTopWindow());
            // The maximum is written with a thousands separator.
            Assert.Equal(new[] { "托管下限：100", "托管上限：1,000" }, new[] { GameFixture.Text(buy, "minimum_Text"), GameFixture.Text(buy, "maxValue_Text") });
            // Pressing Sure at the slider's starting amount is refused: gold stays at 500 and the
            // window stays open.
            GameFixture.Click(buy, "SureButton");
            game.RunFrames(2);
            Assert.Equal(500, Player.Instance.Gold);
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.ManageGoldActivityBuyWindow));

            // 100 saved, due at once.
            buy.transform.Find("leve_Slider").GetComponent<Slider>().value = 100;
            // Taken once and used as the saved sum's due time, so it can be claimed at once.
            int now = ServerDateSync.Instance.ServerUTC;
            // Sending 100 saved with due time now mirrors the slider value set above.
            game.Answer(NetChannels.CommonActivity, RqtManageSaveCoin.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(100); d.WriteInt32(now); });
            GameFixture.Click(buy, "SureButton");
            // 500 - 100 = 400: the save takes the sum from gold.
            game.RunUntil(() => Player.Instance.Gold == 400);
            game.RunFrames(2);
            // The tier is looked up again after the save, and its claim button is used.
            tier = page.GetComponentInChildren<ManageGoldActivityItem>();
            game.Answer(NetChannels.CommonActivity, RqtGetManageGold.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(tier, "m_reciveBtn");
            // 400 + 100 saved + 20 gain (20% of 100) = 520.
            game.RunUntil(() => Player.Instance.Gold == 520);
            NoExceptions();
        }

        // Three goods of prop 1101, one a tier: 50, 100 (sold out) and 200 gold, for 1, 5 and 20
        // recharged (in cents); 5 recharged.
        static void WriteDiscountGoods(ByteArray d)
        {
            // Code 0, then the goods count as a 16-bit value.
            d.WriteUInt8(0); d.WriteInt16(3);
            for (int i = 0; i < 3; i++)
            {
                d.WriteUInt16((ushort)(i + 1)); d.WriteUInt8(0); d.WriteInt8((sbyte)GoodsType.PROP); d.WriteInt32(1); d.WriteUInt16(1101);
                d.WriteInt8((sbyte)GoodsPriceType.COIN); d.WriteInt32(new[] { 500, 1000, 2000 }[i]); d.WriteInt8(50);
                // Only the first good (i == 0) gets 2 in its first count field, and only the
                // middle one (i == 1) gets 1 in the last, which makes it the good written as sold
                // out.
                d.WriteUInt16((ushort)(i == 0 ? 2 : 1)); d.WriteInt32(new[] { 100, 500, 2000 }[i]); d.WriteUInt16((ushort)(i == 1 ? 1 : 0));
            }
            // 500 cents recharged, and an end time one day (86400 seconds) after now.
            d.WriteInt32(500); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 86400);
        }

        [Fact]
        public void RechargeDiscount_AskedAtLogin_ABuySpendsItsPriceAndASoldOutGoodIsRefused()
        {
            // The login has already sent this request; the test runs it again so that it reads the
            // goods queued here.
            Assert.Contains(game.Logs, l => l.Contains("class is : GetRechargeDiscountGoods"));
            game.Answer(NetChannels.RechargeActivity, 1, WriteDiscountGoods);
            new GetRechargeDiscountGoods(RechargeDiscount.ActivitySid).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<RechargeDiscount>() != null);

            RechargeDiscountPanel page = ActivityPagesTests.OpenPage<RechargeDiscountPanel>(game);
            // The 500 cents recharged and the lower good's 100 appear as 5 and 1.
            Assert.Equal("累计充值5元/1元", GameFixture.Text(page, "lowerGoodCue"));
            Assert.False(Shown(page, "lowerGoodTip"));
            // The senior good needs 2000 cents: 2000 - 500 = 1500 cents, which appears as 15.
            Assert.Equal("再充值15元可购买", GameFixture.Text(page, "seniorGoodTip/Image/Tip"));

            // Count before the buy, so the wait below checks for an increase of exactly two.
            int props = Player.Instance.PropMgr.GetProp(1101).Count;
            Player.Instance.SetGold(800);
            // The middle good is sold out: pressing it gives a tip and opens no buy window.
            page.transform.Find("intermediateGood").GetComponentInChildren<DiscountPropItem>().GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(), t => GameFixture.Text(t, "m_infoText") == "购买次数已用完");

            page.transform.Find("lowerGood").GetComponentInChildren<DiscountPropItem>().GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            PropUsingWindow buy = Assert.IsType<PropUsingWindow>(UIManager.Instance.GetTopWindow());
            // Two at half price: the buy window shows 200 and the buy takes that.
            GameFixture.Click(buy, "m_addBtn");
            // After one press of the add button the amount is two, and the buy button shows their
            // price of 200.
            Assert.Equal("200", buy.transform.Find("m_useBtn").GetComponent<UIButton>().Text);
            game.Answer(NetChannels.RechargeActivity, 3, d => d.WriteUInt8(0));
            GameFixture.Click(buy, "m_useBtn");
            game.RunUntil(() => Player.Instance.PropMgr.GetProp(1101).Count == props + 2);
            // 800 - 200 = 600: the buy spends exactly the price shown.
            Assert.Equal(600, Player.Instance.Gold);
            // Dispose does not restore props, so the two bought ones are taken back here.
            Player.Instance.PropMgr.UpdateProp(1101, -2);
            NoExceptions();
        }

        [Fact]
        public void RechargeDiscount_ARechargeWhileItsPageIsOpenKeepsOneRowPerGood()
        {
            // The discount goods as the login asks for them, their page open.
            game.Answer(NetChannels.RechargeActivity, 1, WriteDiscountGoods);
            new GetRechargeDiscountGoods(RechargeDiscount.ActivitySid).Exec();
            game.RunUntil(() => Player.Instance.CommonActivityMgr.GetActivity<RechargeDiscount>() != null);
            RechargeDiscountPanel page = ActivityPagesTests.OpenPage<RechargeDiscountPanel>(game);

            // The gold pack recharged: the store paid it and the server delivers it.
            game.Answer(NetChannels.GooglePay, NetPayGooglePay.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteBoolean(false); });
            // The payment is delivered while the page is open, and the test waits until the
            // delivery answer is logged with code 0.
            NativeSDKManager.Instance.gameObject.SendMessage("NativeMessage", "{\"type\":\"GooglePay\",\"result\":true,\"payId\":1,\"original\":\"order-9\",\"signature\":\"sig\"}");
            game.RunUntil(() => game.Logs.Skip(logs).Any(l => l.Contains("Code: 0 , At Class:NetPayGooglePay")));
            game.RunFrames(2);
            // Each of the three good groups must still hold exactly one item after the page reacts
            // to the recharge.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { "lowerGood", "intermediateGood", "seniorGood" }.Select(t => page.transform.Find(t).GetComponentsInChildren<DiscountPropItem>().Length));
            NoExceptions();
        }

        [Fact]
        public void TimeLimit_AnEmptyListShowsNoRowAndIsNotAskedForAgain()
        {
            // The time-limited window asks for the list: no activity today.
            game.Answer(NetChannels.TimeLimitActivity, NetGetTimeLimitData.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(0); });
            // The main screen button opens the time-limited window, which sends the list request.
            MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnWorldEvent").GetComponent<Button>().onClick.Invoke();
            game.RunUntil(() => game.Logs.Skip(logs).Any(l => l.Contains("Code: 0 , At Class:NetGetTimeLimitData")));
            // Past a server second and the banner's 2.5 s page time.
            game.RunFrames(180);
            UIWindow list = Assert.IsType<TimeLimitWindow>(UIManager.Instance.GetTopWindow());
            Assert.Null(list.GetComponentInChildren<TimeLimitItem>());
            // One logged request means the empty list was never asked for again.
            Assert.Single(game.Logs.Skip(logs), l => l.Contains("class is : NetGetTimeLimitData"));
            NoExceptions();
        }

        [Fact]
        public void TimeLimit_AListAskedAgainOnceItsTimeHasPassedReplacesItsBanners()
        {
            // Taken once, so all three queued answers are timed from the same moment.
            int now = ServerDateSync.Instance.ServerUTC;
            try
            {
                // The time-limited window asks for the list: the fixed activity 4300, its time just
                // passed, so the window asks again at the next server second; then its time is three
                // seconds on, and once that passes, it is over.
                game.Answer(NetChannels.TimeLimitActivity, NetGetTimeLimitData.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(1); d.WriteUInt16(4300); d.WriteBoolean(true); d.WriteInt32(now - 1); });
                // Answers are read in the order they were queued: this second one ends three
                // seconds after now.
                game.Answer(NetChannels.TimeLimitActivity, NetGetTimeLimitData.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(1); d.WriteUInt16(4300); d.WriteBoolean(true); d.WriteInt32(now + 3); });
                // The third answer is an empty list, read once the second one's time has passed.
                game.Answer(NetChannels.TimeLimitActivity, NetGetTimeLimitData.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(0); });
                MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnWorldEvent").GetComponent<Button>().onClick.Invoke();
                // Two successful reads mean the first list, already past, was replaced.
                game.RunUntil(() => game.Logs.Skip(logs).Count(l => l.Contains("Code: 0 , At Class:NetGetTimeLimitData")) == 2);
                game.RunFrames(2);

                // One row and one banner, the carousel on its first page.
                UIWindow list = Assert.IsType<TimeLimitWindow>(UIManager.Instance.GetTopWindow());
                // Passing true also counts inactive children, so hidden leftovers from the first
                // list would break Single.
                Assert.Single(list.GetComponentsInChildren<TimeLimitItem>(true));
                Assert.Single(list.GetComponentsInChildren<TimeLimitShowItem>(true));
                Assert.Equal(0, list.GetComponentInChildren<PageLoopController>().CurrentPage);

                // Over: neither row nor banner.
                game.RunUntil(() => game.Logs.Skip(logs).Count(l => l.Contains("Code: 0 , At Class:NetGetTimeLimitData")) == 3);
                // Two frames after the third read let the window drop its row and banner.
                game.RunFrames(2);
                Assert.Empty(list.GetComponentsInChildren<TimeLimitItem>(true));
                Assert.Empty(list.GetComponentsInChildren<TimeLimitShowItem>(true));
                NoExceptions();
            }
            finally
            {
                // Runs even when an assert throws, clearing the fixed activity with an empty
                // block, since Dispose does not.
                Player.Instance.FixedActivityMgr.ReadDatas(GameFixture.Bytes(d => d.WriteUInt8(0)));
            }
        }

        [Fact]
        public void FixedActivity_ItsRowOpensItWithItsPointsAwardsAndTimes()
        {
            int now = ServerDateSync.Instance.ServerUTC;
            try
            {
                // The time-limited window asks for the list: the fixed activity 4300 runs for an hour.
                game.Answer(NetChannels.TimeLimitActivity, NetGetTimeLimitData.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(1); d.WriteUInt16(4300); d.WriteBoolean(true); d.WriteInt32(now + 3600); });
                // The list answer gives the activity an end time one hour (3600 seconds) ahead.
                MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnWorldEvent").GetComponent<Button>().onClick.Invoke();
                UIWindow list = null;
                // The predicate stores the top window in list, so the test can use it after the
                // wait.
                game.RunUntil(() => (list = UIManager.Instance.GetTopWindow()) is TimeLimitWindow && list.GetComponentInChildren<TimeLimitItem>() != null);

                // Its row asks for the details: 30 points, unranked, awards at 10, 50 and 100 points,
                // the first three ranks' awards.
                game.Answer(NetChannels.TimeLimitActivity, 4, d =>
                {
                    // Code, activity 4300, its end time, 30 points, then 0 for the rank.
                    d.WriteUInt8(0); d.WriteUInt16(4300); d.WriteInt32(now + 3600); d.WriteInt32(30); d.WriteInt32(0);
                    d.WriteUInt8(FixedAwardData.PERSONAL); d.WriteInt32(10); d.WriteInt32(50); d.WriteInt32(100);
                    d.WriteUInt16(1); d.WriteUInt16(2); d.WriteUInt16(3);
                    // Seven award entries, the first three non-zero.
                    foreach (ushort award in new ushort[] { 1, 2, 3, 0, 0, 0, 0 }) d.WriteUInt16(award);
                    d.WriteInt32(1000); d.WriteInt32(5000);
                });
                list.GetComponentInChildren<TimeLimitItem>().GetComponent<Button>().onClick.Invoke();
                FixedActivityWindow window = null;
                game.RunUntil(() => (window = UIManager.Instance.GetTopWindow() as FixedActivityWindow) != null);
                // The rank written as 0 is shown as 100+.
                Assert.Equal(new[] { "资源争夺-个人积分赛", "积分：30", "我的排名：100+" }, new[] { GameFixture.Text(window, "titleText"), GameFixture.Text(window, "integralTxt"), GameFixture.Text(window, "myRank") });

                GameFixture.Click(window, "integralBtn");
                game.RunFrames(2);
                IntegralWindow points = Assert.IsType<IntegralWindow>(UIManager.Instance.GetTopWindow());
                // Only two point items are expected, each shown as its description followed by its
                // points.
                Assert.Equal(new[] { "采集1000资源 10", "击败1支叛军 50" }, points.GetComponentsInChildren<IntegralItem>().Select(i => GameFixture.Text(i, "descTxt") + " " + GameFixture.Text(i, "integralTxt")));
                points.Close();

                GameFixture.Click(window, "awardBtn");
                game.RunFrames(2);
                RankAwardWindow awards = Assert.IsType<RankAwardWindow>(UIManager.Instance.GetTopWindow());
                // Only Text components named title are read, so other texts in the window are
                // ignored.
                Assert.Equal(new[] { "第1名", "第2名", "第3名" }, awards.GetComponentsInChildren<Text>().Where(t => t.name == "title").Select(t => t.text));
                awards.Close();

                GameFixture.Click(window, "timeBtn");
                game.RunFrames(2);
                ActivityTimeWindow times = Assert.IsType<ActivityTimeWindow>(UIManager.Instance.GetTopWindow());
                ActivityTimeGroup day = times.GetComponentInChildren<ActivityTimeGroup>();
                ActivityTimeDesc row = day.GetComponentInChildren<ActivityTimeDesc>();
                // The first day group and its first row are checked against the expected weekday,
                // name and time span.
                Assert.Equal(new[] { "每周一", "个人积分赛", "00:00:00 - 02:00:00" }, new[] { GameFixture.Text(day, "m_dayDesc"), GameFixture.Text(row, "nameTxt"), GameFixture.Text(row, "timeTxt") });
                NoExceptions();
            }
            finally
            {
                // Clears the fixed activity here for the same reason as the previous test.
                Player.Instance.FixedActivityMgr.ReadDatas(GameFixture.Bytes(d => d.WriteUInt8(0)));
            }
        }
    }
}
