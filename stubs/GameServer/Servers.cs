// Plain stand-in of the game's servers, written for this project: starts the game server and the
// account server that points the client at it, both on 127.0.0.1, for the one player of a data
// file. A port of 0 takes a free one; the ports bound are given back.
using System;

namespace GameServer
{
    public class Servers : IDisposable
    {
        readonly GamePacketServer _game;
        readonly AccountServer _account;

        public int AccountPort { get { return _account.Port; } }
        public int GamePort { get { return _game.Port; } }

        Servers(GamePacketServer game, AccountServer account)
        {
            _game = game;
            _account = account;
        }

        public static Servers Start(int accountPort, int gamePort, string playerDataPath)
        {
            PlayerData player = PlayerData.Load(playerDataPath);
            // The server opens, and the player is created, when it starts.
            int openTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            GamePacketServer game = new GamePacketServer(gamePort, player, openTime);
            return new Servers(game, new AccountServer(accountPort, player, game.Port));
        }

        public void Stop()
        {
            _account.Stop();
            _game.Stop();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
