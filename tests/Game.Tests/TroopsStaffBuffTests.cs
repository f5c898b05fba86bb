using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A troop's hero properties and soldier slots from the barracks, the staff department's
    /// daily boxes and the legion's buffs, as the player taps them from the main screen.
    /// </summary>
    [Collection("Game")]
    public class TroopsStaffBuffTests : IDisposable
    {
        readonly GameFixture game;
        readonly int gold, wood, iron, silver, refresh, logs;

        public TroopsStaffBuffTests(GameFixture game)
        {
            this.game = game;
            Player p = Player.Instance;
            gold = p.Gold; wood = p.Wood; iron = p.Iron; silver = p.Silver;
            refresh = p.DailyManager.RefreshTime;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives the player back the login's army, buildings, daily points,
        /// resources and legion.
        /// </summary>
        public void Dispose()
        {
            Player p = Player.Instance;
            // Leaving the legion opens the legion list, closed with the other windows.
            if (p.LegionMgr.Self != null)
            {
                LegionMailChatTests.LeaveLegion(game);
            }
            UIManager.Instance.CloseAllWindows();
            game.LoginArmy();
            p.BattalionMgr.SetSoldier(101, 0);
            SetLevel(BuildingType.JunYing, 0);
            SetLevel(BuildingType.CanMouBu, 0);
            p.DailyManager.ResetByte(GameFixture.Bytes(d => d.WriteInt32(refresh)));
            p.SetGold(gold);
            p.SetSource(wood, iron, silver);
            game.RunFrames(2);
        }

        void NoExceptions()
        {
            game.NotLogged(logs, "Exception");
        }

        // The function building at that level, as the login sends it (sid, level, plot).
        static void SetLevel(BuildingType type, byte level)
        {
            Player.Instance.City.GetFuncBuilding(type).BytesRead(GameFixture.Bytes(d => { d.WriteUInt16((ushort)type); d.WriteUInt8(level); d.WriteUInt8(0); }));
        }

        // Troop 1 as the login sends it: no soldiers, not out, hero 1 its leader, that preset.
        static void LedTroop(ushort preset)
        {
            Player.Instance.BattalionMgr.TroopsBytesRead(GameFixture.Bytes(d => d.WriteUInt8(1).WriteUInt8(1).WriteUInt8(0).WriteInt32(0)
                .WriteUInt16(1).WriteUInt16(0).WriteUInt16(0).WriteUInt16(preset).WriteUInt16(0).WriteUInt16(0)));
        }

        // The barracks tapped, its troops tab, troop 1's card: the troop's setting window.
        TroopsSettingWindow OpenTroop()
        {
            SetLevel(BuildingType.JunYing, 1);
            game.RunFrames(1);
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/JunYing").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunFrames(2);
            UIWindow barracks = UIManager.Instance.GetTopWindow();
            GameFixture.Click(barracks, "btngroup/Troops");
            game.RunFrames(2);
            barracks.GetComponentInChildren<NormalizeTroopsItem>().GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            return Assert.IsType<TroopsSettingWindow>(UIManager.Instance.GetTopWindow());
        }

        [Fact]
        public void TroopHeroInfo_ListsThePropertiesOfCommonConfig405()
        {
            LedTroop(101);
            Player.Instance.BattalionMgr.SetSoldier(101, 50);
            TroopsSettingWindow setting = OpenTroop();
            GameFixture.Click(setting, "HeroInfoButton");
            game.RunFrames(2);

            UIWindow window = Assert.IsType<HeroPropertyWindow>(UIManager.Instance.GetTopWindow());
            string[] rows = window.GetComponentsInChildren<StatusPropertyItem>().Select(i => i.transform.Find("infoText").GetComponent<Text>().text + " " + i.transform.Find("resultText").GetComponent<Text>().text).ToArray();
            Assert.Equal(new[] { "部队携带兵力 +300", "武将攻击 +10", "武将防御 +50", "步兵攻击力 +1", "士兵防御力 +0" }, rows);
            NoExceptions();
        }

        [Fact]
        public void SoldierSlot_OpensTheChoiceOfItsTypeAndAPickSetsTheTroopsSoldier()
        {
            LedTroop(0);
            Player.Instance.BattalionMgr.SetSoldier(101, 80);
            TroopsSettingWindow setting = OpenTroop();
            FormationSoldierItem[] slots = setting.GetComponentsInChildren<FormationSoldierItem>();
            Assert.Equal(new byte[] { Soldier.Bubing, Soldier.Qibing, Soldier.Paobing }, slots.Select(s => s.Type));
            Assert.Equal("0/100", slots[0].transform.Find("s_count").GetComponent<Text>().text);

            // Confirmed with none picked: nothing is sent (the answer waiting for it stays unused).
            game.Answer(NetChannels.Troops, RqtTroopsSoldierSetting.Type, d => d.WriteUInt8(0));
            slots[0].GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            UIWindow choice = Assert.IsType<ChooseSoldierWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal("选择步兵", choice.transform.Find("titleText").GetComponent<Text>().text);
            SoldierSelectItem item = Assert.Single(choice.GetComponentsInChildren<SoldierSelectItem>());
            Assert.False(item.transform.Find("border").gameObject.activeSelf);
            GameFixture.Click(choice, "sure_btn");
            game.RunFrames(10);
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ChooseSoldierWindow));
            Assert.Equal("0/100", slots[0].transform.Find("s_count").GetComponent<Text>().text);

            // Picked and confirmed: the server sets the troop's infantry, which its slot shows.
            slots[0].GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            choice = UIManager.Instance.GetTopWindow();
            item = choice.GetComponentInChildren<SoldierSelectItem>();
            GameFixture.Click(item, "btnSelf");
            Assert.True(item.transform.Find("border").gameObject.activeSelf);
            GameFixture.Click(choice, "sure_btn");
            game.RunUntil(() => setting.transform.Find("soldier_items/1/s_count").GetComponent<Text>().text == "80/100");
            ByteArray request = game.Request(NetChannels.Troops, RqtTroopsSoldierSetting.Type);
            Assert.Equal(1, request.ReadInt32());
            Assert.Equal(101, request.ReadUInt16());
            NoExceptions();
        }

        [Fact]
        public void StaffBox_OpenedAddsItsAwardWithTheDepartmentsBonus()
        {
            // The staff department at level 2; the server's daily points push: 20 points, daily
            // activity 1 done once, which opens the first box (award 1, 100 gold).
            SetLevel(BuildingType.CanMouBu, 2);
            game.Push(NetChannels.Server2Client, b => b.WriteUInt8((byte)ServerMessageListener.PushType.DailyActive).WriteInt16(20).WriteUInt16(1).WriteUInt8(1));
            game.RunUntil(() => Player.Instance.DailyManager.TotalIntegral == 20);
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/CanMouBu").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.StaffWindow));
            game.RunFrames(2);
            BoxItem box = UIManager.Instance.GetTopWindow().GetComponentInChildren<StaffDailyPanel>().transform.Find("boxContent").GetComponentsInChildren<BoxItem>()[0];
            Assert.True(box.transform.Find("lightImg").gameObject.activeSelf);

            game.Answer(NetChannels.DailyActive, RqtBoxAward.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(box, "BoxBtn");
            game.RunUntil(() => Player.Instance.DailyManager.CheckOpened(1));
            game.RunFrames(2);

            // CommonConfig 317 names award 1 first: at level 2 it brings 250 * 2 * 1 + 1000 wood
            // and iron beside its gold.
            Assert.Equal(gold + 100, Player.Instance.Gold);
            Assert.Equal(wood + 1500, Player.Instance.Wood);
            Assert.Equal(iron + 1500, Player.Instance.Iron);
            Assert.Equal(silver, Player.Instance.Silver);
            Assert.True(box.transform.Find("OpenedImg").gameObject.activeSelf);
            Assert.NotNull(UIManager.Instance.CustomRoot.GetComponentInChildren<ShowAward>());
            NoExceptions();
        }

        [Fact]
        public void LegionBuffs_AreListedEachOpenToThePostsThatMayRenewIt()
        {
            // In a legion, appointed its war guidance (post 2) by the server's push.
            LegionMailChatTests.JoinLegion(game, 510);
            game.Push(NetChannels.Server2Client, b => b.WriteUInt8((byte)ServerMessageListener.PushType.LegionPost).WriteInt32(Player.Instance.UserID).WriteUInt8((byte)LegionPost.Value.WarGuidance));
            game.RunUntil(() => Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue == LegionPost.Value.WarGuidance);

            // The legion menu, the legion's management, its buffs.
            GameFixture.TapMenu<LegionMenu>();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.LegionWindow));
            game.RunFrames(2);
            GameFixture.Click(UIManager.Instance.GetTopWindow(), "guanLiBtn");
            game.RunFrames(2);
            UIManager.Instance.CustomRoot.GetComponentInChildren<LegionManagementPrompt>().transform.Find("_uiLegionBuffBtn").GetComponent<Clickable>().OnPointerClick(null);
            game.RunFrames(2);
            UIWindow window = Assert.IsType<LegionBuffWindow>(UIManager.Instance.GetTopWindow());

            // BaseGain 4401 (priority 1) is renewed by the marshal and the war guidance, 4402 by the
            // marshal alone.
            LegionBuffItem[] items = window.GetComponentsInChildren<LegionBuffItem>();
            Assert.Equal(new ushort[] { 4401, 4402 }, items.Select(i => i.Buff.Sid));
            Assert.Equal(new[] { "攻城拔寨", "兵强马壮" }, items.Select(i => i.transform.Find("nameTxt").GetComponent<Text>().text));
            Assert.Equal(new[] { "步兵攻击力提高+1", "部队携带兵力提高+100" }, items.Select(i => i.transform.Find("postValueTxt").GetComponent<Text>().text));
            Assert.Equal(new[] { true, false }, items.Select(i => i.transform.Find("openBtn").gameObject.activeSelf));
            Assert.Equal(new[] { "消耗1000金坷垃", "消耗2000金坷垃" }, items.Select(i => GameFixture.Text(i, "costTxt")));
            NoExceptions();
        }
    }
}
