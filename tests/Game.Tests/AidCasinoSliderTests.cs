using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Resources sent to a legion mate's city, the casino's wheel, a hero pack's banner and the
    /// gold-saving window's amount.
    /// </summary>
    [Collection("Game")]
    public class AidCasinoSliderTests : IDisposable
    {
        readonly GameFixture game;
        readonly int gold, subGold, chips, logs;

        public AidCasinoSliderTests(GameFixture game)
        {
            this.game = game;
            gold = Player.Instance.Gold;
            subGold = Player.Instance.SubGold;
            chips = GamblingManager.Instance.GetGamblingCion();
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives back the staff department's level, the legion, the casino,
        /// the gifts, the activities, the gold and the tokens of the login.
        /// </summary>
        public void Dispose()
        {
            UIManager.Instance.CloseAllWindows();
            Player.Instance.City.GetFuncBuilding(BuildingType.CanMouBu).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(9); d.WriteUInt8(0); d.WriteUInt8(0); }));
            if (Player.Instance.LegionMgr.Self != null)
            {
                LegionMailChatTests.LeaveLegion(game);
            }
            GamblingManager.Instance.Reset();
            GamblingManager.Instance.SetGamblingCion(chips);
            Player.Instance.PayGiftManager.ReadByte(GameFixture.Bytes(d => d.WriteUInt8(0)));
            ActivitiesShopMissionsTests.ReadLoginActivities();
            Player.Instance.SetGold(gold);
            Player.Instance.SetSubGold(subGold - Player.Instance.SubGold);
            game.RunFrames(2);
        }

        void NoExceptions()
        {
            game.NotLogged(logs, "Exception");
        }

        static bool Tip(string key)
        {
            return UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>().Any(t => t.transform.Find("m_infoText").GetComponent<Text>().text == Language.Trans(key));
        }

        [Fact]
        public void TransportAid_TheSlidersSetTheAmountsWithinTheStaffsLimit_GoSendsThem_NoneIsRefused()
        {
            // The staff department at level 1 (aid up to 5,000), in a legion with mate 30003.
            Player.Instance.City.GetFuncBuilding(BuildingType.CanMouBu).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(9); d.WriteUInt8(1); d.WriteUInt8(0); }));
            LegionMailChatTests.JoinLegion(game, 509);
            // The map's data, as the city's map button asks for it: the mate's city at (103, 101).
            game.Answer(NetChannels.Maps, NetGetMapData.TYPE, b => b.WriteUInt8(0).WriteUInt16(1)
                .WriteUInt8((byte)MapDataBase.MapDataType.Player).WriteInt16(103).WriteInt16(101).WriteInt32(30003).WriteInt8(5)
                .WriteInt32(0).WriteInt32(0).WriteUTF8("Mate").WriteInt32(509).WriteUTF8("HR").WriteUInt16(2).WriteUInt16(0));
            GameFixture.TapMenu<BattleWorldMenu>();
            game.RunUntil(() => MapWorldScene.Instance != null && game.Scenes.Last() == "BattleMapScene" && MapCellManager.Instance.GetCellByPosition(103, 101).MapData != null, 900);
            try
            {
                // The city tapped, its menu's aid button; the legion's members and the way's time
                // come as the window asks.
                MapEventControl.Instance.SelectCellByPosition(new Vector3(103 * 5 + 2.5f, 0, 101 * 5 + 2.5f));
                game.Answer(NetChannels.Legion, RqtGetLegionMemberList.TYPE, b => b.WriteUInt8(0).WriteUInt16(1).WriteUInt16(50)
                    .WriteInt32(30003).WriteUTF8("Mate").WriteUTF8("").WriteUInt8((byte)LegionPost.Value.Member).WriteInt32(100).WriteInt32(10).WriteInt32(20).WriteInt32(1700000000));
                game.Answer(NetChannels.Maps, RqtGetTransportTime.TYPE, b => b.WriteUInt8(0).WriteInt32(90));
                MapMenuControl.Instance.GetComponentsInChildren<MapCellMenuBtn>().First(b => b.FunctionEnum == MapEnumManager.MapFunctionEnum.AidResources).GetComponent<Button>().onClick.Invoke();
                game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.TransportAidWindow));
                UIWindow window = UIManager.Instance.GetTopWindow();
                game.RunUntil(() => Player.Instance.LegionMgr.Self.GetMemberByPlayerId(30003) != null);
                game.RunFrames(2);
                UISlider[] sliders = new[] { "Wood", "Iron", "Silver" }.Select(r => window.transform.Find(r + "/Slider").GetComponent<UISlider>()).ToArray();
                Assert.Equal(new[] { 5000f, 5000f, 5f }, sliders.Select(s => s.maxValue));
                Assert.Equal(Number2StringUtils.Number2String(Player.Instance.Wood), GameFixture.Text(window, "Wood/Have"));

                // Nothing to send is refused.
                GameFixture.Click(window, "goBtn");
                game.RunFrames(2);
                Assert.True(Tip("##14092"));

                // Wood dragged to 3,000, then iron to 4,000: wood gives way to 1,000.
                sliders[0].value = 3000;
                sliders[0].OnDrag(new PointerEventData());
                sliders[1].value = 4000;
                sliders[1].OnDrag(new PointerEventData());
                Assert.Equal(1000f, sliders[0].value);
                Assert.Equal(Number2StringUtils.Number2String(1000), GameFixture.Text(window, "Wood/Aid"));
                Assert.Equal(Number2StringUtils.Number2String(4000), GameFixture.Text(window, "Iron/Aid"));

                // Go: the request names the mate and the amounts (the server refuses it here, the
                // window stays).
                game.Answer(NetChannels.Maps, RqtStaffTransportAidInfo.TYPE, b => b.WriteUInt8(1));
                GameFixture.Click(window, "goBtn");
                ByteArray sent = null;
                game.RunUntil(() => (sent = game.Request(NetChannels.Maps, RqtStaffTransportAidInfo.TYPE)) != null);
                Assert.Equal(new[] { 30003, 1000, 4000, 0 }, new[] { sent.ReadInt32(), sent.ReadInt32(), sent.ReadInt32(), sent.ReadInt32() });
                UIManager.Instance.CloseWindow(WINDOW_DEF.TransportAidWindow);
            }
            finally
            {
                GameFixture.Click(MapUIScript.Instance.GetComponentInChildren<MapUiBottomView>(), "Switch_Btn");
                game.RunUntil(game.InMainScene, 900);
            }
            NoExceptions();
        }

        /// <summary>
        /// The casino's info, as the main screen asks for it: 15 chips, 10 a pull, no free box,
        /// twelve prizes, the n-th n x 100 of the kind given, else wood; then its building tapped:
        /// the casino's window.
        /// </summary>
        UIWindow OpenCasino(params GamblingPrizeType[] prizes)
        {
            game.Answer(NetChannels.Gambling, RqtGetGamblingInfo.TYPE, d =>
            {
                d.WriteUInt8(0).WriteInt32(15).WriteUInt8((byte)GamblingType.IN_ROULETTE).WriteInt16(10).WriteInt16(90).WriteUInt8(0).WriteBoolean(false).WriteUInt8(12);
                for (int i = 1; i <= 12; i++)
                {
                    d.WriteInt16((short)i).WriteUInt8((byte)(i <= prizes.Length ? prizes[i - 1] : GamblingPrizeType.WOOD)).WriteInt32(100 * i).WriteUInt16(0);
                }
            });
            new RqtGetGamblingInfo(true).Exec();
            game.RunUntil(() => !GamblingManager.Instance.IsStoreData());
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/DuChang").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.GamblingWindow));
            game.RunFrames(2);
            return UIManager.Instance.GetTopWindow();
        }

        [Fact]
        public void Casino_APaidPullTurnsToThePrizeShowsTheAwardAndFreesTheLever_TooFewChipsOpenTheChipPurchase()
        {
            // The first prize 100 gold.
            UIWindow window = OpenCasino(GamblingPrizeType.COIN);
            Transform wheel = window.transform.Find("roulette_Model"), ball = window.transform.Find("ball_Object");
            // The wheel's slots show the prizes' icons.
            Assert.Equal("65000", wheel.Find("Slot1/icon").GetComponent<Image>().sprite.name);
            Assert.Equal("65001", wheel.Find("Slot5/icon").GetComponent<Image>().sprite.name);

            // The lever pulled (its drag's end; the engine stand-in runs no OnGUI): the server's
            // prize is the fifth, 100 gold.
            game.Answer(NetChannels.Gambling, RqtGamblingRouletteDraw.TYPE, d => d.WriteUInt8(0).WriteInt32(5).WriteUInt8(0).WriteUInt8(5).WriteInt32(0x0002).WriteInt32(100));
            CMDCenter.DispatchCmd("StartTurn");
            GameObject mask = window.transform.Find("mask").gameObject;
            RouletteModelItem lever = window.transform.Find("rouletteModel").GetComponent<RouletteModelItem>();
            Assert.True(mask.activeSelf);
            Assert.False(lever.enabled);
            game.RunUntil(() => !mask.activeSelf, 600);
            // The ball stops on the fifth slot, 120 degrees round the wheel (the window shows it
            // until the frame before its end, a step short under the stand-in's linear tween); the
            // award shows and the lever is free.
            float off = ((ball.localEulerAngles.y - wheel.localEulerAngles.y - 120) % 360 + 540) % 360 - 180;
            Assert.InRange(off, -17, 1);
            Assert.NotNull(UIManager.Instance.CustomRoot.GetComponentInChildren<ShowAward>());
            Assert.True(lever.enabled);
            Assert.Equal("5", GameFixture.Text(window, "gamblingCion"));

            // With 5 chips left, the next pull opens the chip purchase.
            CMDCenter.DispatchCmd("StartTurn");
            game.RunFrames(2);
            Assert.True(UIManager.Instance.IsOpen(WINDOW_DEF.QuickBuyBetWindow));
            NoExceptions();
        }

        [Fact]
        public void Casino_APrizeOfTokensAndChipsShowsBothOnTheWheelAndInTheAward()
        {
            // The first prize tokens (subgold), the second chips.
            UIWindow window = OpenCasino(GamblingPrizeType.SUBGOLD, GamblingPrizeType.GAMBLINGCION);
            Transform wheel = window.transform.Find("roulette_Model");
            Assert.Equal(new[] { "65007", "65009" }, new[] { "Slot1", "Slot2" }.Select(s => wheel.Find(s + "/icon").GetComponent<Image>().sprite.name));

            // The lever pulled: the server's prize is the second, its award 100 tokens and 200 chips.
            game.Answer(NetChannels.Gambling, RqtGamblingRouletteDraw.TYPE, d => d.WriteUInt8(0).WriteInt32(5).WriteUInt8(0).WriteUInt8(2).WriteInt32(0x40000 | 0x80000).WriteInt32(100).WriteInt32(200));
            CMDCenter.DispatchCmd("StartTurn");
            game.RunUntil(() => !window.transform.Find("mask").gameObject.activeSelf, 600);
            ShowAward award = UIManager.Instance.CustomRoot.GetComponentInChildren<ShowAward>();
            Assert.Equal(new[] { "65007 +100", "65009 +200" }, award.GetComponentsInChildren<ShowAwardSourceIcon>().Where(i => i.transform.parent != award.transform)
                .Select(i => i.transform.Find("icon").GetComponent<Image>().sprite.name + " " + GameFixture.Text(i, "count")).OrderBy(t => t));
            NoExceptions();
        }

        [Fact]
        public void Casino_AChipPackBoughtAndUsedFromTheQuickPurchaseAddsItsChips()
        {
            UIWindow window = OpenCasino();
            GameFixture.Click(window, "quickBetBtn");
            game.RunFrames(2);
            UIWindow quick = Assert.IsType<QuickBuyBetWindow>(UIManager.Instance.GetTopWindow());
            // The chip pack (2601, 100 chips), none held: its buy button, then the buy-and-use
            // window's button; the server takes 10 gold.
            PropQuickItem pack = Assert.Single(quick.GetComponentsInChildren<PropQuickItem>());
            Assert.Equal(2601, pack.Prop.Sid);
            GameFixture.Click(pack, "m_buyButotn");
            game.RunFrames(2);
            UIWindow use = Assert.IsType<PropUsingWindow>(UIManager.Instance.GetTopWindow());
            game.Answer(NetChannels.PlayerInfo, RqtUsePropByCoin.TYPE, d => d.WriteUInt8(0).WriteInt32(gold - 10));
            GameFixture.Click(use, "m_useBtn");
            game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.PropUsingWindow));
            Assert.Equal(115, GamblingManager.Instance.GetGamblingCion());
            Assert.Equal("115", GameFixture.Text(window, "gamblingCion"));
            NoExceptions();
        }

        /// <summary>
        /// One gift pack of that hero (0: none) and award, as the server's gift list gives it, and
        /// the main screen's gifts button tapped: the pack's page.
        /// </summary>
        PayGiftPage OpenGift(ushort hero, Action<ByteArray> award)
        {
            Player.Instance.PayGiftManager.ReadByte(GameFixture.Bytes(d =>
            {
                d.WriteUInt8(1).WriteUInt16(1).WriteUInt8(0).WriteUInt16(500).WriteUInt8(3).WriteUTF8("").WriteUTF8("").WriteUTF8("")
                    .WriteUInt16(hero).WriteUInt16(0).WriteInt32(0).WriteUInt8(0).WriteUInt16(0).WriteUInt16(0).WriteUInt16(0)
                    .WriteUInt8(0).WriteUInt8(0);
                award(d);
                d.WriteInt32(ServerDateSync.Instance.ServerUTC + 3600);
            }));
            MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnGift").GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            return UIManager.Instance.GetTopWindow().GetComponentInChildren<PayGiftPage>();
        }

        [Fact]
        public void PayGift_AGiftWhoseAwardHoldsTheRoseIsARoseGiftAndShowsIt()
        {
            // No hero or equipment, an award of 10 roses (5650).
            PayGiftPage page = OpenGift(0, d => d.WriteInt32(0x0100).WriteUInt8(2).WriteUInt16(CommonValue.Rose_ITEM_ID).WriteInt32(10));
            Assert.Equal(PayGift.PayGiftType.Rose, page.PayGift.GiftType);
            PayGiftItem rose = Assert.Single(page.GetComponentsInChildren<PayGiftItem>());
            Assert.Equal(new[] { "玫瑰", "10" }, new[] { GameFixture.Text(rose, "priceDesc"), GameFixture.Text(rose, "countDesc") });
            NoExceptions();
        }

        [Fact]
        public void PayGift_AHeroPacksBannerOpensItsHero()
        {
            // A gift pack of hero 1.
            GameFixture.Click(OpenGift(1, d => d.WriteInt32(0x20000).WriteUInt8(1).WriteUInt16(1)), "banner_Image");
            game.RunFrames(2);
            UIWindow hero = Assert.IsType<HeroPreviewWindow>(UIManager.Instance.GetTopWindow());
            Assert.StartsWith(BaseConfig<Hero, HeroFactory>.GetConfig(1).Name, GameFixture.Text(hero, "m_name"));
            NoExceptions();
        }

        [Fact]
        public void ManageGold_ATypedAmountMovesTheSlider_TheSliderWritesTheAmount()
        {
            // The login's activities with the gold saving open, nothing saved.
            Player.Instance.CommonActivityMgr.ReadByte(GameFixture.Bytes(d =>
            {
                d.WriteUInt8(1).WriteBoolean(true).WriteUInt8(0);
                d.WriteUInt8(4).WriteUInt8(0);
                for (int i = 2; i < CommonActivityManager.LOGIN_COUNT; i++)
                {
                    d.WriteUInt8(1).WriteBoolean(false);
                }
            }));
            MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnEvent").GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            UIWindow activities = UIManager.Instance.GetTopWindow();
            // Its icon, then its tier's save button.
            activities.GetComponentsInChildren<ActivityIcon>().First(i => i.Activity is ManageGold).Radio.GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            GameFixture.Click(activities.GetComponentInChildren<ManageGoldActivityItem>(), "m_buyBtn");
            game.RunFrames(2);
            UIWindow window = Assert.IsType<ManageGoldActivityBuyWindow>(UIManager.Instance.GetTopWindow());
            UISlider slider = window.transform.Find("leve_Slider").GetComponent<UISlider>();
            InputField input = window.transform.Find("value_Input").GetComponent<InputField>();

            // An amount typed, the field left: the slider moves there.
            GameFixture.Type(window, "value_Input", "300");
            Assert.Equal(300f, slider.value);
            // The slider moved: the amount follows.
            slider.value = 450;
            Assert.Equal("450", input.text);
            NoExceptions();
        }
    }
}
