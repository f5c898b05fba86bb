/*
 * Runs the hero equipment screens and a scout mail from start to finish. Each server reply is
 * queued with game.Answer before the tap that sends its request, pushes go in through game.Push,
 * and RunUntil or RunFrames moves the game on until the UI or the player's managers show the
 * result. The helpers build on each other: OpenHero gives hero 1's card, Tap presses a button and
 * checks which window came up, and Choose picks a row in a slot list and waits for that list to
 * close. The constructor records silver and the log count, and Dispose puts the login state back
 * and asserts that no exception was logged after that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The heroes' equipment, from the hero menu's card (its bag and slots), and a scout mail's
    /// defenders.
    /// </summary>
    [Collection("Game")]
    public class HeroEquipTests : IDisposable
    {
        readonly GameFixture game;
        /// <summary>
        /// Snapshots taken at construction. Tests measure spending against silver, such as silver -
        /// 100, and Dispose restores it. Dispose reads only the logs added after the logs count, so
        /// output from earlier tests is not counted.
        /// </summary>
        readonly int silver, logs;

        public HeroEquipTests(GameFixture game)
        {
            this.game = game;
            silver = Player.Instance.Silver;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives the player back the heroes, equipment and silver of the
        /// login, and no mails.
        /// </summary>
        public void Dispose()
        {
            Player p = Player.Instance;
            // Windows close first, then the login's heroes and equipment come back, then silver,
            // then mails. Two frames let the UI settle before the log check.
            UIManager.Instance.CloseAllWindows();
            game.LoginArmy();
            // SetSource takes wood, iron and silver. Wood and iron are passed back at their
            // current values, so only silver is reset.
            p.SetSource(p.Wood, p.Iron, silver);
            p.MailMgr.Reset();
            game.RunFrames(2);
            // Only lines starting with "Exception" count as failures. The lines found are joined
            // to form the assertion message.
            string[] errors = game.Logs.Skip(logs).Where(l => l.StartsWith("Exception")).ToArray();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        /// <summary>
        /// The server pushes item 103 (rating 5) at its top level 10, not recast, with id 1001.
        /// </summary>
        void PushTopItem()
        {
            game.Push(NetChannels.Server2Client, b =>
            {
                // The push holds the type, a count of 1, sid 103, level 10, three zero bytes (the
                // item is not recast), then the item's id 1001.
                b.WriteUInt8((byte)ServerMessageListener.PushType.Equips);
                b.WriteInt8(1);
                b.WriteUInt16(103);
                b.WriteUInt8(10);
                b.WriteUInt8(0); b.WriteUInt8(0); b.WriteUInt8(0);
                b.WriteInt32(1001);
            });
            // Waits until the equip manager knows id 1001, so the bag and slot lists built
            // afterwards include the blade.
            game.RunUntil(() => Player.Instance.EquipMgr.GetEquip(1001) != null);
        }

        /// <summary>
        /// Hero 1's card from the hero menu: its base tab with the bag and the five slots.
        /// </summary>
        HeroBasePanel OpenHero()
        {
            GameFixture.TapMenu<HeroMenu>();
            // Two frames let the hero menu build its officer cards before they are searched.
            game.RunFrames(2);
            // Single throws unless exactly one card belongs to hero 1. Clicking that card's icon
            // opens the card window that holds the HeroBasePanel.
            GameFixture.Click(UIManager.Instance.WindowRoot.GetComponentsInChildren<OfficerItem>().Single(i => i.Hero.Sid == 1), "m_heroIcon");
            game.RunFrames(2);
            return UIManager.Instance.GetTopWindow().GetComponentInChildren<HeroBasePanel>();
        }

        /// <summary>
        /// Taps the panel's button of that name and gives the window it opens.
        /// </summary>
        T Tap<T>(Component owner, string button) where T : UIWindow
        {
            GameFixture.Click(owner, button);
            game.RunFrames(2);
            // Assert.IsType checks the exact type of the top window and returns it cast, so a
            // different window on top fails here and not at a later lookup.
            return Assert.IsType<T>(UIManager.Instance.GetTopWindow());
        }

        static List<HeroEquipmentIDetailtem> Rows(HeroEquipmentWindow list)
        {
            // Reads the rows from the LoopListController under the window's scrollRect child.
            // Tests index the result in the order it comes back.
            return list.transform.Find("scrollRect").GetComponent<LoopListController>().GetItemComponent<HeroEquipmentIDetailtem>();
        }

        static string Name(HeroEquipmentIDetailtem row)
        {
            return row.transform.Find("m_nameTxt").GetComponent<Text>().text;
        }

        static HeroEquip Slot(HeroBasePanel panel, int type)
        {
            // The slot child is found by number: type 1 gives "Equip1", the main hand. EquipData
            // is null while the slot is empty, as after the blade is taken off.
            return panel.transform.Find("Equip" + type).GetComponent<HeroEquipItem>().EquipData;
        }

        /// <summary>
        /// Taps the row of that item in the slot's list, the server agreeing to the request of that
        /// type (wear or change).
        /// </summary>
        void Choose(HeroEquipmentWindow list, ushort sid, byte type)
        {
            // The answer is queued before the click so the request the click sends finds it. A
            // single 0 byte is the reply these tests give for an accepted request.
            game.Answer(NetChannels.HeroEquip, type, d => d.WriteUInt8(0));
            Rows(list).Single(r => r.HeroEquip.Sid == sid).GetComponent<Button>().onClick.Invoke();
            // The list window closes once the reply is handled. Two more frames let the hero card
            // refresh its slots before they are read.
            game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.HeroEquipmentWindow));
            game.RunFrames(2);
        }

        [Fact]
        public void Equipment_TheLoginsAndAPushedItemShowInTheBagAndTheSlotsListAndTheHeroWearsChangesAndTakesOff()
        {
            // Pushed first so the blade is already in the bag when the card and its lists are
            // built.
            PushTopItem();
            HeroBasePanel panel = OpenHero();
            Hero hero = Player.Instance.HeroMgr.GetHero(1);
            // Baseline attack with nothing worn. Each later check adds the worn item's values to
            // it.
            decimal attack = hero.Attack;

            // The bag: the login's sword and armour at level 1, the pushed blade at 10, rated first.
            HeroEquipmentWindow bag = Tap<HeroEquipmentWindow>(panel, "EquipBag");
            List<HeroEquipmentIDetailtem> rows = Rows(bag);
            // The rating-5 blade sorts first. The other two rows are compared after an ordinal
            // sort because their order is not what is being checked.
            Assert.Equal("青龙偃月刀 等级10", Name(rows[0]));
            Assert.Equal(new[] { "皮甲 等级1", "铁剑 等级1" }, rows.Skip(1).Select(Name).OrderBy(n => n, StringComparer.Ordinal));
            // The armour's first description line gives its defense at level 1.
            Assert.Equal("武将防御：+10", GameFixture.Text(rows.Single(r => r.HeroEquip.Sid == 102), "Descs/0/text1"));
            GameFixture.Click(bag, "backButton");

            // The main hand's list holds its two; the sword worn adds its attack.
            HeroEquipmentWindow list = Tap<HeroEquipmentWindow>(panel, "Equip1");
            // Only the two weapons are listed for the main hand, the blade 103 before the sword
            // 101. The armour 102 is left out.
            Assert.Equal(new ushort[] { 103, 101 }, Rows(list).Select(r => r.HeroEquip.Sid));
            Choose(list, 101, RqtHeroEquipWear.TYPE);
            Assert.Equal(101, Slot(panel, 1).Sid);
            // Once worn, the sword's id 1 is no longer in the equip manager, so a worn item leaves
            // the bag.
            Assert.Null(Player.Instance.EquipMgr.GetEquip(1));
            // The sword at level 1 adds 10 attack.
            Assert.Equal(attack + 10, hero.Attack);

            // Changing: the worn sword's change button lists the other, which takes its place.
            HeroEquipmentInfodWindow info = Tap<HeroEquipmentInfodWindow>(panel, "Equip1");
            Assert.Equal("更换", info.transform.Find("m_rightButton").GetComponent<UIButton>().Text);
            list = Tap<HeroEquipmentWindow>(info, "m_rightButton");
            // The change list holds only the blade and not the sword already worn.
            Assert.Equal(new ushort[] { 103 }, Rows(list).Select(r => r.HeroEquip.Sid));
            Choose(list, 103, RqtHeroEquipReplace.TYPE);
            Assert.Equal(103, Slot(panel, 1).Sid);
            // The replaced sword is back in the manager under id 1.
            Assert.NotNull(Player.Instance.EquipMgr.GetEquip(1));
            // 300 is the blade's level-10 attack property 200 plus its quality attack row 100, the
            // two values the info test reads. The sword's 10 is gone.
            Assert.Equal(attack + 200 + 100, hero.Attack);

            // Taking it off.
            info = Tap<HeroEquipmentInfodWindow>(panel, "Equip1");
            game.Answer(NetChannels.HeroEquip, RqtHeroEquipUnload.TYPE, d => d.WriteUInt8(0));
            // The middle button unloads the item. The queued reply lets the info window close.
            GameFixture.Click(info, "m_middleButton");
            game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.HeroEquipmentInfodWindow));
            game.RunFrames(2);
            Assert.Null(Slot(panel, 1));
            // Three items remain in the manager: the sword, the armour and the blade, all back in
            // the bag.
            Assert.Equal(3, Player.Instance.EquipMgr.GetEquipCount());
            // With the slot empty, attack is back to the baseline.
            Assert.Equal(attack, hero.Attack);
        }

        [Fact]
        public void Upgrade_SpendsTheLevelsSilverAndIsRefusedWithTooLittleAndTheTopRatedItemRecasts()
        {
            Player p = Player.Instance;
            HeroBasePanel panel = OpenHero();
            // The sword is worn so that its slot opens the info window with the upgrade button.
            Choose(Tap<HeroEquipmentWindow>(panel, "Equip1"), 101, RqtHeroEquipWear.TYPE);

            // Level 1 to 2 costs 100 silver; then 2 to 3 costs 200.
            HeroEquipmentInfodWindow info = Tap<HeroEquipmentInfodWindow>(panel, "Equip1");
            // The cost button object lasts through the upgrade, so the same reference is read
            // again afterwards.
            UIButton cost = info.transform.Find("m_sliverButton").GetComponent<UIButton>();
            Assert.Equal("100", cost.Text);
            game.Answer(NetChannels.HeroEquip, RqtHeroEquipUpgrad.TYPE, d => d.WriteUInt8(0));
            GameFixture.Click(info, "m_leftButton");
            // Waits on the level label, which changes only after the queued upgrade reply has been
            // handled.
            game.RunUntil(() => GameFixture.Text(info, "m_levelTxt") == "等级2");
            Assert.Equal(silver - 100, p.Silver);
            Assert.Equal("200", cost.Text);
            // The attack property goes from 10 at level 1 to 20 at level 2.
            Assert.Equal("武将攻击：+20", GameFixture.Text(info, "Properties/0/text1"));

            // With 150 silver it is refused at once.
            p.SetSource(p.Wood, p.Iron, 150);
            GameFixture.Click(info, "m_leftButton");
            // Five frames give the tip time to appear in the hint root.
            game.RunFrames(5);
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<Text>().text == "升级条件不足");
            // Level and silver are both unchanged after the refusal.
            Assert.Equal("等级2", GameFixture.Text(info, "m_levelTxt"));
            Assert.Equal(150, p.Silver);
            GameFixture.Click(info, "backButton");

            // The rating-5 blade at its top level: its left button recasts for 5,000 silver, and the
            // server's percents (attack 15, defense 10, soldiers 20) raise its properties.
            p.SetSource(p.Wood, p.Iron, silver);
            PushTopItem();
            info = Tap<HeroEquipmentInfodWindow>(panel, "Equip1");
            // The info window's change button lists the blade, which replaces the worn sword.
            Choose(Tap<HeroEquipmentWindow>(info, "m_rightButton"), 103, RqtHeroEquipReplace.TYPE);
            info = Tap<HeroEquipmentInfodWindow>(panel, "Equip1");
            Assert.Equal("重铸", info.transform.Find("m_leftButton").GetComponent<UIButton>().Text);
            // The recast cost is shown with a thousands separator.
            Assert.Equal("5,000", info.transform.Find("m_sliverButton").GetComponent<UIButton>().Text);
            // The reply is a success byte, then the recast percents for attack (15), defense (10)
            // and soldiers (20).
            game.Answer(NetChannels.HeroEquip, RqtEquipRecast.TYPE, d => { d.WriteUInt8(0); d.WriteUInt8(15); d.WriteUInt8(10); d.WriteUInt8(20); });
            GameFixture.Click(info, "m_leftButton");
            // Waits until exactly 5,000 silver has been spent.
            game.RunUntil(() => p.Silver == silver - 5000);
            game.RunFrames(2);
            // Attack 200 plus 15% gives 230.
            Assert.Equal("武将攻击：+230", GameFixture.Text(info, "Properties/0/text1"));
            // Soldiers 100 plus 20% gives 120. The defense percent has no row because the blade
            // has no defense property.
            Assert.Equal("部队携带兵力：+120", GameFixture.Text(info, "Properties/1/text1"));
        }

        [Fact]
        public void Info_ShowsThePropertiesAndAQualityPagePerQualityPropertyAndAListRowOpensThePreview()
        {
            PushTopItem();
            HeroBasePanel panel = OpenHero();
            // The blade is worn so that the slot's info window shows it.
            Choose(Tap<HeroEquipmentWindow>(panel, "Equip1"), 103, RqtHeroEquipWear.TYPE);

            // Its two properties at level 10 with their recast tops; the third row hidden.
            HeroEquipmentInfodWindow info = Tap<HeroEquipmentInfodWindow>(panel, "Equip1");
            // Each property row shows its value and its recast top: 240 is 200 × 1.2 and 120 is
            // 100 × 1.2.
            Assert.Equal(new[] { "武将攻击：+200", "（最高+240）", "部队携带兵力：+100", "（最高+120）" },
                new[] { "Properties/0/text1", "Properties/0/text2", "Properties/1/text1", "Properties/1/text2" }.Select(t => GameFixture.Text(info, t)));
            // With two properties, the third row and the max tip stay hidden.
            Assert.False(info.transform.Find("Properties/2").gameObject.activeSelf);
            Assert.False(info.transform.Find("m_maxTip").gameObject.activeSelf);

            // A page per quality property, each its quality 1 row (the current), and a dot each.
            PageController pages = info.transform.Find("m_pageView").GetComponent<PageController>();
            // There are two pages, one for each quality property.
            Assert.Equal(2, pages.Length);
            Assert.Equal("武将攻击：+100（当前）", pages.GetPage(0).GetChild(0).Find("text1").GetComponent<Text>().text);
            Assert.Equal("部队携带兵力：+50（当前）", pages.GetPage(1).GetChild(0).Find("text1").GetComponent<Text>().text);
            // Page 1 shows only its first row, so its second row is inactive.
            Assert.False(pages.GetPage(1).GetChild(1).gameObject.activeSelf);
            Buttongroup dots = info.transform.Find("m_pagePointGroup").GetComponent<Buttongroup>();
            Assert.True(dots.gameObject.activeSelf);
            // There is one dot button per page.
            Assert.Equal(2, dots.buttons.Count);
            GameFixture.Click(info, "backButton");

            // The bag's armour row, its three stars, previews it at its top level.
            HeroEquipmentWindow bag = Tap<HeroEquipmentWindow>(panel, "EquipBag");
            HeroEquipmentIDetailtem row = Rows(bag).Single(r => r.HeroEquip.Sid == 102);
            // The stars are named 1 to 5, and the armour lights the first three.
            Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => row.transform.Find("stars/" + i).gameObject.activeSelf));
            row.GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            EquipPreviewWindow preview = Assert.IsType<EquipPreviewWindow>(UIManager.Instance.GetTopWindow());
            // The preview shows the armour at Lv.10, even though the bag's armour is level 1.
            Assert.Equal("皮甲 Lv.10", GameFixture.Text(preview, "m_name"));
            Assert.Equal("胸甲", GameFixture.Text(preview, "m_part"));
            Assert.Equal(3, preview.GetComponentsInChildren<StarLevelNormalItem>().Length);
        }

        [Fact]
        public void ScoutMail_ADefendedPlacesMailShowsItsHeroesTroopsAndEquipmentAnUndefendedOnesItsTip()
        {
            // The battle reports' unit with one new mail, from the mail menu.
            game.Answer(NetChannels.Mail, RqtGetAllUnreadCount.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(0); b.WriteUInt16(1); b.WriteInt32(3); b.WriteBoolean(true); b.WriteInt32(1); });
            // The mail menu sends the unread-count request queued above. The reply names unit 3
            // with one new mail, and the later click picks unit 3 by its ID.
            GameFixture.TapMenu<MailMenu>();
            game.RunUntil(() => UIManager.Instance.WindowRoot.GetComponentsInChildren<MailUnitItem>().Length > 0);
            // Its list: scout reports (type 4) of level 4 on "Camp", 51 defended, 52 not.
            game.Answer(NetChannels.Mail, RqtMails.TYPE, b =>
            {
                // Success byte, then a count of 2 mails. Each mail carries its type, id, time
                // 1700000000 + id, title and the place's level 4 and name.
                b.WriteUInt8(0);
                b.WriteUInt8(2);
                foreach (int id in new[] { 51, 52 })
                {
                    b.WriteUInt8(BattleMail.SCOUT);
                    b.WriteInt32(id); b.WriteInt32(1700000000 + id); b.WriteBoolean(false); b.WriteUTF8("Scout"); b.WriteBoolean(false);
                    b.WriteUInt8(0); b.WriteUInt8(4); b.WriteUTF8("Camp"); b.WriteInt32(300); b.WriteInt32(3000);
                }
            });
            // Opening unit 3 sends the mail-list request queued above.
            UIManager.Instance.WindowRoot.GetComponentsInChildren<MailUnitItem>().Single(i => i.Unit.ID == 3).GetComponent<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.WindowRoot.GetComponentsInChildren<BattleMailItem>().Length == 2);

            // A report's head: its id, the scout's place "Camp" at 104,107 and its resources.
            void Report(ByteArray b, int id)
            {
                // Success byte, then type, id, time, title and an empty string, then the place's
                // coordinates and name.
                b.WriteUInt8(0);
                b.WriteUInt8(BattleMail.SCOUT);
                b.WriteInt32(id); b.WriteInt32(1700000000 + id); b.WriteBoolean(true); b.WriteUTF8("Scout"); b.WriteUTF8("");
                b.WriteBoolean(false); b.WriteBoolean(false);
                b.WriteUInt8(0); b.WriteUInt16(104); b.WriteUInt16(107); b.WriteUTF8("Camp");
                // A resource count of 3 followed by three amounts of 1000.
                b.WriteUInt8(3); b.WriteInt32(1000); b.WriteInt32(1000); b.WriteInt32(1000);
            }

            // The report: heroes 1 and 2 lead, soldiers 101 (100) and 201 (200), the blade and the
            // armour worn.
            game.Answer(NetChannels.Mail, RqtMailInfo.TYPE, b =>
            {
                Report(b, 51);
                // true marks the place as defended, and the defense follows. Report 52's reply
                // stops after false.
                b.WriteBoolean(true); b.WriteUInt8(4);
                b.WriteUInt8(9);
                // Three leader slots, each a hero sid and two bytes. The third sid is 0, so that
                // slot is empty.
                foreach (ushort hero in new ushort[] { 1, 2, 0 })
                {
                    b.WriteUInt16(hero); b.WriteUInt8(0); b.WriteUInt8(0);
                }
                // Three soldier sids, then their three counts in the same order. The zero entries
                // leave the third slot empty.
                foreach (ushort soldier in new ushort[] { 101, 201, 0 }) b.WriteUInt16(soldier);
                foreach (ushort count in new ushort[] { 100, 200, 0 }) b.WriteUInt16(count);
                // Fifteen equipment entries: the first two are the blade 103 and the armour 102,
                // and all the rest are 0.
                for (int i = 0; i < 15; i++)
                {
                    b.WriteUInt16((ushort)(i == 0 ? 103 : i == 1 ? 102 : 0)); b.WriteUInt8(1);
                }
            });
            // Opening a mail item sends RqtMailInfo, which is answered with the defended report
            // queued above.
            UIManager.Instance.WindowRoot.GetComponentInChildren<BattleMailItem>().GetComponent<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.ScoutMailWindow));
            game.RunFrames(2);

            ScoutMailWindow window = Assert.IsType<ScoutMailWindow>(UIManager.Instance.GetTopWindow());
            Assert.Equal("赵云", GameFixture.Text(window, "m_heroNameTxt"));
            Transform defense = window.transform.Find("m_defenseTsf");
            // Leaders 0 and 1 hold heroes 1 and 2. Leader2 is hidden because its sid is 0.
            Assert.Equal(new ushort[] { 1, 2 }, new[] { "Leader0", "Leader1" }.Select(h => defense.Find(h).GetComponent<HeroHeadItem>().Hero.Sid));
            Assert.False(defense.Find("Leader2").gameObject.activeSelf);
            // Hero 1's rating, 3, lights the first three of the five stars.
            Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => defense.Find("Star" + i).gameObject.activeSelf));
            // The soldier counts show 100 and 200, and the third soldier slot is hidden.
            Assert.Equal(new[] { "100", "200" }, new[] { "Soldier0", "Soldier1" }.Select(s => GameFixture.Text(defense.Find(s), "m_countTxt")));
            Assert.False(defense.Find("Soldier2").gameObject.activeSelf);
            // The first two equipment entries appear in Equip1 and Equip2. Equip3 stays empty
            // because its entry is 0.
            Assert.Equal(103, defense.Find("Equip1").GetComponent<HeroEquipItem>().EquipData.Sid);
            Assert.Equal(102, defense.Find("Equip2").GetComponent<HeroEquipItem>().EquipData.Sid);
            Assert.Null(defense.Find("Equip3").GetComponent<HeroEquipItem>().EquipData);
            Assert.True(window.gameObject.activeSelf);
            // A defended place hides the no-defense tip.
            Assert.False(window.transform.Find("m_noFightTxtTip").gameObject.activeSelf);
            GameFixture.Click(window, "backButton");
            game.RunFrames(2);

            // The undefended place's report: the window shows its tip in place of the defense.
            game.Answer(NetChannels.Mail, RqtMailInfo.TYPE, b =>
            {
                Report(b, 52);
                b.WriteBoolean(false);
            });
            // The second mail item is opened with the undefended reply queued.
            UIManager.Instance.WindowRoot.GetComponentsInChildren<BattleMailItem>()[1].GetComponent<Button>().onClick.Invoke();
            // Waits on the type of the top window, because the back button closed the earlier
            // ScoutMailWindow.
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is ScoutMailWindow);
            game.RunFrames(2);
            window = Assert.IsType<ScoutMailWindow>(UIManager.Instance.GetTopWindow());
            defense = window.transform.Find("m_defenseTsf");
            Assert.True(window.gameObject.activeSelf);
            // The window stays active, but its defense block is hidden and the tip takes its
            // place.
            Assert.False(defense.gameObject.activeSelf);
            Assert.True(window.transform.Find("m_noFightTxtTip").gameObject.activeSelf);
            Assert.Equal("该地没有驻防部队", GameFixture.Text(window, "m_noFightTxtTip"));
        }
    }
}
