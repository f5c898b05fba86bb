using System;
using System.Globalization;

namespace Host
{
    /// <summary>
    /// dotnet run --project host -- [--frames N | --seconds S] [--game-port P]
    /// Starts the servers' stand-in in this process (the account server at the port of the app
    /// settings' ServerInfoGetUrl, the game server at P, 18081 by default), then the game, and runs
    /// it for N frames (or S seconds, 10 by default). What the game logs goes to the console.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = (int)(10 / Launcher.FrameTime);
            int gamePort = 18081;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--frames":
                        frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
                        break;
                    case "--seconds":
                        frames = (int)(double.Parse(args[i + 1], CultureInfo.InvariantCulture) / Launcher.FrameTime);
                        break;
                    case "--game-port":
                        gamePort = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
                        break;
                    default:
                        Console.Error.WriteLine("usage: host [--frames N | --seconds S] [--game-port P]");
                        return 2;
                }
            }

            using (Launcher.StartServers(gamePort))
            {
                Launcher.Start();
                Launcher.RunFrames(frames);
            }
            return 0;
        }
    }
}
