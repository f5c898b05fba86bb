/*
 * Pushes unrequested server messages through the fixture's game server and checks the screen that
 * each one reaches: a legion chat line, a watchtower attack, a legion invitation and a march route
 * on the world map. The first three go on Server2Client with the push type as first byte, added by
 * the Push helper, while the march uses the map push channel. Where a test first needs a request
 * answered, it queues the reply with Answer before the action that sends it. Dispose closes all
 * windows and fails the test if any exception was logged after its constructor ran.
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
    /// What the server pushes unasked reaches what the player sees: a legion mate's chat line, an
    /// attack on the city, a legion invitation (Server2Client, by the kind's type byte), a march on
    /// the open world map (channel 2002).
    /// </summary>
    [Collection("Game")]
    public class PushTests : IDisposable
    {
        readonly GameFixture game;
        /// <summary>
        /// The log count at construction; the log is shared by the whole collection, so Dispose
        /// looks only at lines after it.
        /// </summary>
        readonly int logStart;

        public PushTests(GameFixture game)
        {
            this.game = game;
            logStart = game.Logs.Count;
        }

        public void Dispose()
        {
            UIManager.Instance.CloseAllWindows();
            game.RunFrames(2);
            // Only lines that start with Exception count here; the fixture prefixes each log line
            // with its LogType.
            string[] errors = game.Logs.Skip(logStart).Where(l => l.StartsWith("Exception")).ToArray();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        static void Push(GameFixture game, ServerMessageListener.PushType type, Action<ByteArray> write)
        {
            // The type byte is written before the body, so write supplies only what follows it.
            game.Push(NetChannels.Server2Client, b => { b.WriteUInt8((byte)type); write(b); });
        }

        // The city as the login sends it: the city hall at level 1 and, if given, the watchtower at level 1.
        static void DecodeCity(bool tower)
        {
            ByteArray city = new ByteArray();
            // Building count: 2 with the watchtower, 1 without it.
            city.WriteUInt8((byte)(tower ? 2 : 1));
            // The city hall entry: two UInt16 values, level 1 and a zero byte; the watchtower
            // entry uses 7 in the same layout.
            city.WriteUInt16(1); city.WriteUInt16(1); city.WriteUInt8(1); city.WriteUInt8(0);
            if (tower)
            {
                city.WriteUInt16(7); city.WriteUInt16(7); city.WriteUInt8(1); city.WriteUInt8(0);
            }
            // A trailing zero byte; Position goes back to 0 so that Decode reads from the start.
            city.WriteUInt8(0);
            city.Position = 0;
            Player.Instance.City.Decode(city);
            Player.Instance.UpdateStatusProperty(true);
        }

        [Fact]
        public void LegionChat_AMatesLineShowsInTheLegionChatPanel()
        {
            // In a legion (joined as a legion's apply button does).
            game.Answer(NetChannels.Legion, RqtApplyJionLegion.TYPE, b =>
            {
                // Result 0, a true flag, then legion 507 with its name, short name and a flag
                // encoded from 1, 2 and 3, followed by further legion and member fields.
                b.WriteUInt8(0); b.WriteBoolean(true);
                b.WriteInt32(507); b.WriteUTF8("Herons"); b.WriteUTF8("HR"); b.WriteInt32(LegionFlagUtils.Encode(1, 2, 3)); b.WriteUInt8(2);
                b.WriteInt32(30001); b.WriteUTF8("Chief"); b.WriteUInt16(13); b.WriteUInt16(50); b.WriteUInt8(1); b.WriteInt32(7); b.WriteInt32(9000);
                b.WriteInt32(100); b.WriteInt32(200); b.WriteUInt8(1); b.WriteUTF8("Welcome");
                b.WriteInt32(5000); b.WriteInt32(0); b.WriteUInt8(0); b.WriteInt32(0); b.WriteUInt8(0);
            });
            // Exec sends the join request that the queued reply answers; Self is set once that
            // reply is handled.
            new RqtApplyJionLegion(507).Exec();
            game.RunUntil(() => Player.Instance.LegionMgr.Self != null);

            // The main screen's chat line opens the chat; its legion tab shows the legion's lines.
            GameFixture.TapMenu<MessageMenu>();
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is ChatWindow);
            // The legion chat fetch is answered only when the chat still needs an update, so that
            // no reply is left queued otherwise.
            if (Player.Instance.ChatMgr.NeedUpdateLegionChat)
            {
                game.Answer(NetChannels.Chat, RqtGetAllLegionChatMessage.TYPE, b => { b.WriteUInt8(0); b.WriteUInt8(0); });
            }
            GameFixture.Click(UIManager.Instance.GetTopWindow().transform.Find("btngroup").GetComponent<Buttongroup>(), "Legion");
            game.RunFrames(2);
            ChatPanel panel = UIManager.Instance.GetTopWindow().GetComponentsInChildren<ChatPanel>().Single(p => p.WindowPage == (int)ChatWindow.PageIndex.LegionChat);
            // The flag clears once the fetch is handled, so the length taken next is the count
            // before the push.
            game.RunUntil(() => !Player.Instance.ChatMgr.NeedUpdateLegionChat);
            LoopListController list = panel.transform.Find("_uiChatContainer").GetComponent<LoopListController>();
            int shown = list.Length;

            Push(game, ServerMessageListener.PushType.LegionChat, b =>
            {
                b.WriteUInt8(1);
                // One line from player 30002, named Mate, with its text, the current server time
                // and a false flag.
                b.WriteInt32(1); b.WriteInt32(30002); b.WriteUTF8(""); b.WriteUInt8((byte)ChatMessageType.Normal);
                b.WriteUTF8("Mate"); b.WriteUTF8("Rally at dawn"); b.WriteInt32(ServerDateSync.Instance.ServerUTC); b.WriteBoolean(false);
            });
            game.RunUntil(() => list.Length > shown);
            // Two more frames let the new items lay out before their texts are searched.
            game.RunFrames(2);
            Assert.Contains(list.GetItemComponent<ChatMsgItem>(), i => i.transform.Find("m_messageTxt").GetComponent<Text>().text == "Rally at dawn");

            UIManager.Instance.CloseWindow(WINDOW_DEF.ChatWindow);
            // ChatPanel.Index is static and outlives the window, so it goes back to 0; the legion
            // is left and its chat list cleared for the tests that follow.
            ChatPanel.Index = 0;
            LegionMailChatTests.LeaveLegion(game);
            Player.Instance.ChatMgr.LegionChatMsgList.Clear();
        }

        [Fact]
        public void Watchtower_AnAttackOnTheCityShowsInItsWarnings()
        {
            // Gives the city a watchtower at level 1, which the tap below opens.
            DecodeCity(true);
            try
            {
                // The watchtower, tapped, opens its window; its warnings tab lists the attacks.
                MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/LiaoWangTa").GetComponentInChildren<Button>().onClick.Invoke();
                game.RunUntil(() => UIManager.Instance.GetTopWindow() is TowerWindow);
                UIWindow window = UIManager.Instance.GetTopWindow();
                // Button 0 of the window's button group selects the warnings tab.
                GameFixture.Click(window.transform.Find("btngroup").GetComponent<Buttongroup>(), "0");
                game.RunUntil(() => window.GetComponentInChildren<TowerWarningPanel>() != null);
                TowerWarningPanel panel = window.GetComponentInChildren<TowerWarningPanel>();
                // Ten frames let the panel settle, so the empty check isn't taken before any item
                // could show.
                game.RunFrames(10);
                Assert.Empty(panel.GetComponentsInChildren<TowerItem>());

                // An attack: id, arrival, what the tower shows (the name only), the attacker, hero,
                // start, three kinds of soldiers.
                Push(game, ServerMessageListener.PushType.TowerAttack, b =>
                {
                    // Attack 78 arriving ten minutes after server time; of the four flags only the
                    // first is true.
                    b.WriteInt32(78); b.WriteInt32(ServerDateSync.Instance.ServerUTC + 600);
                    b.WriteBoolean(true); b.WriteBoolean(false); b.WriteBoolean(false); b.WriteBoolean(false);
                    b.WriteInt32(30002); b.WriteUTF8("Raider"); b.WriteUTF8("RD"); b.WriteUTF8("");
                    // The start at (120, 130), then three soldier entries of zeros.
                    b.WriteUInt16(0); b.WriteUInt8(1); b.WriteInt16(120); b.WriteInt16(130);
                    for (int i = 0; i < 3; i++)
                    {
                        b.WriteUInt16(0); b.WriteInt32(0);
                    }
                });
                game.RunUntil(() => panel.GetComponentsInChildren<TowerItem>().Length == 1);
                // The row's name uses the same translated format as the invitation test, filled
                // with the short name first, then the name.
                Assert.Equal(Language.Trans("##14309", "RD", "Raider"), panel.GetComponentInChildren<TowerItem>().transform.Find("leftName").GetComponent<Text>().text);
            }
            finally
            {
                UIManager.Instance.CloseAllWindows();
                // Clears the tower's warnings and decodes the city without watchtower, back to the
                // login's city.
                Player.Instance.TowerMgr.Reset();
                DecodeCity(false);
            }
        }

        [Fact]
        public void Invitation_OpensTheLegionInvitationWindow()
        {
            // A player past the forced guide, without a legion.
            int guide = Player.Instance.MainState.GetState(MainStateEnum.NEWGUIDE_FORCE);
            // The state is saved first and restored in finally, because the whole collection
            // shares this player.
            Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, 260);
            try
            {
                // The invitation window already sits in the main scene; it is found before the
                // push and only moves.
                LegionInvitationWindow window = MainScene.Instance.GetComponentInChildren<LegionInvitationWindow>();
                Push(game, ServerMessageListener.PushType.LegionInvitation, b =>
                {
                    b.WriteInt32(508); b.WriteUTF8("IW"); b.WriteUTF8("IronWolves"); b.WriteInt32(30001); b.WriteUTF8(""); b.WriteUTF8("Chief");
                });
                // Shown means that the manager's flag is set and the window has reached y 220;
                // once closed it goes back to y -180.
                game.RunUntil(() => Player.Instance.LegionMgr.IsShowLegionInvitationWindow && window.transform.localPosition.y == 220);
                Assert.Equal(Language.Trans("##14309", "IW", "Chief"), window.transform.Find("nameTxt").GetComponent<Text>().text);
                Assert.Equal(Language.Trans("##14310", "IronWolves"), window.transform.Find("invitationTxt").GetComponent<Text>().text);

                GameFixture.Click(window, "closeBtn");
                game.RunUntil(() => window.transform.localPosition.y == -180);
                Assert.False(Player.Instance.LegionMgr.IsShowLegionInvitationWindow);
            }
            finally
            {
                Player.Instance.MainState.SetState(MainStateEnum.NEWGUIDE_FORCE, guide);
            }
        }

        [Fact]
        public void Map_AMarchPushedWhileTheMapIsOpenDrawsItsLine()
        {
            // The city's map button; the map data holds another player's city at (103, 101).
            game.Answer(NetChannels.Maps, NetGetMapData.TYPE, b =>
            {
                // Result 0 and one map entry: a player city at (103, 101), id 20002, named
                // Neighbour; a final UInt16 0 ends the reply.
                b.WriteUInt8(0); b.WriteUInt16(1);
                b.WriteUInt8((byte)MapDataBase.MapDataType.Player).WriteInt16(103).WriteInt16(101).WriteInt32(20002).WriteInt8(5)
                    .WriteInt32(0).WriteInt32(0).WriteUTF8("Neighbour").WriteInt32(0).WriteUTF8("").WriteUInt16(2);
                b.WriteUInt16(0);
            });
            GameFixture.TapMenu<BattleWorldMenu>();
            // Loading the map scene can take long, so up to 900 frames; the fixture's Scenes list
            // records each loaded scene.
            game.RunUntil(() => MapWorldScene.Instance != null && game.Scenes.Last() == "BattleMapScene", 900);
            // Waits until the cell at (103, 101) holds the data from the reply.
            game.RunUntil(() => MapCellManager.Instance.GetCellByPosition(103, 101).MapData != null);
            try
            {
                Assert.DoesNotContain(MapRouteManager.Instance.GetComponentsInChildren<MapRoutePrefabScript>(), l => l.IsActive);

                // A batch of one event, a march (event 1) from the city (100, 100) to (103, 101).
                game.Push(NetChannels.MapServerPush, b =>
                {
                    b.WriteUInt8(0); b.WriteUInt16(1); b.WriteUInt8(1);
                    b.WriteUInt8((byte)RouteDataBase.RouteTypeEnum.MARCH);
                    // Route id 83, checked against the drawn line below, ends a minute after
                    // server time and runs from player 10001 to 20002.
                    b.WriteInt32(83).WriteInt32(ServerDateSync.Instance.ServerUTC + 60).WriteInt32(10001).WriteInt32(20002);
                    b.WriteUInt8((byte)RouteDataBase.TargetTypeEnum.Player).WriteUTF8("Neighbour").WriteInt32(0);
                    // From (100, 100) to (103, 101), with status GO.
                    b.WriteInt16(100).WriteInt16(100).WriteInt16(103).WriteInt16(101).WriteUInt16(100).WriteInt32(60).WriteInt8((sbyte)RouteDataBase.StatusEnum.GO);
                    b.WriteUInt8(1).WriteUInt16(0).WriteInt32(500);
                });
                game.RunUntil(() => MapRouteManager.Instance.GetComponentsInChildren<MapRoutePrefabScript>().Any(l => l.IsActive));
                Assert.Equal(83, MapRouteManager.Instance.GetComponentsInChildren<MapRoutePrefabScript>().Single(l => l.IsActive).Model.Id);
            }
            finally
            {
                // The switch button returns to the main scene; InMainScene checks both the UI's
                // scene and the last loaded scene name, so that the following tests start there.
                GameFixture.Click(MapUIScript.Instance.GetComponentInChildren<MapUiBottomView>(), "Switch_Btn");
                game.RunUntil(game.InMainScene, 900);
            }
        }
    }
}
