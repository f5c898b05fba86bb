using System.Linq;
using System.Reflection;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The forced tutorial a new player gets. The guide resumes from the step the server sends at
    /// login, which the stand-in never saves, and from the city of the login: each test starts a
    /// new game to be a new player, and leaves the game as the fixture did, a new game's tutorial
    /// skipped.
    /// </summary>
    [Collection("Game")]
    public class ForcedGuideTests
    {
        readonly GameFixture game;
        readonly int logs;
        ByteArray saved;

        public ForcedGuideTests(GameFixture game)
        {
            this.game = game;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Starts a new game from the More window (two confirmations) and waits for the city.
        /// </summary>
        void NewGame()
        {
            int scenes = game.Scenes.Count;
            GameFixture.Click(UIManager.Instance.ShowWindow(WINDOW_DEF.MoreWindow), "StartGameBtn");
            for (int step = 0; step < 2; step++)
            {
                game.RunFrames(1);
                StartNewGameWindow window = UIManager.Instance.WindowRoot.GetComponentsInChildren<StartNewGameWindow>().Last();
                game.RunUntil(() => window.transform.Find("start").GetComponent<UIButton>().Text == Language.Trans("##10625"), 420);
                GameFixture.Click(window, "start");
            }
            game.RunUntil(() => game.Scenes.Count > scenes + 1 && game.InMainScene(), 1200);
            game.RunFrames(30);
            saved = game.Request(NetChannels.PlayerInfo, RqtForceGuide.TYPE);
        }

        static Transform City(string building)
        {
            return MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/" + building);
        }

        /// <summary>
        /// Taps the building in the city, as CityTests do.
        /// </summary>
        static void Tap(string building)
        {
            City(building).GetComponentInChildren<Button>().onClick.Invoke();
        }

        /// <summary>
        /// The guide's dialogue, once its box shows (after its delay, if any), read and tapped away;
        /// its text.
        /// </summary>
        string TapDialogue()
        {
            ForceGuideDialogue dialogue = null;
            string text = null;
            game.RunUntil(() => (dialogue = UIManager.Instance.PromptRoot.GetComponentInChildren<ForceGuideDialogue>()) != null && !string.IsNullOrEmpty(text = dialogue.transform.Find("content").GetComponent<Text>().text));
            dialogue.GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            return text;
        }

        /// <summary>
        /// Whether the guide's arrow shows, pointing at that object.
        /// </summary>
        static bool PointsAt(Transform target)
        {
            FieldInfo pointed = typeof(GuideArrow).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance);
            return UIManager.Instance.CustomRoot.GetComponentsInChildren<GuideArrow>().Any(a => a.gameObject.activeInHierarchy && (Transform)pointed.GetValue(a) == target);
        }

        /// <summary>
        /// The screen's mask, which takes the taps while it shows.
        /// </summary>
        static GameObject Mask()
        {
            return UIManager.Instance.HintRoot.Find("Mask").gameObject;
        }

        /// <summary>
        /// The guide's arrow comes to point at that object, and the screen's mask is gone, so that a
        /// player can tap it.
        /// </summary>
        void Pointed(Transform target)
        {
            game.RunUntil(() => PointsAt(target) && !Mask().activeSelf, 600);
        }

        /// <summary>
        /// The server answers the next save of the guide's step.
        /// </summary>
        void AnswerSave()
        {
            game.Answer(NetChannels.PlayerInfo, RqtForceGuide.TYPE, d => d.WriteUInt8(0));
        }

        /// <summary>
        /// The step is saved on the server and in the player's state.
        /// </summary>
        void Saved(GuideEnum step)
        {
            game.RunUntil(() => game.Request(NetChannels.PlayerInfo, RqtForceGuide.TYPE) != saved);
            saved = game.Request(NetChannels.PlayerInfo, RqtForceGuide.TYPE);
            Assert.Equal((ushort)step, saved.ReadUInt16());
            Assert.Equal((int)step, Player.Instance.MainState.GetState(MainStateEnum.NEWGUIDE_FORCE));
        }

        void NoExceptions()
        {
            game.NotLogged(logs, "Exception");
        }

        [Fact]
        public void NewPlayer_IsLedByTapsThroughTheStepsSavingEachAndAfterTheLastTheCityAwardIsAskedFor()
        {
            NewGame();
            try
            {
                int now = ServerDateSync.Instance.ServerUTC;

                // 100: the welcome.
                Assert.True(GuideTriggerControl.Instance.IsEqual(GuideEnum.STEP_LAUNCH));
                AnswerSave();
                Assert.Equal(Language.Trans("##Guide_100"), TapDialogue());
                Saved(GuideEnum.STEP_LAUNCH);

                // 110: a lumber mill on the plot, from its build window.
                Assert.Equal(Language.Trans("##Guide_110"), TapDialogue());
                Pointed(City("Source1"));
                Tap("Source1");
                game.RunFrames(5);
                UIWindow build = Assert.IsType<SourceBuildingBuildWindow>(UIManager.Instance.GetTopWindow());
                Assert.False(PointsAt(City("Source1")));
                Pointed(build.transform.Find("_uiBuildButton"));
                AnswerSave();
                game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(Player.Instance.Gold); d.WriteUInt16(501); d.WriteInt32(8); d.WriteInt32(now); });
                GameFixture.Click(build, "_uiBuildButton");
                Saved(GuideEnum.STEP_BUILD_WOOD);
                game.RunUntil(() => Player.Instance.City.GetMaxSourceBuildingLevel(SourceBuildingType.FaMuChang) > 0);

                // 120: the infantry barracks unlocked by a tap.
                Assert.Equal(Language.Trans("##Guide_120"), TapDialogue());
                Pointed(City("BuBingYing").GetComponentInChildren<BuildingAppearanceState>().transform);
                AnswerSave();
                game.Answer(NetChannels.Building, RqtBuildBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(Player.Instance.Gold); d.WriteInt32(9); d.WriteInt32(now); });
                Tap("BuBingYing");
                Saved(GuideEnum.STEP_UNLOCK_C);
                game.RunUntil(() => Player.Instance.City.GetFuncBuilding(BuildingType.BuBingYing).Level > 0);

                // 130: the barracks' window, its recruit button.
                Pointed(City("BuBingYing"));
                Tap("BuBingYing");
                game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.InfantryBattalionWindow));
                game.RunFrames(5);
                SoldierTrainingView view = UIManager.Instance.GetTopWindow().GetComponentInChildren<SoldierTrainingView>();
                Assert.False(PointsAt(City("BuBingYing")));
                Pointed(view.transform.Find("m_Button"));
                AnswerSave();
                game.Answer(NetChannels.Army, RqtRecruitSoldier.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(21); d.WriteInt32(now + 100); });
                GameFixture.Click(view, "m_Button");
                Saved(GuideEnum.STEP_RECRUIT_C);
                game.RunUntil(() => Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(21) != null);

                // 140: the recruits sped up with gold; done, the windows close.
                game.RunFrames(2);
                Pointed(view.transform.Find("m_CoinButton"));
                AnswerSave();
                game.Answer(NetChannels.Army, RqtCoinAccelerateRecruitSoldier.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(Player.Instance.Gold); d.WriteInt32(now); });
                GameFixture.Click(view, "m_CoinButton");
                Saved(GuideEnum.STEP_ACC_RECRUIT);
                Assert.Equal(0, UIManager.Instance.GetWindowCount());

                // 150: the recruits collected over the barracks.
                game.RunFrames(5);
                SoldierCollectIcon icon = City("BuBingYing").GetComponentInChildren<SoldierCollectIcon>();
                Pointed(icon.transform);
                AnswerSave();
                game.Answer(NetChannels.Army, RqtRecruitComplete.TYPE, d => d.WriteUInt8(0));
                icon.GetComponent<Button>().onClick.Invoke();
                Saved(GuideEnum.STEP_COMPLET_RECRUIT);
                game.RunUntil(() => Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(21) == null);

                // 160: from the war statue into the chapter, its first battle, and the attack.
                Assert.Equal(Language.Trans("##Guide_160_0"), TapDialogue());
                Pointed(City("ZhanZhengDiaoXiang"));
                Tap("ZhanZhengDiaoXiang");
                game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.ChapterHallWindow));
                Assert.Equal(Language.Trans("##Guide_160_1"), TapDialogue());
                ChapterPointItem point = UIManager.Instance.GetTopWindow().GetComponentsInChildren<ChapterPointItem>()[0];
                Pointed(point.transform);
                GameFixture.Click(point, "m_PointBtn");
                Assert.Equal(Language.Trans("##Guide_160_2"), TapDialogue());
                BattleMapItem first = UIManager.Instance.GetTopWindow().GetComponentsInChildren<BattleMapItem>()[0];
                Pointed(first.transform);
                GameFixture.Click(first, "m_ItemButton");
                game.RunFrames(2);
                // The battle's own words before its window.
                UIManager.Instance.PromptRoot.GetComponentInChildren<DialogueUI>().OnPointerClick(null);
                game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.ChapterInfoWindow));
                Assert.Equal(Language.Trans("##Guide_160_3"), TapDialogue());
                UIWindow info = UIManager.Instance.GetTopWindow();
                Pointed(info.transform.Find("m_AtkButton"));
                AnswerSave();
                GameFixture.Click(info, "m_AtkButton");
                Saved(GuideEnum.STEP_ENTER_CHAPTER);

                // 170: the empty troop gets the hero as its leader.
                game.RunFrames(2);
                UIWindow troops = Assert.IsType<TroopsWindow>(UIManager.Instance.GetTopWindow());
                NormalizeTroopsItem row = troops.GetComponentInChildren<NormalizeTroopsItem>();
                Pointed(row.transform.Find("m_defaultLayout").GetComponent<UIButton>().uiText.transform);
                row.GetComponent<Button>().onClick.Invoke();
                game.RunFrames(2);
                UIWindow setting = Assert.IsType<TroopsSettingWindow>(UIManager.Instance.GetTopWindow());
                Transform leader = setting.transform.Find("leaderSettingButtongGroup/0");
                Pointed(leader);
                leader.GetComponent<Button>().onClick.Invoke();
                game.RunFrames(2);
                OfficerItem hero = Assert.IsType<HeroListWindow>(UIManager.Instance.GetTopWindow()).GetComponentInChildren<OfficerItem>();
                Assert.False(PointsAt(leader));
                Pointed(hero.transform);
                AnswerSave();
                game.Answer(NetChannels.Troops, RqtTroopsLeaderSetting.Type, d => d.WriteUInt8(0));
                GameFixture.Click(hero, "m_heroIcon");
                Saved(GuideEnum.STEP_TROOPS_SETTING_HERO);

                // 180: the troop's soldiers at the most power.
                game.RunFrames(2);
                Pointed(setting.transform.Find("max_btn"));
                AnswerSave();
                game.Answer(NetChannels.Troops, RqtTroopsMaxPoweSetting.Type, d => d.WriteUInt8(0));
                GameFixture.Click(setting, "max_btn");
                Saved(GuideEnum.STEP_TROOPS_MAX_POWER);

                // 190: the troop confirmed, chosen and sent to the battle, which it wins.
                game.RunFrames(2);
                Pointed(setting.transform.Find("confirm_btn"));
                GameFixture.Click(setting, "confirm_btn");
                game.RunFrames(2);
                Assert.Same(troops, UIManager.Instance.GetTopWindow());
                Pointed(row.transform);
                row.GetComponent<Button>().onClick.Invoke();
                game.RunFrames(2);
                Pointed(troops.transform.Find("m_confirmBtn"));
                AnswerSave();
                game.Answer(NetChannels.ChapterBattle, RqtChapterGetBattle.TYPE, d =>
                {
                    d.WriteUInt8(0);
                    ChapterTestsBase.WriteBattle(d, true, 6);
                    d.WriteBoolean(true);
                    d.WriteInt32(0x0002);
                    d.WriteInt32(50);
                });
                GameFixture.Click(troops, "m_confirmBtn");
                Saved(GuideEnum.STEP_TROOPS_CHAPTER_BATTLE);
                game.RunUntil(() => game.Scenes.Last() == "BattleScene", 900);

                // 200: the battle's result left.
                BattleUI ui = UIManager.Instance.Stage.GetComponentInChildren<BattleUI>();
                game.RunUntil(() => ui.GetComponentInChildren<ChapterResultPanel>() != null, 1800);
                Assert.Equal(Language.Trans("##Guide_200"), TapDialogue());
                ChapterResultPanel result = ui.GetComponentInChildren<ChapterResultPanel>();
                Pointed(result.transform.Find("m_Skip"));
                AnswerSave();
                GameFixture.Click(result, "m_Skip");
                Saved(GuideEnum.STEP_QUIT_BATTLE);
                game.RunUntil(() => game.InMainScene() && UIManager.Instance.IsOpen(WINDOW_DEF.ChapterBattleWindow), 900);

                // 210: back from the chapter's battles and the chapters to the city.
                UIWindow battles = UIManager.Instance.WindowRoot.GetComponentInChildren<ChapterBattleWindow>();
                Pointed(battles.transform.Find("backButton"));
                GameFixture.Click(battles, "backButton");
                game.RunFrames(2);
                UIWindow hall = UIManager.Instance.WindowRoot.GetComponentInChildren<ChapterHallWindow>();
                Pointed(hall.transform.Find("backButton"));
                AnswerSave();
                GameFixture.Click(hall, "backButton");
                Saved(GuideEnum.STEP_AWARD_BATTLE);

                // 220: the city hall upgraded from its window; the server ends the upgrade at once,
                // and with the city hall at level 2 it unlocks lady 1 (no intimacy, no game, her
                // first outfit).
                Assert.Equal(Language.Trans("##Guide_220"), TapDialogue());
                Pointed(City("ShiZhengTing"));
                Tap("ShiZhengTing");
                game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.CenterbaseWindow));
                game.RunFrames(2);
                UIWindow cityHall = UIManager.Instance.GetTopWindow();
                BuildingUpgradePanel upgrade = cityHall.GetComponentInChildren<BuildingUpgradePanel>();
                Assert.False(PointsAt(City("ShiZhengTing")));
                Pointed(upgrade.transform.Find("upgradeButton"));
                AnswerSave();
                game.Answer(NetChannels.Building, RqtUpgradeBuilding.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(Player.Instance.Gold); d.WriteInt32(7); d.WriteInt32(ServerDateSync.Instance.ServerUTC); });
                game.Answer(NetChannels.Lady, RqtUnlockLady.TYPE, d =>
                {
                    d.WriteUInt8(0);
                    d.WriteInt32(0);
                    for (int i = 0; i < 5; i++)
                    {
                        d.WriteUInt8(0);
                    }
                    d.WriteInt32(0);
                });
                GameFixture.Click(upgrade, "upgradeButton");
                Saved(GuideEnum.STEP_LEVELUP_BASE);
                game.RunUntil(() => Player.Instance.LadyMgr.GetLady(1).Unlock);

                // 230: back to the city, the opera house, the lady's game: its button, the play
                // button; the diamond is shown under the middle cup, the cups shuffled, and the cup
                // it is under (the server's cup 3) picked.
                Assert.Equal(Language.Trans("##Guide_230_0"), TapDialogue());
                Pointed(cityHall.transform.Find("backButton"));
                Pointed(City("GeJuYuan"));
                GameFixture.Click(cityHall, "backButton");
                game.RunFrames(2);
                Tap("GeJuYuan");
                game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.LadyWindow));
                Assert.Equal(Language.Trans("##Guide_230_1"), TapDialogue());
                UIWindow lady = UIManager.Instance.GetTopWindow();
                Pointed(lady.transform.Find("buttongroup/Game"));
                GameFixture.Click(lady, "buttongroup/Game");
                Transform cups = lady.transform.Find("gamePanel/desktop");
                Pointed(lady.transform.Find("gamePanel/playButton"));
                game.Answer(NetChannels.Lady, RqtStartGameWithLady.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(3); d.WriteUInt8(0); });
                GameFixture.Click(lady, "gamePanel/playButton");
                Assert.Equal(Language.Trans("##Guide_230_3"), TapDialogue());
                Pointed(cups.Find("Cup3"));
                AnswerSave();
                game.Answer(NetChannels.Lady, RqtPlayerGameWithLady.TYPE, d => { d.WriteUInt8(0); d.WriteBoolean(true); d.WriteUInt8(1); d.WriteInt32(10); d.WriteInt32(10); });
                GameFixture.Click(cups, "Cup3");
                Saved(GuideEnum.STEP_LADY_GAME);
                game.RunUntil(() => !cups.gameObject.activeSelf);

                // 240: her clothes changed to her second outfit, which the game's intimacy
                // unlocked: the clothes button, the outfit, the confirm button.
                Assert.Equal(Language.Trans("##Guide_240"), TapDialogue());
                Pointed(lady.transform.Find("buttongroup/Clothes"));
                GameFixture.Click(lady, "buttongroup/Clothes");
                LadyExchangeClothesPanel clothes = lady.GetComponentInChildren<LadyExchangeClothesPanel>();
                Assert.Equal(2, clothes.GetComponentsInChildren<RadioButton>().Length);
                RadioButton outfit = clothes.GetComponentsInChildren<RadioButton>().Single(b => b.Index == 1);
                Pointed(outfit.transform);
                outfit.GetComponent<Button>().onClick.Invoke();
                Pointed(clothes.transform.Find("confirmButton"));
                AnswerSave();
                game.Answer(NetChannels.Lady, RqtChangeLadyClothes.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3600); });
                GameFixture.Click(clothes, "confirmButton");
                Saved(GuideEnum.STEP_LADY_CLOTHES);

                // 250: the curtain closes over her while she changes and opens again, the screen's
                // mask goes, and her words, once tapped away, end the step.
                Assert.True(Mask().activeSelf);
                game.RunUntil(() => !Mask().activeSelf, 120);
                Assert.Equal(2, lady.GetComponentInChildren<LadyDesktop>().LadyAvator.Mode.Sid);
                AnswerSave();
                Assert.Equal(Language.Trans("##Guide_250"), TapDialogue());
                Saved(GuideEnum.STEP_QUITE_LADY);

                // 260: the last words end the tutorial; back in the city, the city award is asked
                // for.
                AnswerSave();
                Assert.Equal(Language.Trans("##Guide_260"), TapDialogue());
                Saved(GuideEnum.STEP_TERMINAL);
                Assert.True(GuideTriggerControl.Instance.IsCompleteForceGuide());
                ByteArray award = game.Request(NetChannels.Building, RqtBuildAward.TYPE);
                game.Answer(NetChannels.Building, RqtBuildAward.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(now); d.WriteUInt8(1); d.WriteInt32(0x0004); d.WriteInt32(500); });
                GameFixture.Click(lady, "backButton");
                game.RunUntil(() => game.Request(NetChannels.Building, RqtBuildAward.TYPE) != award);
                NoExceptions();
            }
            finally
            {
                UIManager.Instance.CloseAllWindows();
                NewGame();
                game.SkipTutorial();
            }
        }

        [Fact]
        public void NewPlayer_TappingTheMaskSixTimesAndConfirmingSkipsTheTutorialTo260()
        {
            NewGame();
            try
            {
                AnswerSave();
                TapDialogue();
                TapDialogue();
                Pointed(City("Source1"));
                ForceGuideArrow arrow = UIManager.Instance.CustomRoot.GetComponentInChildren<ForceGuideArrow>();
                Button mask = arrow.transform.Find("mask_top").GetComponent<Button>();
                for (int i = 0; i < 5; i++)
                {
                    mask.onClick.Invoke();
                }
                game.RunFrames(1);
                Assert.Null(game.Prompt());
                mask.onClick.Invoke();
                game.RunFrames(1);
                Assert.Equal(Language.Trans("##1800"), game.Prompt().Info.text);

                ByteArray skipped = game.Request(NetChannels.PlayerInfo, RqtSkipGuide.TYPE);
                game.Answer(NetChannels.PlayerInfo, RqtSkipGuide.TYPE, d => d.WriteUInt8(0));
                GameFixture.Click(game.Prompt(), "confirmBtn");
                game.RunUntil(() => game.Request(NetChannels.PlayerInfo, RqtSkipGuide.TYPE) != skipped);
                Assert.Equal(260, game.Request(NetChannels.PlayerInfo, RqtSkipGuide.TYPE).ReadInt32());
                Assert.Equal(260, Player.Instance.MainState.GetState(MainStateEnum.NEWGUIDE_FORCE));
                Assert.True(GuideTriggerControl.Instance.IsCompleteForceGuide());
                game.RunFrames(1);
                Assert.True(arrow == null);
                NoExceptions();
            }
            finally
            {
                if (!GuideTriggerControl.Instance.IsCompleteForceGuide())
                {
                    NewGame();
                    game.SkipTutorial();
                }
            }
        }
    }
}
