// Stand-in for the game's server (see StandInGameServer.cs): this program runs it alone.
using System;
using System.Threading;
using Spring.Comms;

namespace GameServer
{
    /// <summary>
    /// dotnet run --project stubs/GameServer: serves at SPRING_COMMS_HOST (default 127.0.0.1) and
    /// SPRING_COMMS_PORT (default 7777), the address the client reads, until Ctrl+C; the events
    /// SPRING_CLAN_EVENTS names are clan events (see GameStore's constructor).
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            StandInGameServer server = new StandInGameServer(Environment.GetEnvironmentVariable("SPRING_CLAN_EVENTS"));
            int port = server.Start(SpringCommManager.GetServerPort());
            Console.WriteLine("GameServer (stand-in) listening on " + SpringCommManager.GetServerHost() + ":" + port + "; Ctrl+C stops it.");

            ManualResetEventSlim stop = new ManualResetEventSlim(false);
            Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.Wait();
            server.Stop();
        }
    }
}
