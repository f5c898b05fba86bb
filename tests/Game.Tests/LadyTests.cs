using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lady's window past the tutorial: a date with her.
    /// </summary>
    [Collection("Game")]
    public class LadyTests : IDisposable
    {
        readonly GameFixture game;
        readonly int gold, logs;

        public LadyTests(GameFixture game)
        {
            this.game = game;
            gold = Player.Instance.Gold;
            logs = game.Logs.Count;
        }

        /// <summary>
        /// Closes the windows and gives the player back the ladies, date and gold of the login.
        /// </summary>
        public void Dispose()
        {
            UIManager.Instance.CloseAllWindows();
            Player.Instance.LadyMgr.BytesRead(GameFixture.Bytes(d => d.WriteUInt8(0)));
            Player.Instance.DailyState.SetState(DailyStateEnum.LADY_DATE_NUM, 0);
            Player.Instance.SetGold(gold);
            game.RunFrames(2);
        }

        [Fact]
        public void Date_TheCurtainPlaysThenTheMaskGoesAndTheAwardShows()
        {
            // Lady 1 as the server lists her: unlocked, intimacy 20, nothing else; her visit gives
            // no gain.
            Player.Instance.LadyMgr.BytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteUInt16(1); d.WriteInt32(20); d.WriteInt32(0); d.WriteUInt8(0); d.WriteInt32(0); }));
            game.Answer(NetChannels.Lady, RqtVisitLady.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(0); });
            // The rose bubble over the opera house (the player holds roses), tapped, opens her window.
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/GeJuYuan").GetComponentInChildren<RoseBubble>().GetComponent<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.LadyWindow));
            game.RunFrames(2);
            UIWindow window = UIManager.Instance.GetTopWindow();

            // The date, the server's award 100 gold: the curtain plays under the mask.
            game.Answer(NetChannels.Lady, RqtDateLady.TYPE, d => { d.WriteUInt8(0); d.WriteInt32(0x0002); d.WriteInt32(100); });
            GameFixture.Click(window, "buttongroup/Date");
            game.RunUntil(() => window.GetComponentInChildren<LadySexCurtain>() != null);
            GameObject mask = UIManager.Instance.HintRoot.Find("Mask").gameObject;
            Assert.True(mask.activeSelf);

            // Once it has played it goes, and so does the mask; the award shows.
            game.RunUntil(() => window.GetComponentInChildren<LadySexCurtain>() == null, 300);
            Assert.False(mask.activeSelf);
            Assert.NotNull(UIManager.Instance.CustomRoot.GetComponentInChildren<ShowAward>());
            Assert.Equal(gold + 100, Player.Instance.Gold);
            string[] errors = game.Logs.Skip(logs).Where(l => l.StartsWith("Exception") || l.StartsWith("Error")).ToArray();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        [Fact]
        public void Game_ShowsTheRosesAndTheCityHallsLimit()
        {
            // Lady 1 unlocked; the opera house opens her window, her game its button.
            Player.Instance.LadyMgr.BytesRead(GameFixture.Bytes(d => { d.WriteUInt8(1); d.WriteUInt16(1); d.WriteInt32(20); d.WriteInt32(0); d.WriteUInt8(0); d.WriteInt32(0); }));
            MainScene.Instance.transform.Find("uiBuildingContainer/_uiContent/GeJuYuan").GetComponentInChildren<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.GetTopWindow() is LadyWindow);
            game.RunFrames(2);
            UIWindow window = UIManager.Instance.GetTopWindow();
            GameFixture.Click(window, "buttongroup/Game");
            game.RunFrames(2);

            // The city hall at level 1 holds 10 roses.
            Assert.Equal(Player.Instance.Rose + "/10", window.transform.Find("gamePanel/roseTxt").GetComponent<Text>().text);
        }
    }
}
