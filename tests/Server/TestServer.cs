using System;
using System.Diagnostics;
using System.Threading;
using GameServer;
using Spring.Comms;
using Spring.DataBinding;
using Xunit;

namespace Tests.Server
{
    /// <summary>
    /// The stand-in game server (stubs/GameServer) for a test: Start() runs it in this process on a
    /// free loopback port, points SpringCommManager at it (SPRING_COMMS_PORT) and returns once the
    /// client's session with it is up; Dispose stops it. SpringCommManager.Singleton serves the
    /// whole process, so every test class that uses it is in [Collection(TestServer.Collection)].
    /// Start's inClanEvents is the stand-in's SPRING_CLAN_EVENTS setting, handed to this server only.
    ///
    ///     using (TestServer server = TestServer.Start())
    ///     {
    ///         var reply = TestServer.Request&lt;GetNameResponse, GetName&gt;(new GetName { p = "PIX|x" });
    ///     }
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        public const string Collection = "SpringCommManager";

        public StandInGameServer Server;
        public int Port;

        public static TestServer Start(string inClanEvents = null)
        {
            TestServer testServer = new TestServer();
            testServer.Server = new StandInGameServer(inClanEvents);
            testServer.Port = testServer.Server.Start(0);
            Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", testServer.Port.ToString());
            // The client starts on the first use of Singleton, so that comes first.
            WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && testServer.Server.SessionsFinalized > 0);
            return testServer;
        }

        public void Dispose()
        {
            Server.Stop();
        }

        public static void WaitUntil(Func<bool> inCondition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!inCondition())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs the pumped callbacks on this thread, as the game's update does, until inCondition
        /// holds: for requests sent by the parts' own classes.
        /// </summary>
        public static void PumpUntil(Func<bool> inCondition)
        {
            WaitUntil(delegate ()
            {
                SpringCommManager.Singleton.PumpMGR().PumpAndDump();
                return inCondition();
            });
        }

        /// <summary>
        /// Sends inRequest through SpringCommManager.DoRequest and pumps until its callback runs;
        /// returns what the callback got (the RETURN reply or an ErrorDataPacket).
        /// </summary>
        public static object Request<RETURN, REQ>(REQ inRequest)
            where RETURN : BaseSerializableData
            where REQ : BaseSerializableData
        {
            object response = null;
            bool answered = false;
            Assert.True(SpringCommManager.Singleton.DoRequest<RETURN, REQ>(inRequest, delegate (object inResponse)
            {
                response = inResponse;
                answered = true;
            }));
            PumpUntil(() => answered);
            return response;
        }
    }
}
