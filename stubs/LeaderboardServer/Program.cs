// Stand-in for the game's leaderboard web server (not the real one): command-line entry that runs LeaderboardServer until Ctrl+C or stdin closes.
using System;
using System.Threading;

/// <summary>
/// Reads --port and --key (or LEADERBOARD_SECRET_KEY), starts the server and waits for Ctrl+C or the end of stdin.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int port = 5080;
        string key = Environment.GetEnvironmentVariable("LEADERBOARD_SECRET_KEY") ?? LeaderboardServer.DefaultSecretKey;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port")
            {
                port = int.Parse(args[++i]);
            }
            else if (args[i] == "--key")
            {
                key = args[++i];
            }
        }

        using (var server = new LeaderboardServer(key))
        {
            server.Start(port);
            Console.WriteLine("Leaderboard server stand-in listening on " + server.Url);

            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            new Thread(() =>
            {
                while (Console.In.ReadLine() != null)
                {
                }
                done.Set();
            }) { IsBackground = true }.Start();
            done.Wait();
        }
    }
}
