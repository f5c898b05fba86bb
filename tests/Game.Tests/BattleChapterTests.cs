/*
 * Holds the base shared by the chapter battle tests, together with the tests of the chapter
 * campaign itself, each driving the running game through its windows and scripted server replies.
 * ChapterTestsBase records gold and the log count when constructed. Its Dispose closes its listed
 * windows, puts back gold, the current chapter and the difficulty, reloads the chapters through
 * ResetChapters and logs the army in again, then fails the test if an exception was logged.
 * ResetChapters and WriteBattle write replies in the order the client reads them, and tests that
 * need stars, cleared chapters or daily attempts write the same chapter layout themselves with
 * those lists filled. BattleChapterTests opens the hall, a chapter's battles, a battle's info and
 * troops, plays battles in the battle scene and walks the chapter map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What the battle and chapter tests share: each leaves the chapters as login gives them (30
    /// stamina, nothing finished), the player's gold as it found it, its windows closed, and
    /// fails on an exception the game logged meanwhile.
    /// </summary>
    public abstract class ChapterTestsBase : IDisposable
    {
        /// <summary>
        /// The one running game shared by every test in the Game collection.
        /// </summary>
        protected readonly GameFixture game;
        /// <summary>
        /// Gold at construction, which Dispose restores as a delta.
        /// </summary>
        protected readonly int gold;
        /// <summary>
        /// How many lines were logged before the test, so Dispose looks only at the lines the test
        /// added.
        /// </summary>
        readonly int logs;

        /// <summary>
        /// The windows the chapter tests may leave open. Dispose closes each of them, and tests
        /// that open other windows close those themselves.
        /// </summary>
        static readonly WINDOW_DEF[] Windows =
        {
            WINDOW_DEF.TroopsWindow, WINDOW_DEF.ChapterActionRecoveryWindow, WINDOW_DEF.ChapterInfoWindow, WINDOW_DEF.ChapterRewardDetailWindow, WINDOW_DEF.ChapterBattleWindow, WINDOW_DEF.ChapterHallWindow,
        };

        /// <summary>
        /// Recorded before any test step runs, so both values show the state as the previous test
        /// left it.
        /// </summary>
        protected ChapterTestsBase(GameFixture game)
        {
            this.game = game;
            gold = Player.Instance.Gold;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// xUnit calls Dispose after each test, whether it passed or failed. Any test that changes
        /// chapter or stamina state relies on this to undo it.
        /// </summary>
        public void Dispose()
        {
            foreach (WINDOW_DEF window in Windows)
            {
                UIManager.Instance.CloseWindow(window);
            }
            // UpdateSource takes deltas. After a 50 gold award on a start of 500, 500 - 550 = -50
            // removes it, and the three other resources are left unchanged.
            Player.Instance.UpdateSource(gold - Player.Instance.Gold, 0, 0, 0);
            // The chapter the hall scrolls to and the ordinary battles list, which the scroll and
            // elite tests change.
            Mgr.CurrentChapter = 1;
            Mgr.Difficulty = 1;
            // No battles finished and 30 stamina refilled now, the way login gives them.
            ResetChapters();
            // Puts the troops back as login gives them, after tests that rewrite troop data.
            game.LoginArmy();
            game.RunFrames(2);
            // Only lines since the constructor that start with Exception are counted. Lines that
            // start with Error do not fail here, and the failure message lists each exception on
            // its own line.
            string[] exceptions = game.Logs.Skip(logs).Where(l => l.StartsWith("Exception")).ToArray();
            Assert.True(exceptions.Length == 0, string.Join("\n", exceptions));
        }

        /// <summary>
        /// Fetched from Player.Instance on each use rather than stored.
        /// </summary>
        protected static ChapterBattleManager Mgr
        {
            get { return Player.Instance.ChapterBattleMgr; }
        }

        /// <summary>
        /// The chapters as login sends them, with these battles finished: 30 stamina, refilled
        /// now.
        /// </summary>
        protected static void ResetChapters(params ushort[] finished)
        {
            // The chapter reply in the order ChapterBattleManager.ReadBytes reads it.
            ByteArray data = new ByteArray();
            // Stamina 30, then its last refill time of now. With no time passed, no point is added
            // and the next one is 600 s away.
            data.WriteInt16(30);
            data.WriteInt32(ServerDateSync.Instance.ServerUTC);
            data.WriteUInt16(0);
            data.WriteInt32(ServerDateSync.Instance.ServerUTC + 3600);
            // The count of finished battles, then each of their sids.
            data.WriteUInt16((ushort)finished.Length);
            foreach (ushort sid in finished)
            {
                data.WriteUInt16(sid);
            }
            // The star list, the cleared-chapter list and the daily-attempt list, all empty here.
            // The ChapterStars and EliteBattle tests fill them in this order.
            data.WriteUInt16(0);
            data.WriteUInt8(0);
            data.WriteUInt16(0);
            // Rewound so that ReadBytes reads from the start.
            data.Position = 0;
            Mgr.ReadBytes(data);
        }

        /// <summary>
        /// A battle as BattleDataScene reads it: seed, winner, then each army (name, one hero, its
        /// musketeers, horsemen and cannons, of 120 soldiers each, the defender's of that many).
        /// </summary>
        internal static void WriteBattle(ByteArray data, bool attackerWins, int defenders = 120)
        {
            data.WriteInt32(12345);
            // The winner: 1 for the attacker, 2 for the defender.
            data.WriteUInt8((byte)(attackerWins ? 1 : 2));
            // The attacker comes first, then the defender. The defender's soldier count is the
            // only value that differs between the two.
            foreach (string name in new[] { "Player10001", "##ChapterMap_1" })
            {
                data.WriteUTF8(name);
                // For each army: an Int8 1, a UInt16 1 and two zero bytes, then its three troops
                // 101, 201 and 301.
                data.WriteInt8(1);
                data.WriteUInt16(1);
                data.WriteUInt8(0);
                data.WriteUInt8(0);
                foreach (ushort sid in new ushort[] { 101, 201, 301 })
                {
                    // sid, attack, defense, damage low and high, hp, soldiers, morale, crit, luck,
                    // damage addition and reduction, then the attack speed.
                    foreach (int value in new[] { sid, 50, 30, 8, 10, 100, name == "Player10001" ? 120 : defenders, 100, 0, 0, 0, 0 })
                    {
                        // Every value is written as a UInt16, so each one must stay within 0 to
                        // 65535.
                        data.WriteUInt16((ushort)value);
                    }
                    // The attack speed, 1 for every troop.
                    data.WriteUInt8(1);
                }
            }
        }

        protected static void WriteGoldAward(ByteArray data, int gold)
        {
            // The same Int32 field that MultipleSweep fills with its own flags starts the award,
            // followed by the gold amount as an Int32.
            data.WriteInt32(0x0002);
            data.WriteInt32(gold);
        }
    }

    /// <summary>
    /// The chapter campaign: the chapter hall, a chapter's battles, a battle fought in the battle
    /// scene and its result.
    /// </summary>
    [Collection("Game")]
    public class BattleChapterTests : ChapterTestsBase
    {
        /// <summary>
        /// As with the award tests, each test gets a new instance whose Dispose resets the
        /// chapters.
        /// </summary>
        public BattleChapterTests(GameFixture game) : base(game)
        {
        }

        [Fact]
        public void ChapterHall_ShowsTheOpenChaptersAndTheStamina()
        {
            // Nothing is finished, so chapter 1 is the only one open.
            UIWindow hall = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
            game.RunFrames(2);

            // true includes inactive objects, so chapter 2's hidden point is found too.
            ChapterPointItem[] points = hall.GetComponentsInChildren<ChapterPointItem>(true);
            Assert.Equal(new ushort[] { 1, 2 }, points.Select(p => p.Data.Sid));
            // Each point's number is drawn in its digit sprites.
            Assert.NotNull(points[1].transform.Find("m_num/bmpfont_s_2"));
            Assert.True(points[0].gameObject.activeSelf);
            // Chapter 2 opens when chapter 1 is passed.
            Assert.False(points[1].gameObject.activeSelf);
            // Stamina 30 against the cap of 60.
            Assert.Equal("30/60", GameFixture.Text(hall, "m_StrengthTxt"));
        }

        [Fact]
        public void ChapterStars_AStarOfABattleTheTablesLackLeavesTheOthersAsSent()
        {
            // The chapters as login sends them, battles 1 and 2 finished: stars for a battle this
            // client lacks (999), then three for battle 2; chapter 1 cleared; no daily times.
            ByteArray data = GameFixture.Bytes(d =>
            {
                // Stamina and refill fields as ResetChapters writes them.
                d.WriteInt16(30); d.WriteInt32(ServerDateSync.Instance.ServerUTC); d.WriteUInt16(0); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3600);
                // Finished battles: two, sids 1 and 2.
                d.WriteUInt16(2); d.WriteUInt16(1); d.WriteUInt16(2);
                // Stars: two entries, each a sid and a star byte, with the unknown 999 first.
                d.WriteUInt16(2); d.WriteUInt16(999); d.WriteUInt8(3); d.WriteUInt16(2); d.WriteUInt8(3);
                // Cleared chapters: one, chapter 1.
                d.WriteUInt8(1); d.WriteUInt8(1);
                // Daily attempts: none.
                d.WriteUInt16(0);
            });
            // Had reading stopped at the unknown 999, battle 2 would be left without its three
            // stars and so without the sweep.
            Mgr.ReadBytes(data);

            // Battle 2 at three stars: its info offers the sweep.
            UIWindow battles = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, (ushort)1);
            game.RunFrames(2);
            GameFixture.Click(battles.GetComponentsInChildren<BattleMapItem>(true)[1], "m_ItemButton");
            game.RunFrames(2);
            UIWindow info = Assert.IsType<ChapterInfoWindow>(UIManager.Instance.GetTopWindow());
            // Shows that battle 2's stars, read after the unknown entry, arrived.
            Assert.True(info.transform.Find("m_SweepBtnObj").gameObject.activeSelf);
        }

        [Fact]
        public void ChapterPoint_OpensTheChaptersBattlesWithTheHeroAtTheOpenOne()
        {
            UIWindow hall = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
            game.RunFrames(2);
            // Point 0 is chapter 1.
            GameFixture.Click(hall.GetComponentsInChildren<ChapterPointItem>(true)[0], "m_PointBtn");
            game.RunFrames(2);

            ChapterBattleWindow window = Assert.IsType<ChapterBattleWindow>(UIManager.Instance.GetTopWindow());
            BattleMapItem[] items = window.GetComponentsInChildren<BattleMapItem>(true);
            Assert.Equal(new ushort[] { 1, 2 }, items.Select(i => i.Data.Sid));
            Assert.Equal(ChapterBattleData.OpenState.Open, items[0].Data.State);
            // The open battle is drawn with the small unpassed marker, the boss with the big one.
            Assert.True(items[0].transform.Find("m_SmallNotPass").gameObject.activeSelf);
            // The boss battle after it shows, not yet open.
            Assert.True(items[1].transform.Find("m_BigNotPass").gameObject.activeSelf);
            Assert.Equal(ChapterBattleData.OpenState.Show, items[1].Data.State);
            CurrentBattleHero hero = window.GetComponentsInChildren<CurrentBattleHero>(true)[0];
            Assert.True(hero.gameObject.activeSelf);
            // The hero marker stands on the open battle.
            Assert.Equal(items[0].transform.position, hero.transform.position);
        }

        [Fact]
        public void EliteToggle_OnceTheChapterIsPassedListsTheEliteBattles()
        {
            // Chapter 1 passed (its last battle won) opens its elite battle 3. The war statue opens the hall.
            Mgr.GetChapterMapBySid(1).FinishBattle(Mgr.GetBattle(2));
            // Reaches the hall through the main scene's war statue button rather than through
            // ShowWindow, and waits for the hall to open.
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/ZhanZhengDiaoXiang").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.ChapterHallWindow));
            game.RunFrames(2);
            UIWindow hall = UIManager.Instance.GetTopWindow();
            // The elite toggle switches the hall to the elite chapters.
            Tap(hall, "m_eliteSelectd");
            game.RunFrames(2);
            GameFixture.Click(hall.GetComponentsInChildren<ChapterPointItem>(true)[0], "m_PointBtn");
            game.RunFrames(2);

            ChapterBattleWindow window = Assert.IsType<ChapterBattleWindow>(UIManager.Instance.GetTopWindow());
            // Only elite battle 3 is listed.
            Assert.Equal(new ushort[] { 3 }, window.GetComponentsInChildren<BattleMapItem>(true).Select(i => i.Data.Sid));
            // Back to the ordinary battles, and to elite again.
            Tap(window, "m_ordinarySelectd");
            game.RunFrames(2);
            Assert.Equal(new ushort[] { 1, 2 }, window.GetComponentsInChildren<BattleMapItem>(true).Select(i => i.Data.Sid));
            Tap(window, "m_eliteSelectd");
            game.RunFrames(2);
            Assert.Equal(new ushort[] { 3 }, window.GetComponentsInChildren<BattleMapItem>(true).Select(i => i.Data.Sid));
        }

        [Fact]
        public void EliteBattle_ShowsTheAttemptsThatLoginCountsForIt()
        {
            // Login counts today's attempts: elite battle 3 twice, elite battle 5 once.
            ByteArray data = new ByteArray();
            data.WriteInt16(30);
            data.WriteInt32(ServerDateSync.Instance.ServerUTC);
            data.WriteUInt16(0);
            data.WriteInt32(ServerDateSync.Instance.ServerUTC + 3600);
            // No finished battles, no stars and no cleared chapter.
            data.WriteUInt16(0);
            data.WriteUInt16(0);
            data.WriteUInt8(0);
            // Two daily entries, each a sid and its attempts: battle 3 twice, battle 5 once.
            data.WriteUInt16(2);
            data.WriteUInt16(3);
            data.WriteUInt16(2);
            data.WriteUInt16(5);
            data.WriteUInt16(1);
            data.Position = 0;
            Mgr.ReadBytes(data);

            // Chapter 1 passed opens its elite battle 3, whose info shows the attempts left.
            Mgr.GetChapterMapBySid(1).FinishBattle(Mgr.GetBattle(2));
            // Difficulty 2 lists the elite battles, so index 0 is battle 3. Dispose sets it back
            // to 1.
            Mgr.Difficulty = 2;
            UIWindow battles = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, (ushort)1);
            game.RunFrames(2);
            GameFixture.Click(battles.GetComponentsInChildren<BattleMapItem>(true)[0], "m_ItemButton");
            game.RunFrames(2);
            ChapterInfoWindow info = Assert.IsType<ChapterInfoWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal(3, info.Data.Sid);
            int all = info.Data.AllTimes;
            // Attempts left over the day's total. With a total of 5, (5 - 2) + "/" + 5 gives
            // "3/5".
            Assert.Equal((all - 2) + "/" + all, GameFixture.Text(info, "m_ChallengeCount"));
        }

        static void Tap(Component owner, string toggle)
        {
            // The Toggle switches through its pointer-click handler, as a tap does, so its change
            // listeners run.
            owner.transform.Find(toggle).GetComponent<Toggle>().OnPointerClick(new PointerEventData());
        }

        [Fact]
        public void OpenBattle_PlaysItsDialogueThenShowsTheBattleAndAsksForItWithTheTroopChosen()
        {
            // Troop 2 is ready: hero 2 leads, musketeers 101 preset; no soldiers, not out.
            Player.Instance.HeroMgr.AddHero(2);
            ByteArray data = new ByteArray();
            // Troop data as TroopsBytesRead reads it: bytes 1, 2 and 0 and an Int32 0, then six
            // sids.
            data.WriteUInt8(1); data.WriteUInt8(2); data.WriteUInt8(0); data.WriteInt32(0);
            // Hero 2 fills the first slot and soldiers 101 the fourth; the other slots are empty.
            foreach (ushort sid in new ushort[] { 2, 0, 0, 101, 0, 0 })
            {
                data.WriteUInt16(sid);
            }
            data.Position = 0;
            Player.Instance.BattalionMgr.TroopsBytesRead(data);
            UIWindow battles = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, (ushort)1);
            game.RunFrames(2);
            // Opening battle 1 plays its dialogue before the info window appears.
            GameFixture.Click(battles.GetComponentsInChildren<BattleMapItem>(true)[0], "m_ItemButton");
            game.RunFrames(2);

            DialogueUI dialogue = UIManager.Instance.PromptRoot.GetComponentInChildren<DialogueUI>();
            Assert.Equal("敌军先锋已到城下，准备迎战！", GameFixture.Text(dialogue, "m_contentTxt"));
            Assert.Equal("参谋", GameFixture.Text(dialogue, "m_nameTxt"));
            // The info window waits until the dialogue has been tapped through.
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ChapterInfoWindow));
            dialogue.OnPointerClick(null);
            game.RunFrames(2);

            ChapterInfoWindow info = Assert.IsType<ChapterInfoWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal(1, info.Data.Sid);
            Assert.Equal("初出茅庐1~1", GameFixture.Text(info, "m_Title"));
            Assert.Equal("30/60", GameFixture.Text(info, "m_SterengthCount"));
            Assert.Equal("消耗6体力", info.transform.Find("m_AtkRichText").GetComponent<RichText>().text);
            // Three troops of the enemy and the battle's award.
            Assert.Equal(3, info.transform.Find("troop_panel").childCount);
            Assert.True(info.transform.Find("m_AtkBtnObj").gameObject.activeSelf);
            // Battle 1 has no stars, so its info offers the attack and not the sweep.
            Assert.False(info.transform.Find("m_SweepBtnObj").gameObject.activeSelf);

            // Attacking goes on to choose the troops that fight it.
            GameFixture.Click(info, "m_AtkButton");
            game.RunFrames(2);
            TroopsWindow troops = Assert.IsType<TroopsWindow>(UIManager.Instance.GetTopWindow());
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ChapterInfoWindow));
            // The confirm button carries the text of key ##8075 when the troops window is opened
            // for a chapter battle.
            Assert.Equal(Language.Trans("##8075"), troops.transform.Find("m_confirmBtn").GetComponent<UIButton>().Text);

            // The ready troop is chosen; the request names it and the battle (refused here).
            ByteArray before = game.Request(NetChannels.ChapterBattle, RqtChapterGetBattle.TYPE);
            // Code 1 refuses the battle, so no battle scene loads.
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetBattle.TYPE, d => d.WriteUInt8(1));
            GameFixture.Click(troops, "m_confirmBtn");
            // Waits until a request other than the recorded one has been sent.
            game.RunUntil(() => game.Request(NetChannels.ChapterBattle, RqtChapterGetBattle.TYPE) != before);
            ByteArray sent = game.Request(NetChannels.ChapterBattle, RqtChapterGetBattle.TYPE);
            // Troop 2 as an Int32, then battle 1 as a UInt16.
            Assert.Equal(2, sent.ReadInt32());
            Assert.Equal(1, sent.ReadUInt16());
        }

        [Fact]
        public void WonBattle_PlaysInTheBattleSceneByItselfThenTheChapterShowsTheAwardAndOpensTheNextBattle()
        {
            ChapterBattleData first = Mgr.GetBattle(1);
            // Code 0, a battle the attacker wins against 6 soldiers per troop, then true and an
            // award of 50 gold.
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetBattle.TYPE, d =>
            {
                d.WriteUInt8(0);
                WriteBattle(d, true, 6);
                d.WriteBoolean(true);
                WriteGoldAward(d, 50);
            });
            // Sent directly, without going through the windows.
            new RqtChapterGetBattle(1, first).Exec();
            game.RunUntil(() => game.Scenes.Last() == "BattleScene", 900);

            // State, stamina and gold change as the reply is read, before the battle has played.
            Assert.Equal(ChapterBattleData.OpenState.Finish, first.State);
            Assert.Equal(ChapterBattleData.OpenState.Open, Mgr.GetBattle(2).State);
            // 30 - 6 = 24 stamina.
            Assert.Equal(24, Mgr.ActionCount);
            Assert.Equal(gold + 50, Player.Instance.Gold);

            // The battle plays to its result: the defender's 6 soldiers of each kind fall in two
            // rounds. The player leaves it.
            BattleUI ui = UIManager.Instance.Stage.GetComponentInChildren<BattleUI>();
            // Not skipped: the battle runs by itself until its own result panel appears.
            game.RunUntil(() => ui.GetComponentInChildren<ChapterResultPanel>() != null, 1800);
            game.RunFrames(2);
            Assert.All(BattleWorldScene.Instance.GetComponentsInChildren<BattleBaseFormation>().Where(f => f.Camp == BattleEnumManager.CampEnum.Defender), f => Assert.Equal(0, f.Count));
            ChapterResultPanel result = ui.GetComponentInChildren<ChapterResultPanel>();
            Assert.True(result.IsVictory);
            GameFixture.Click(result, "m_Skip");
            // Returns to the main scene with the chapter's battle window open again.
            game.RunUntil(() => game.InMainScene() && UIManager.Instance.IsOpen(WINDOW_DEF.ChapterBattleWindow), 900);
            game.RunFrames(2);

            // Back at the chapter: the award shows, then the hero walks on to the next battle.
            Assert.NotNull(UIManager.Instance.CustomRoot.GetComponentInChildren<ShowAward>());
            Assert.False(Mgr.AwardIsNoOpen);
            // Nothing is clicked: the info for the next battle, 2, opens by itself after the
            // award.
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is ChapterInfoWindow, 600);
            Assert.Equal(2, ((ChapterInfoWindow)UIManager.Instance.GetTopWindow()).Data.Sid);
        }

        [Fact]
        public void LostBattle_SpendsOnlyTheStaminaAndTheChapterWaitsAtThatBattle()
        {
            // Code 0, a battle the defender wins, then false with no award after it.
            game.Answer(NetChannels.ChapterBattle, RqtChapterGetBattle.TYPE, d =>
            {
                d.WriteUInt8(0);
                WriteBattle(d, false);
                d.WriteBoolean(false);
            });
            new RqtChapterGetBattle(1, Mgr.GetBattle(1)).Exec();
            game.RunUntil(() => game.Scenes.Last() == "BattleScene", 900);

            // Battle 1 stays open and battle 2 stays shown but not open behind it.
            Assert.Equal(ChapterBattleData.OpenState.Open, Mgr.GetBattle(1).State);
            Assert.Equal(ChapterBattleData.OpenState.Show, Mgr.GetBattle(2).State);
            // The stamina is spent anyway: 30 - 6 = 24, while gold stays as it was.
            Assert.Equal(24, Mgr.ActionCount);
            Assert.Equal(gold, Player.Instance.Gold);

            // Frames for the battle UI to be in place before skipping.
            game.RunFrames(10);
            BattleUI ui = UIManager.Instance.Stage.GetComponentInChildren<BattleUI>();
            GameFixture.Click(ui, "skipBtn");
            game.RunFrames(2);
            ChapterResultPanel result = ui.GetComponentInChildren<ChapterResultPanel>();
            Assert.True(result.transform.Find("m_Defeat").gameObject.activeSelf);
            GameFixture.Click(result, "m_Skip");
            game.RunUntil(() => game.InMainScene() && UIManager.Instance.IsOpen(WINDOW_DEF.ChapterBattleWindow), 900);
            // 120 frames leave room for any award or info window that would have followed a win.
            game.RunFrames(120);

            Assert.Null(UIManager.Instance.CustomRoot.GetComponentInChildren<ShowAward>());
            Assert.False(Mgr.AwardIsNoOpen);
            Assert.IsType<ChapterBattleWindow>(UIManager.Instance.GetTopWindow());
        }

        [Fact]
        public void RefusedBattle_LeavesTheChapterAsItWas()
        {
            // No reply is queued for this request.
            RqtChapterGetBattle request = new RqtChapterGetBattle(1, Mgr.GetBattle(1));
            request.Exec();
            // Code holds the request's result, and the test waits for it to become non-zero.
            game.RunUntil(() => request.Code != 0);
            game.RunFrames(2);

            Assert.Equal(ChapterBattleData.OpenState.Open, Mgr.GetBattle(1).State);
            Assert.Equal(30, Mgr.ActionCount);
            Assert.False(Mgr.AwardIsNoOpen);
            // The battle scene was never loaded.
            Assert.True(game.InMainScene());
        }

        [Fact]
        public void ChapterMap_TheHeroGoesRoundTheHillToTheTappedTileWhereTheScoutTalks()
        {
            // The mission to meet the scout on map 1, as the server sends it; its row's go button.
            ByteArray data = new ByteArray();
            data.WriteUInt16(0);
            data.WriteUInt16(1);
            data.WriteUInt8(0);
            data.Position = 0;
            Player.Instance.ChapterMission.BytesRead(data);
            UIWindow missions = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterMissionListWindow);
            game.RunFrames(2);
            // The go button loads the chapter map scene.
            GameFixture.Click(missions.GetComponentInChildren<ChapterMissionItem>(), "GoButton");
            game.RunUntil(() => game.Scenes.Last() == "ChapterScene", 900);
            game.RunFrames(2);

            // Map 1: 3 x 3 tiles of 256, a hill in the middle, the scout at the top right. The hero
            // starts at the entrance (left middle); a tap on the right middle sends it round the hill.
            ChapterMapContainer map = UIManager.Instance.Stage.GetComponentInChildren<ChapterMapContainer>();
            RectTransform content = (RectTransform)map.transform.Find("m_content");
            RectTransform hero = (RectTransform)content.Find("m_hero");
            // (160, 416) lies in the left tile of the middle row, which spans y 256 to 512.
            Assert.Equal(new Vector2(160, 416), hero.anchoredPosition);
            // The tap lands at (672, 416), in the right tile of the middle row. A straight walk
            // from x 160 would cross the middle tile.
            map.OnPointerClick(new PointerEventData() { position = content.TransformPoint(new Vector3(672, 416)) });
            List<Vector2> way = new List<Vector2>();
            // Records the hero's position every frame until the scout's talk window opens.
            game.RunUntil(() => { way.Add(hero.anchoredPosition); return UIManager.Instance.IsOpen(WINDOW_DEF.ChapterSessionWindow); });
            Assert.Equal(new Vector2(672, 416), hero.anchoredPosition);
            Assert.DoesNotContain(way, p => p.x > 256 && p.x < 512 && p.y > 256 && p.y < 512);

            // Beside the scout, its talk; a tap shows it whole (its answers: ChapterMissionTests).
            game.RunFrames(2);
            UIWindow talk = UIManager.Instance.GetTopWindow();
            GameFixture.Click(talk, "m_touchMask");
            Assert.Equal("前方有敌军斥候出没，请将军前往查看。", GameFixture.Text(talk, "m_contentTxt"));
            // The top bar's back button leads back to the main scene.
            GameFixture.Click(UIManager.Instance.Stage, "TopBarUI/BackButton");
            game.RunUntil(game.InMainScene, 900);
            // The walk changed the hero's saved location on map 1, which Dispose does not reset,
            // so (2, 6) is stored for it here.
            ChapterMapManager.Instance.SaveHeroLocation(1, new Vector2Int(2, 6));
        }

        [Fact]
        public void ChapterHall_ScrollsToTheChapterLastEntered()
        {
            // Chapter 2 is entered once chapter 1 is passed.
            ResetChapters(1, 2);
            // Set as though chapter 2 were the last chapter entered.
            Mgr.CurrentChapter = 2;
            UIWindow hall = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
            game.RunFrames(2);

            ChapterPointItem second = hall.GetComponentsInChildren<ChapterPointItem>(true)[1];
            ScrollRect view = hall.transform.Find("m_ScrollView").GetComponent<ScrollRect>();
            Assert.True(second.gameObject.activeSelf);
            // The content is shifted so the point sits at the middle of the viewport, compared to
            // 3 decimals. A point at x 900 in a 600-wide viewport gives -(900 - 300) = -600.
            Assert.Equal(-(second.transform.position.x - view.viewport.rect.width / 2), view.content.anchoredPosition.x, 3);
        }
    }
}
