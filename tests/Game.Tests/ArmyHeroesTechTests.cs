/*
 * Drives the game's army, hero, prop and technology screens through the shared game fixture and
 * checks the player's state afterwards. Each test seeds managers by feeding byte streams to their
 * login readers, queues the server's answer with game.Answer before the click or Exec that sends
 * the request, then lets frames run with RunFrames or RunUntil and asserts on managers and
 * on-screen text. The constructor records gold, the three resources and the log count, and Dispose
 * closes windows, zeroes the props the tests hand out and refeeds empty or unbuilt streams. The
 * tests therefore share Player.Instance without carrying queues, soldiers, gains or buildings into
 * the next one. NoExceptions scans only the log lines added since the constructor ran.
 */
using System;
using System.Linq;
using Core;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Army, heroes, props and technology: research, recruiting, the hospital, the bag, heroes,
    /// the lady, troops and gains, as the player starts them and the server answers. What a test
    /// gives the player comes the way the login brings it (the managers' login readers); Dispose
    /// puts the player back as the login left it.
    /// </summary>
    [Collection("Game")]
    public class ArmyHeroesTechTests : IDisposable
    {
        readonly GameFixture game;
        /// <summary>
        /// Values read at construction; Dispose writes gold and resources back, and logs is the log
        /// index from which NoExceptions and the refusal test search.
        /// </summary>
        readonly int gold, wood, iron, silver, logs;

        /// <summary>
        /// xUnit builds a new instance for each test, so these snapshots are taken just before
        /// every test and restored by its Dispose.
        /// </summary>
        public ArmyHeroesTechTests(GameFixture game)
        {
            this.game = game;
            Player p = Player.Instance;
            gold = p.Gold; wood = p.Wood; iron = p.Iron; silver = p.Silver;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Windows are closed first, so no open window reacts to the managers being emptied
        /// underneath it.
        /// </summary>
        public void Dispose()
        {
            Player p = Player.Instance;
            UIManager.Instance.CloseAllWindows();
            // The props the tests give out: the wood packs, the buff prop, the speed-up and queue
            // props, the experience props and the hero pieces.
            foreach (ushort prop in new ushort[] { 2001, 2101, 2231, 2236, 2301, 2401 })
            {
                p.PropMgr.SetProp(prop, 0);
            }
            // A single zero byte, which each reader below takes as an empty list; Position is
            // rewound after every read so the next reader sees that byte again and not the
            // stream's end.
            ByteArray none = GameFixture.Bytes(d => d.WriteUInt8(0));
            p.TecMgr.UpgradingMgr.BytesRead(none); none.Position = 0;
            p.TecMgr.BytesRead(none); none.Position = 0;
            p.BattalionMgr.RecruitMgr.BytesRead(none); none.Position = 0;
            p.LadyMgr.BytesRead(none); none.Position = 0;
            // The three buildings the tests build are refed with the byte the tests set to 1 put
            // back to 0, each with the leading value the tests use for it.
            p.City.GetFuncBuilding(BuildingType.BuBingYing).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(3); d.WriteUInt8(0); d.WriteUInt8(0); }));
            p.City.GetFuncBuilding(BuildingType.YiYuan).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(2); d.WriteUInt8(0); d.WriteUInt8(0); }));
            p.City.GetFuncBuilding(BuildingType.BingGongChang).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(6); d.WriteUInt8(0); d.WriteUInt8(0); }));
            // Clears the unlocks the recruit test loads, before the login's army is laid down
            // again.
            p.BattalionMgr.UnlockBytesRead(none);
            game.LoginArmy();
            // Hospital and tent state from the treatment, push and tent tests; soldier 101 is
            // zeroed because recruiting and healing credit it.
            p.HospitalMgr.Reset();
            p.TentMgr.Reset();
            p.BattalionMgr.SetSoldier(101, 0);
            // The research-queue gain from the second-queue test, gain 5 from the buff prop and
            // gain 30 from the lady's visit.
            p.BaseGainMgr.RemoveBySid(BaseGain.SID_TECQUEUE_BUFF);
            p.BaseGainMgr.RemoveBySid(5);
            p.BaseGainMgr.RemoveBySid(30);
            p.SetGold(gold);
            p.SetSource(wood, iron, silver);
            // Called after gold, resources and managers are restored, so the recomputed properties
            // reflect the reset technologies and buildings.
            p.UpdateStatusProperty(true);
            game.RunFrames(2);
        }

        void NoExceptions()
        {
            game.NotLogged(logs, "Exception");
        }

        /// <summary>
        /// Replaces the research queue through the login reader with a count of 1 and a single
        /// entry; end is a server UTC time in seconds.
        /// </summary>
        static void QueueResearch(ushort technology, int id, int end)
        {
            // id, end, technology, no help asked, main queue.
            Player.Instance.TecMgr.UpgradingMgr.BytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteInt32(id); d.WriteInt32(end); d.WriteUInt16(technology); d.WriteBoolean(false); d.WriteUInt8(0); }));
        }

        /// <summary>
        /// The window is handed the manager's own technology object, and two frames pass so it is
        /// laid out before a test presses its buttons.
        /// </summary>
        TechnologyInfoWindow OpenTechnology(ushort sid)
        {
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.TechnologyInfoWindow, Player.Instance.TecMgr.GetTechnology(sid));
            game.RunFrames(2);
            return (TechnologyInfoWindow)window;
        }

        [Fact]
        public void Research_StartsInTheInfoWindowPaysItsConditionAndLevelsTheTechnologyWhenItsTimeIsUp()
        {
            TechnologyUpgradingManager queue = Player.Instance.TecMgr.UpgradingMgr;
            int end = ServerDateSync.Instance.ServerUTC + 600;
            // Success, the gold the server reports (unchanged, so no gold is charged), queue id 7
            // and the end time. No wood appears in the answer, so the 1,000 wood drop checked
            // below is taken by the client from the technology's condition.
            game.Answer(NetChannels.Technology, RqtUpgradeTechnology.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold); d.WriteInt32(7); d.WriteInt32(end); });
            OpenTechnology(101).NormalButtonClick();
            game.RunUntil(() => queue.GetInfo(101) != null);

            Assert.Equal(7, queue.GetInfo(101).Id);
            Assert.Equal(end, queue.GetInfo(101).CompleteTime);
            Assert.Equal(wood - 1000, Player.Instance.Wood);

            // The clock passes the end: the client levels it and tells the server.
            game.Answer(NetChannels.Technology, RqtTechnologyCompleteNotify.TYPE, d => d.WriteUInt8(0));
            // Moving the end one second into the past and dispatching "ServerTime" makes the
            // client treat the research as finished without waiting 600 s; its completion request
            // then meets the answer queued above.
            queue.GetInfo(101).CompleteTime = ServerDateSync.Instance.ServerUTC - 1;
            CMDCenter.DispatchCmd("ServerTime");
            game.RunFrames(2);
            Assert.Null(queue.GetInfo(101));
            Assert.Equal(1, Player.Instance.TecMgr.GetTechnology(101).Level);
            // Level 1 of technology 101 is what brings the wood production property to 10.
            Assert.Equal(10m, Player.Instance.Property.GetValue(StatusPropertyType.WoodProduct));
            NoExceptions();
        }

        [Fact]
        public void Research_RefusedByTheServerQueuesNothingAndTakesNothing()
        {
            // No answer is queued here; the test waits for the log line that records code 1 for
            // this request, then checks that nothing was queued or charged.
            OpenTechnology(101).NormalButtonClick();
            game.RunUntil(() => game.Logs.Skip(logs).Any(l => l.Contains("Code: 1 , At Class:RqtUpgradeTechnology")));

            Assert.Equal(0, Player.Instance.TecMgr.UpgradingMgr.GetCount());
            Assert.Equal(wood, Player.Instance.Wood);
            Assert.Equal(gold, Player.Instance.Gold);
        }

        [Fact]
        public void Research_WithTheQueueBusyOffersTheQueuePropInsteadOfStarting()
        {
            // Technology 101 occupies the only queue for 5,000 s, so starting 102 cannot begin
            // research.
            QueueResearch(101, 8, ServerDateSync.Instance.ServerUTC + 5000);
            OpenTechnology(102).NormalButtonClick();
            game.RunFrames(2);

            // 3600 s of research with none of the 3600 s props held: buy one (40 gold) and use it.
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.PropUsingWindow));
            // With no queue prop held, the use button shows the 40 gold price of buying one, and
            // the queue still holds just the one research.
            Assert.Equal("40", UIManager.Instance.GetTopWindow().transform.Find("m_useBtn").GetComponent<UIButton>().Text);
            Assert.Equal(1, Player.Instance.TecMgr.UpgradingMgr.GetCount());
            NoExceptions();
        }

        [Fact]
        public void Research_WithTheQueueBusyAndQueuePropsHeldAsksToUseAsManyAsCoverIt()
        {
            // 3600 s of research with two of the 3600 s props held: one is asked for.
            QueueResearch(101, 8, ServerDateSync.Instance.ServerUTC + 5000);
            // Two held 3600 s props; the window's count field below starts at 1 because one is
            // enough to cover the hour.
            Player.Instance.PropMgr.UpdateProp(2236, 2);
            OpenTechnology(102).NormalButtonClick();
            game.RunFrames(2);

            UIWindow use = Assert.IsType<PropUsingWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal("1", use.transform.Find("m_inputText").GetComponent<InputField>().text);
            NoExceptions();
        }

        [Fact]
        public void SecondQueue_TheOverviewsLockedRowsItemOpensItForASecondResearchAndTheGainsMenuListsIt()
        {
            TechnologyUpgradingManager queue = Player.Instance.TecMgr.UpgradingMgr;
            int end = ServerDateSync.Instance.ServerUTC + 7200;
            QueueResearch(101, 8, ServerDateSync.Instance.ServerUTC + 5000);
            // The overview's locked second research row offers the research-queue item, bought and
            // used: gain 3 for 2 h.
            GameFixture.TapMenu<OverviewHint>();
            ViewStateTransition transition = Overview.Instance.GetComponent<ViewStateTransition>();
            // The overview slides in; its rows are clicked only once the transition reports
            // Entered.
            game.RunUntil(() => transition.State == ViewStateTransition.ViewState.Entered);
            // The row with Index 1 is the locked second research row.
            GameFixture.Click(Overview.Instance.GetComponentsInChildren<TechnologyViewItem>().Single(r => r.Index == 1), "btn");
            game.RunFrames(2);
            PropQuickItem item = Assert.Single(UIManager.Instance.GetTopWindow().GetComponentsInChildren<PropQuickItem>());
            Assert.Equal(2236, item.Prop.Sid);
            // Success, the gold left after the 40 paid, gain 3 and the end time two hours on; the
            // gain is what raises MaxCount to 2.
            game.Answer(NetChannels.PlayerInfo, RqtUsePropByCoin.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold - 40); d.WriteUInt16(3); d.WriteInt32(end); });
            GameFixture.Click(item, "m_buyButotn");
            game.RunUntil(() => queue.MaxCount == 2);
            UIManager.Instance.CloseAllWindows();
            GameFixture.Click(Overview.Instance, "popBtn");
            // The overview is closed and the test waits until it has fully exited before opening
            // the technology window.
            game.RunUntil(() => transition.State == ViewStateTransition.ViewState.Exited);

            // While 101 is researched, 102 (an hour, within the gain's time) starts on the second queue.
            game.Answer(NetChannels.Technology, RqtUpgradeTechnology.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(gold - 40); d.WriteInt32(9); d.WriteInt32(end); });
            OpenTechnology(102).NormalButtonClick();
            game.RunUntil(() => queue.GetInfo(102) != null);
            // QueueID 1 is the second queue; the first still holds 101.
            Assert.Equal(1, queue.GetInfo(102).QueueID);
            UIManager.Instance.CloseAllWindows();

            GameFixture.TapMenu<BaseGainBtn>();
            game.RunFrames(2);
            // The gains menu lists the research-queue gain by its name.
            Assert.Contains("科研队列", UIManager.Instance.WindowRoot.GetComponentsInChildren<BaseGainItem>().Select(i => GameFixture.Text(i, "nameTxt")));
            NoExceptions();
        }

        [Fact]
        public void Research_CancelledThroughThePromptRefundsAndLeavesTheLevel()
        {
            QueueResearch(101, 8, ServerDateSync.Instance.ServerUTC + 5000);
            OpenTechnology(101).CancelButtonClick();
            // The server's figures replace the player's resources: wood goes to the recorded
            // amount plus 500, iron and silver stay as recorded.
            game.Answer(NetChannels.Technology, RqtCancelTechnology.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(wood + 500); d.WriteInt32(iron); d.WriteInt32(silver); });
            // Cancelling asks for confirmation first; the request goes only after the prompt's
            // confirm button.
            GameFixture.Click(game.Prompt(), "confirmBtn");
            game.RunUntil(() => Player.Instance.TecMgr.UpgradingMgr.GetCount() == 0);

            Assert.Equal(0, Player.Instance.TecMgr.GetTechnology(101).Level);
            Assert.Equal(wood + 500, Player.Instance.Wood);
            NoExceptions();
        }

        [Fact]
        public void Arsenal_TappedWithResearchRunningShowsItsTimeAndPrice()
        {
            // The arsenal built, as login brings it, with a research of 10 min 30 s running.
            Player.Instance.City.GetFuncBuilding(BuildingType.BingGongChang).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(6); d.WriteUInt8(1); d.WriteUInt8(0); }));
            // 630 s left; the test checks just the "00:10:" prefix of the time, so a second
            // ticking while the window opens does not matter.
            QueueResearch(101, 8, ServerDateSync.Instance.ServerUTC + 630);
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/BingGongChang").GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.ArsenalWindow));
            game.RunFrames(2);

            // Its bar shows the time left and the gold that speeds it up.
            TechnologyPanel panel = UIManager.Instance.GetTopWindow().GetComponentInChildren<TechnologyPanel>();
            Assert.StartsWith("00:10:", panel.transform.Find("m_progressTxt").GetComponent<UnityEngine.UI.Text>().text);
            // The speed-up button's gold price for the remaining time.
            Assert.Equal("23", panel.transform.Find("m_coinBtn").GetComponent<UIButton>().Text);
            NoExceptions();
        }

        [Fact]
        public void SpeedUp_AResearchWithAPropFromTheSpeedUpWindow()
        {
            TechnologyUpgradingManager queue = Player.Instance.TecMgr.UpgradingMgr;
            int end = ServerDateSync.Instance.ServerUTC + 5000;
            QueueResearch(101, 8, end);
            Player.Instance.PropMgr.UpdateProp(2231, 2);
            UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, queue.GetInfo(101));
            game.RunFrames(2);
            PropQuickItem item = UIManager.Instance.WindowRoot.GetComponentInChildren<PropQuickItem>();
            Assert.Equal(2231, item.Prop.Sid);
            // Success, the end one hour earlier and a false "finished" flag, so the research stays
            // queued.
            game.Answer(NetChannels.Technology, RqtAccelerateTechnologyByProp.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(end - 3600); d.WriteBoolean(false); });
            GameFixture.Click(item, "m_button");
            game.RunUntil(() => queue.GetInfo(101).CompleteTime == end - 3600);

            // Two props held, one used: one left, and the speed-up window stays open.
            Assert.Equal(1, Player.Instance.PropMgr.GetPropCount(2231));
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.AcceleratePropWindow));
            NoExceptions();
        }

        [Fact]
        public void SpeedUp_ThatFinishesTheResearchLevelsItAndClosesTheWindow()
        {
            QueueResearch(101, 8, ServerDateSync.Instance.ServerUTC + 600);
            Player.Instance.PropMgr.UpdateProp(2231, 1);
            UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, Player.Instance.TecMgr.UpgradingMgr.GetInfo(101));
            game.RunFrames(2);
            // A true "finished" flag: the research ends at once, its level is applied and the
            // speed-up window closes itself.
            game.Answer(NetChannels.Technology, RqtAccelerateTechnologyByProp.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(0); d.WriteBoolean(true); });
            GameFixture.Click(UIManager.Instance.WindowRoot.GetComponentInChildren<PropQuickItem>(), "m_button");
            game.RunUntil(() => Player.Instance.TecMgr.UpgradingMgr.GetCount() == 0);
            game.RunFrames(2);

            Assert.Equal(1, Player.Instance.TecMgr.GetTechnology(101).Level);
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.AcceleratePropWindow));
            NoExceptions();
        }

        [Fact]
        public void Recruit_PaysForTheSoldiersAndTheCollectIconBringsThemIntoTheBattalion()
        {
            RecruitInfoManager recruits = Player.Instance.BattalionMgr.RecruitMgr;
            // The infantry barracks built, as login brings it: its first soldier is open.
            Player.Instance.City.GetFuncBuilding(BuildingType.BuBingYing).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(3); d.WriteUInt8(1); d.WriteUInt8(0); }));
            // No unlocks loaded; the built barracks alone makes its first soldier available.
            Player.Instance.BattalionMgr.UnlockBytesRead(GameFixture.Bytes(d => d.WriteUInt8(0)));
            // Recomputes the player's properties with the barracks built, before its window is
            // opened.
            Player.Instance.UpdateStatusProperty(true);
            // Its recruit panel offers the 20 that level 1 recruits at once.
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.InfantryBattalionWindow, (int)InfantryBattalionWindow.PageIndex.ArmyRecruit);
            game.RunFrames(2);
            // The soldier's attack on its page; its info button shows its description and load.
            Assert.Equal("攻击：20", window.GetComponentInChildren<SoldierTrainingView>().transform.Find("Attack").GetComponent<UnityEngine.UI.Text>().text);
            GameFixture.Click(window.GetComponentInChildren<SoldierPicItem>(), "m_infoBtn");
            UIWindow info = UIManager.Instance.GetTopWindow();
            Assert.Equal(new[] { "手持火枪的步兵，攻守均衡，负重较高。", "负重：100" }, new[] { "solder_descrption", "capacity_txt" }.Select(f => info.transform.Find(f).GetComponent<UnityEngine.UI.Text>().text));
            UIManager.Instance.CloseWindow(WINDOW_DEF.SoldierInfoWindow);
            // An end 100 s away; TotalTime is checked below as 100, the span from now to this end.
            int end = ServerDateSync.Instance.ServerUTC + 100;
            game.Answer(NetChannels.Army, RqtRecruitSoldier.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(21); d.WriteInt32(end); });
            GameFixture.Click(window.GetComponentInChildren<SoldierTrainingView>(), "m_Button");
            game.RunUntil(() => recruits.GetRecruitInfo(21) != null);

            // 20 soldiers for 200 wood: 10 wood each.
            Assert.Equal(wood - 200, Player.Instance.Wood);
            Assert.Equal(end, recruits.GetRecruitInfo(21).CompleteTime);
            Assert.Equal(100, recruits.GetRecruitInfo(21).TotalTime);

            // A collect icon instantiated from its resource and tied to the infantry barracks; its
            // click sends the completion request, and it is destroyed once the recruits are taken
            // in.
            SoldierCollectIcon icon = ResourceManager.Instance.InstantiateSync<UnityEngine.GameObject>("SoldierCollectIcon").GetComponent<SoldierCollectIcon>();
            icon.BuildingType = BuildingType.BuBingYing;
            game.Answer(NetChannels.Army, RqtRecruitComplete.TYPE, d => d.WriteUInt8(0));
            icon.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            game.RunUntil(() => recruits.GetRecruitInfo(21) == null);
            UnityEngine.Object.Destroy(icon.gameObject);

            // The 20 recruited are credited to soldier 101 only on collection, after the server
            // confirms.
            Assert.Equal(20, Player.Instance.BattalionMgr.GetSoldierCount(101));
            NoExceptions();
        }

        [Fact]
        public void RecruitCancel_RefundsAndCreditsNoSoldiers()
        {
            RecruitInfoManager recruits = Player.Instance.BattalionMgr.RecruitMgr;
            // id, end, building, soldier, count, a spare byte.
            recruits.BytesRead(GameFixture.Bytes(d => { d.WriteInt8(1); d.WriteInt32(22); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 100); d.WriteUInt16(0); d.WriteUInt16(101); d.WriteInt16(20); d.WriteUInt8(0); }));
            game.Answer(NetChannels.Army, RqtCancelRecruitSoldier.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(wood + 100); d.WriteInt32(iron); d.WriteInt32(silver); });
            // The cancel request runs directly on the recruit record, with no window involved.
            new RqtCancelRecruitSoldier(recruits.GetRecruitInfo(22)).Exec();
            game.RunUntil(() => recruits.GetRecruitInfo(22) == null);

            // A cancelled recruit credits no soldiers, and wood is set to the server's figure.
            Assert.Equal(0, Player.Instance.BattalionMgr.GetSoldierCount(101));
            Assert.Equal(wood + 100, Player.Instance.Wood);
            NoExceptions();
        }

        [Fact]
        public void Treatment_HealsTheWoundedAndTheirTimeUpReturnsThemToTheBattalion()
        {
            HospitalManager hospital = Player.Instance.HospitalMgr;
            // Wounded as the login brings them: one entry, soldier 101, 30 of them.
            hospital.InitBytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteUInt16(101); d.WriteInt32(30); }));
            Player.Instance.City.GetFuncBuilding(BuildingType.YiYuan).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(2); d.WriteUInt8(1); d.WriteUInt8(0); }));
            // The hospital (level 1, 100 beds) opens on its beds, whose sliders choose all 30; the
            // treat button sends them.
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.HospitalWindow, (int)HospitalWindow.PageIndex.Bed);
            game.RunFrames(2);
            Assert.Equal("30/100", window.GetComponentInChildren<HospitalBedPanel>().transform.Find("bedProgressTxt").GetComponent<UnityEngine.UI.Text>().text);
            // Success, treatment id 31 and an end a minute away.
            game.Answer(NetChannels.City, RqtMedicalTroops.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(31); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 60); });
            GameFixture.Click(window.GetComponentInChildren<HospitalBedPanel>(), "treatmentBtn");
            game.RunUntil(() => hospital.HasTreat());

            Assert.Equal(31, hospital.TreatInfo.Id);
            Assert.Equal(30, hospital.TreatInfo.GetCount());
            // All 30 wounded go into treatment, so none are left waiting.
            Assert.Empty(hospital.NeedMedical);
            // 30 healed for 150 wood: 5 wood each.
            Assert.Equal(wood - 150, Player.Instance.Wood);

            game.Answer(NetChannels.City, RqtMedicalCompleteNotify.TYPE, d => d.WriteUInt8(0));
            // The end moved into the past and a tick dispatched: the treatment finishes and the 30
            // soldiers return to the battalion.
            hospital.TreatInfo.CompleteTime = ServerDateSync.Instance.ServerUTC - 1;
            CMDCenter.DispatchCmd("ServerTime");
            game.RunUntil(() => Player.Instance.BattalionMgr.GetSoldierCount(101) == 30);

            Assert.False(hospital.HasTreat());
            NoExceptions();
        }

        [Fact]
        public void HospitalPush_WhileATreatmentRunsTheBedsCountItsSoldiersOnce()
        {
            HospitalManager hospital = Player.Instance.HospitalMgr;
            hospital.InitBytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteUInt16(101); d.WriteInt32(30); }));
            Player.Instance.City.GetFuncBuilding(BuildingType.YiYuan).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(2); d.WriteUInt8(1); d.WriteUInt8(0); }));
            // The beds' treat button sends all 30.
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.HospitalWindow, (int)HospitalWindow.PageIndex.Bed);
            game.RunFrames(2);
            Text beds = window.GetComponentInChildren<HospitalBedPanel>().transform.Find("bedProgressTxt").GetComponent<Text>();
            game.Answer(NetChannels.City, RqtMedicalTroops.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(31); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 600); });
            GameFixture.Click(window.GetComponentInChildren<HospitalBedPanel>(), "treatmentBtn");
            game.RunUntil(() => hospital.HasTreat());
            game.RunFrames(2);
            Assert.Equal("30/100", beds.text);

            // The server's snapshot of the wounded holds the 30 in treatment and 10 new ones.
            game.Push(NetChannels.Server2Client, b => { b.WriteUInt8((byte)ServerMessageListener.PushType.Hospital); b.WriteUInt8(1); b.WriteUInt16(101); b.WriteInt32(40); });
            game.RunUntil(() => beds.text != "30/100");

            Assert.Equal("40/100", beds.text);
            NoExceptions();
        }

        [Fact]
        public void HospitalTents_TheTentTabShowsTheCoinsThatHealItsSoldiersAtOnce()
        {
            // A tent of 10 musketeers (id 5), as login brings it.
            Player.Instance.TentMgr.BytesRead(GameFixture.Bytes(d => { d.WriteInt8(1); d.WriteUInt8(1); d.WriteUInt16(101); d.WriteInt32(10); d.WriteInt32(5); d.WriteInt32(ServerDateSync.Instance.ServerUTC); }));
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.HospitalWindow, (int)HospitalWindow.PageIndex.Bed);
            game.RunFrames(2);
            window.transform.Find("btngroup/Tent").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            game.RunFrames(2);

            // A coin a soldier.
            Assert.Equal("10", window.GetComponentInChildren<HospitalTentPanel>().transform.Find("goldTxt").GetComponent<UnityEngine.UI.Text>().text);
            NoExceptions();
        }

        [Fact]
        public void UseProp_TheCountWindowUsesTheChosenNumberAndAppliesTheirEffect()
        {
            PropManager props = Player.Instance.PropMgr;
            props.UpdateProp(2001, 3);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, PropUsingWindow.Use, props.GetProp(2001));
            game.RunFrames(2);
            // The add button raises the count to 2, so two of the three are used.
            GameFixture.Click(window, "m_addBtn");
            game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(window, "m_useBtn");
            game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.PropUsingWindow));

            Assert.Equal(1, props.GetPropCount(2001));
            // Two wood packs used: 2,000 wood, 1,000 each, the same amount the bag test gets from
            // one.
            Assert.Equal(wood + 2000, Player.Instance.Wood);
            NoExceptions();
        }

        [Fact]
        public void Bag_TheBagMenuListsTheHeldPropsAndTheTipsButtonUsesOne()
        {
            Player.Instance.PropMgr.UpdateProp(2001, 1);
            GameFixture.TapMenu<BagMenu>();
            game.RunFrames(4);
            // The bag's grid also holds empty slots whose Prop is null; exactly one slot holds a
            // prop.
            PropItem item = UIManager.Instance.WindowRoot.GetComponentsInChildren<PropItem>().Single(i => i.Prop != null);
            Assert.Equal(2001, item.Prop.Sid);
            item.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            game.RunFrames(2);
            game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(UIManager.Instance.WindowRoot.GetComponentInChildren<PropTipItem>(), "m_useBtn");
            game.RunUntil(() => Player.Instance.PropMgr.GetPropCount(2001) == 0);

            Assert.Equal(wood + 1000, Player.Instance.Wood);
            NoExceptions();
        }

        [Fact]
        public void BaseGains_ABuffKindsPropStartsItsBuffFromTheGainsWindow()
        {
            BaseGainManager gains = Player.Instance.BaseGainMgr;
            Player.Instance.PropMgr.UpdateProp(2101, 1);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.BaseGainWindow);
            game.RunFrames(2);
            // The second shell on the gains window is the one whose prop list offers 2101.
            GameFixture.Click(window.GetComponentsInChildren<BaseGainShellItem>()[1], "itemBtn");
            game.RunFrames(2);
            GameFixture.Click(window.GetComponentInChildren<ShellPropItems>().GetComponentInChildren<PropQuickItem>(), "m_button");
            game.RunFrames(2);
            int end = ServerDateSync.Instance.ServerUTC + 3600;
            // Success, gain 5 and its end an hour away; the prop is spent and the gain and its
            // shell both carry that end.
            game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(5); d.WriteInt32(end); });
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "m_useBtn");
            game.RunUntil(() => gains.GetBaseGain(5) != null);

            Assert.Equal(0, Player.Instance.PropMgr.GetPropCount(2101));
            Assert.Equal(end, gains.GetBaseGain(5).CompleteTime);
            Assert.Equal(end, gains.CheckBuffShellBySid(5).CompleteTime);
            NoExceptions();
        }

        [Fact]
        public void BaseGainButton_ShowingTheSecondOfTwoGainsTurnsToTheOtherWhenItRunsOut()
        {
            // The protection (gain 1) and gain 5 started from their props; the main screen's gains
            // button shows each for five seconds.
            BaseGainManager gains = Player.Instance.BaseGainMgr;
            int end = ServerDateSync.Instance.ServerUTC + 3600;
            try
            {
                // Prop and gain pairs: 4612 starts the protection (gain 1), 2101 starts gain 5.
                // Each answer is queued just before its own request runs.
                foreach (ushort[] pair in new[] { new ushort[] { 4612, 1 }, new ushort[] { 2101, 5 } })
                {
                    Player.Instance.PropMgr.UpdateProp(pair[0], 1);
                    game.Answer(NetChannels.PlayerInfo, RqtUseProp.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(pair[1]); d.WriteInt32(end); });
                    new RqtUseProp(Player.Instance.PropMgr.GetProp(pair[0])).Exec();
                    game.RunUntil(() => gains.GetBaseGain(pair[1]) != null);
                }
                // The gains in the order the button cycles through them; the test waits until it
                // shows the second.
                System.Collections.Generic.List<BaseGain> shown = gains.GetBaseDataFromUsefulDatas();
                Image icon = MainScene.Instance.GetComponentInChildren<BaseGainBtn>().transform.Find("btnImg").GetComponent<Image>();
                // Each attempt runs six engine frames and a server tick, until the button's icon
                // is the second gain's.
                game.RunUntil(() => { UnityEngine.PlayerLoop.RunFrame(6); CMDCenter.DispatchCmd("ServerTime"); return icon.sprite.name == shown[1].Icon; }, 3);

                // The second runs out.
                shown[1].CompleteTime = ServerDateSync.Instance.ServerUTC - 1;
                CMDCenter.DispatchCmd("ServerTime");
                game.RunFrames(2);

                // With the second gain expired, the button falls back to the first gain's icon.
                Assert.Equal(shown[0].Icon, icon.sprite.name);
            }
            finally
            {
                // Gain 1 and prop 4612 are not in Dispose's lists, so this test removes them
                // itself.
                gains.RemoveBySid(1);
                Player.Instance.PropMgr.SetProp(4612, 0);
            }
            NoExceptions();
        }

        [Fact]
        public void ActionPoints_WithTheLastRecoveryOverACycleAgoTheNextComesWhenItsCycleEnds()
        {
            Player p = Player.Instance;
            int recovered = p.MainState.GetState(MainStateEnum.ACTION_POINTS_RECOVER);
            int points = p.ActionPoints;
            try
            {
                // The last recovery 700 s ago: a cycle of 360 s and 340 s of the next, 20 s left.
                // Two points spent, a tick between.
                p.MainState.SetState(MainStateEnum.ACTION_POINTS_RECOVER, ServerDateSync.Instance.ServerUTC - 700);
                // Each spend takes a point: from 100 to 98 after the two.
                p.AddActionPoint(-1);
                CMDCenter.DispatchCmd("ServerTime");
                p.AddActionPoint(-1);
                // With the tick between the spends, 20 ticks have passed here and the display
                // still reads 98/100; the next tick brings the point back.
                for (int i = 0; i < 19; i++)
                {
                    CMDCenter.DispatchCmd("ServerTime");
                }
                ActionPointMenu menu = MainScene.Instance.GetComponentInChildren<ActionPointMenu>();
                Assert.Equal("98/100", GameFixture.Text(menu, "uiAction"));
                CMDCenter.DispatchCmd("ServerTime");

                Assert.Equal(99, p.ActionPoints);
                Assert.Equal("99/100", GameFixture.Text(menu, "uiAction"));
            }
            finally
            {
                // The recovery time is set back, and the points are restored by adding the
                // difference to the current count.
                p.MainState.SetState(MainStateEnum.ACTION_POINTS_RECOVER, recovered);
                p.AddActionPoint(points - p.ActionPoints);
            }
            NoExceptions();
        }

        [Fact]
        public void HeroUnlock_PaysThePiecesAndTheHeroJoins()
        {
            Player.Instance.PropMgr.UpdateProp(2401, 12);
            game.Answer(NetChannels.Hero, RqtHeroUnlock.TYPE, d => d.WriteUInt8(0));
            // The hero is built from its config and unlocked with the 12 pieces held.
            new RqtHeroUnlock(BaseConfig<Hero, HeroFactory>.CreateEntity(2)).Exec();
            game.RunUntil(() => Player.Instance.HeroMgr.GetHero(2) != null);

            // 12 pieces held, 2 left: the unlock used 10.
            Assert.Equal(2, Player.Instance.PropMgr.GetPropCount(2401));
            Assert.Equal(1, Player.Instance.HeroMgr.GetHero(2).Level);
            NoExceptions();
        }

        [Fact]
        public void HeroList_TheHeroMenuOpensTheListWithACardPerHero()
        {
            Player.Instance.HeroMgr.AddHero(2);
            GameFixture.TapMenu<HeroMenu>();
            game.RunFrames(2);

            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.HeroListWindow));
            // Same, not Equal: the card holds the manager's own hero object.
            Assert.Same(Player.Instance.HeroMgr.GetHero(2), UIManager.Instance.WindowRoot.GetComponentInChildren<OfficerItem>().Hero);
            NoExceptions();
        }

        [Fact]
        public void HeroList_AHeroWithNoConfigInTheLoginsListLeavesTheNextHeroRightOnItsCard()
        {
            // Hero 999 has no config: level 1, exp 0, quality 0, skill 11 at level 2, equip 101
            // (level 1, id 5); then hero 1 at level 7, no skills or equips.
            Player.Instance.HeroMgr.BytesRead(GameFixture.Bytes(d => {
                d.WriteUInt8(2);
                d.WriteUInt16(999); d.WriteUInt8(1); d.WriteInt32(0); d.WriteUInt8(0);
                d.WriteUInt8(1); d.WriteUInt16(11); d.WriteUInt8(2); d.WriteUInt8(1); d.WriteUInt16(101); d.WriteUInt8(1); d.WriteInt32(5);
                d.WriteUInt16(1); d.WriteUInt8(7); d.WriteInt32(0); d.WriteUInt8(0); d.WriteUInt8(0); d.WriteUInt8(0);
            }));
            GameFixture.TapMenu<HeroMenu>();
            game.RunFrames(2);

            // Single fails if hero 1 gets no card or more than one; its card must show its own
            // level 7 even after the configless hero 999 is read first.
            OfficerItem card = UIManager.Instance.WindowRoot.GetComponentsInChildren<OfficerItem>().Single(i => i.Hero.Sid == 1);
            Assert.Equal("Lv.7", GameFixture.Text(card, "m_levelTxt"));
        }

        [Fact]
        public void HeroLevelUp_TheWindowFeedsTheOwnedExperiencePropsAndTheHeroRises()
        {
            Hero hero = Player.Instance.HeroMgr.GetHero(1);
            Player.Instance.PropMgr.UpdateProp(2301, 3);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.HeroLevelupWindow, hero);
            game.RunFrames(2);
            game.Answer(NetChannels.Hero, RqtHeroUpgrade.TYPE, d => d.WriteUInt8(0));
            // With no count typed, the window uses all three held props.
            GameFixture.Click(window, "useBtn");
            game.RunUntil(() => hero.Level > 1);

            // 300 experience: 200 to leave level 1, 100 into level 2.
            Assert.Equal(2, hero.Level);
            Assert.Equal(100, hero.Exp);
            Assert.Equal(0, Player.Instance.PropMgr.GetPropCount(2301));
            NoExceptions();
        }

        [Fact]
        public void HeroLevelUp_TheAmountTypedIsTheAmountUsed()
        {
            Hero hero = Player.Instance.HeroMgr.GetHero(1);
            Player.Instance.PropMgr.UpdateProp(2301, 7);
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.HeroLevelupWindow, hero);
            game.RunFrames(2);

            // 3 of the 7 typed: 300 experience, level 2 and 100 into it.
            GameFixture.Type(window, "inputText", "3");
            game.Answer(NetChannels.Hero, RqtHeroUpgrade.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(window, "useBtn");
            game.RunUntil(() => hero.Level > 1);
            Assert.Equal(100, hero.Exp);
            Assert.Equal(4, Player.Instance.PropMgr.GetPropCount(2301));

            // 1 typed twice, the slider at its left end the second time: one used.
            GameFixture.Type(window, "inputText", "1");
            GameFixture.Type(window, "inputText", "1");
            game.Answer(NetChannels.Hero, RqtHeroUpgrade.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(window, "useBtn");
            game.RunUntil(() => Player.Instance.PropMgr.GetPropCount(2301) == 3);
            // 100 + 100 = 200 experience; level 2 needs 300 to leave, so the hero stays at level
            // 2.
            Assert.Equal(200, hero.Exp);
            NoExceptions();
        }

        [Fact]
        public void HeroExperience_StopsRaisingTheLevelAtTheMaximumAndKeepsTheRest()
        {
            Player.Instance.HeroMgr.AddHero(2);
            Hero hero = Player.Instance.HeroMgr.GetHero(2);
            Player.Instance.PropMgr.UpdateProp(2301, 16);
            game.Answer(NetChannels.Hero, RqtHeroUpgrade.TYPE, d => d.WriteUInt8(0));
            // All 16 props sent at once, 100 experience each.
            new RqtHeroUpgrade(hero, Player.Instance.PropMgr.GetProp(2301), 16).Exec();
            game.RunUntil(() => hero.Level > 1);

            // 1600 experience: 200 + 300 + 400 + 500 lead from level 1 to the maximum 5.
            Assert.Equal(5, hero.Level);
            // 1,600 - (200 + 300 + 400 + 500) = 200 left over once the hero reaches level 5.
            Assert.Equal(200, hero.Exp);
            NoExceptions();
        }

        [Fact]
        public void HeroSkill_TheWindowPaysTheLevelsSilverAndRaisesTheSkill()
        {
            Player.Instance.HeroMgr.AddHero(2);
            Hero hero = Player.Instance.HeroMgr.GetHero(2);
            // The window opens on hero 2's skill 11, which starts at level 1.
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.HeroSkillWindow, hero, hero.GetSkill(11));
            game.RunFrames(2);
            game.Answer(NetChannels.Hero, RqtHeroSkillUpgrad.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(window, "m_levelUpButton");
            game.RunUntil(() => hero.GetSkill(11).Level == 2);

            // Raising skill 11 from level 1 to 2 costs 100 silver.
            Assert.Equal(silver - 100, Player.Instance.Silver);
            NoExceptions();
        }

        [Fact]
        public void TroopLeader_TheSettingWindowPicksAFreeHeroFromTheListAndTheServerSetsIt()
        {
            // The login's troop 1 (no soldiers, not out, no leaders or presets) and hero 1.
            BattalionManager battalion = Player.Instance.BattalionMgr;
            UIWindow window = UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, TroopsSettingWindow.TYPE_DEFAULT, battalion.GetNormalizeTroops(1));
            game.RunFrames(2);
            // Selecting the first leader button opens the hero list, from which the first card is
            // clicked.
            window.transform.Find("leaderSettingButtongGroup").GetComponent<Buttongroup>().SetSelectBtn(0);
            game.RunFrames(2);
            game.Answer(NetChannels.Troops, RqtTroopsLeaderSetting.Type, d => d.WriteUInt8(0));
            UIManager.Instance.WindowRoot.GetComponentInChildren<OfficerItem>().HeroClickHandler();
            game.RunUntil(() => battalion.GetNormalizeTroops(1).Leader != null);

            Assert.Equal(1, battalion.GetNormalizeTroops(1).Leader.Sid);
            // Choosing a hero closes the list once the server accepts the leader.
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.HeroListWindow));
            NoExceptions();
        }

        [Fact]
        public void LadyVisit_GivesTheBuffTheServerDrewWhichHerWindowShowsAndLists()
        {
            // Lady 1 unlocked: intimacy 20, nothing else. Her window, from the opera house, visits
            // her; the server draws her buff 30 for an hour.
            Player.Instance.LadyMgr.BytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteUInt16(1); d.WriteInt32(20); d.WriteInt32(0); d.WriteUInt8(0); d.WriteInt32(0); }));
            int end = ServerDateSync.Instance.ServerUTC + 3600;
            // Success, buff 30 and a duration of 3600 s; the client turns the duration into an end
            // time.
            game.Answer(NetChannels.Lady, RqtVisitLady.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(30); d.WriteInt32(3600); });
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/GeJuYuan").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => Player.Instance.BaseGainMgr.GetBaseGain(30) != null);
            game.RunFrames(2);

            // End checked within one second: the clock may tick between computing end here and the
            // client adding the duration.
            Assert.InRange(Player.Instance.BaseGainMgr.GetBaseGain(30).CompleteTime, end, end + 1);
            UIWindow window = UIManager.Instance.GetTopWindow();
            Assert.Equal("女公爵的祝福", window.transform.Find("visitPanel/buffName").GetComponent<Text>().text);
            Assert.Equal("士兵防御力提高+5", window.transform.Find("visitPanel/buffDesc").GetComponent<Text>().text);
            // The window lists exactly one buff, the one just drawn.
            Assert.Single(window.GetComponentsInChildren<LadyBuffItem>());
            NoExceptions();
        }
    }
}
