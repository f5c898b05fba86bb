// Plain stand-in of the game's servers, written for this project: runs them on their own until
// the process ends. Arguments: <accountPort> <gamePort> [playerDataPath]; the data file defaults
// to data/GameServer/player.json beside the program.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: GameServer <accountPort> <gamePort> [playerDataPath]");
                return 2;
            }
            string path = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "data", "GameServer", "player.json");
            Servers servers = Servers.Start(int.Parse(args[0]), int.Parse(args[1]), path);
            Console.WriteLine("GameServer: account server http://127.0.0.1:{0}/, game server 127.0.0.1:{1}", servers.AccountPort, servers.GamePort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
