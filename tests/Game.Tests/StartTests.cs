using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start: Main through LaunchScene and LoadingScene, login against the servers' stand-in,
    /// into MainScene.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void Boot_ReachesLoadingSceneWithTheAppSettingsDecoded()
        {
            Assert.Equal("LoadingScene", game.Scenes.First());
            Assert.Equal("http://127.0.0.1:18080/verify", AppCfg.ServerInfoGetUrl);
            Assert.Equal(5f, AppCfg.PingIntervalSec);
        }

        [Fact]
        public void Login_ReachesMainSceneWithThePlayerOfTheServersData()
        {
            Assert.Equal(new[] { "LoadingScene", "MainScene" }, game.Scenes.Take(2));
            Assert.Equal("Player10001", Player.Instance.Name);
            Assert.Equal(500, Player.Instance.Gold);
            string[] exceptions = game.Logs.Where(l => l.StartsWith("Exception")).ToArray();
            Assert.True(exceptions.Length == 0, string.Join("\n", exceptions));
        }

        [Fact]
        public void UnknownRequest_ComesBackWithItsCodeAndTheClientShowsTheErrorTip()
        {
            RqtGetGamblingInfo request = new RqtGetGamblingInfo(false);
            request.Exec();
            game.RunUntil(() => request.Code != 0);
            game.RunFrames(2);

            Assert.Equal(1, request.Code);
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<UnityEngine.UI.Text>().text == Core.Language.Trans("##NetErr-1"));
        }

        [Fact]
        public void ConnectionWithoutReconnect_ConnectsWhenAskedAgainAfterAFailedConnect()
        {
            // A connection that does not reconnect by itself (beside the game's own) meets a
            // closed port, then is asked again for an open one.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            MyNetConnection connection = new MyNetConnection((NetConnectName)1, null);
            int logs = game.Logs.Count;
            connection.Connect("127.0.0.1", closedPort);
            game.RunUntil(() => game.Logs.Skip(logs).Any(l => l.Contains("network connect failure => name:1")));

            TcpListener open = new TcpListener(IPAddress.Loopback, 0);
            open.Start();
            try
            {
                connection.Connect("127.0.0.1", ((IPEndPoint)open.LocalEndpoint).Port);
                game.RunUntil(() => connection.State == MyNetConnection.MyNetState.Connected);
            }
            finally
            {
                connection.Disconnect();
                open.Stop();
            }
        }

        [Fact]
        public void ClosedServerPort_EndsInTheConnectFailPromptAndTheRetryLogsInAgain()
        {
            // The game server goes down: the session ends with the disconnect prompt, whose button
            // leads to the login scene, which meets the closed port.
            game.StopGameServer();
            game.RunUntil(() => game.Prompt() != null);
            Assert.Equal(Core.Language.Trans("##Network_Disconnect"), game.Prompt().Info.text);
            // Its cancel button, which the prompt does not name, shows the plain caption.
            Assert.Equal(Core.Language.Trans("##Public_CancelButton"), game.Prompt().transform.Find("cancelBtn/Text").GetComponent<UnityEngine.UI.Text>().text);
            GameFixture.Click(game.Prompt(), "confirmBtn");
            game.RunUntil(() => game.Scenes.Last() == "LoginScene" && game.Prompt() != null, 900);

            Assert.Equal(Core.Language.Trans("##Login_FailureTip"), game.Prompt().Info.text);

            game.StartGameServer();
            GameFixture.Click(game.Prompt(), "confirmBtn");
            game.RunUntil(game.InMainScene);
            // The new login's tutorial, skipped as the fixture left it.
            game.SkipTutorial();
        }
    }
}
