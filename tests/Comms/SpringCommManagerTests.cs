using System;
using System.Diagnostics;
using System.Threading;
using Spring.Comms;
using Spring.Comms.Errors;
using Spring.Comms.TCP;
using Spring.DataBinding.Data;
using Tests.Server;
using Xunit;

namespace Tests.Comms
{
    /// <summary>
    /// The client as a game uses it: SpringCommManager.Singleton connects by itself to the address
    /// of the settings, so each test points SPRING_COMMS_PORT at its own stand-in server, directly
    /// (TestServer) or through a FaultyLink.
    /// </summary>
    [Collection(TestServer.Collection)]
    public class SpringCommManagerTests
    {
        static FaultyLink ConnectThroughNewLink()
        {
            FaultyLink link = new FaultyLink();
            Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", link.Port.ToString());
            TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && link.Server.SessionsFinalized > 0);
            return link;
        }

        /// <summary>
        /// Drains the pump on this thread until the callback has run.
        /// </summary>
        static object PumpUntilAnswered(ref object ioResponse, ref int ioThread)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (Volatile.Read(ref ioThread) == 0)
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                SpringCommManager.Singleton.PumpMGR().PumpAndDump();
                Thread.Sleep(20);
            }
            return ioResponse;
        }

        /// <summary>
        /// Sends a Google receipt check, then drains the pump on this thread until its callback
        /// has run, and returns what the callback got.
        /// </summary>
        static object ValidateAndPump(string inPID)
        {
            object response = null;
            int thread = 0;
            SpringCommManager.Singleton.DoGoogleIAPValidation(new IAP_GoogleCheck { PID = inPID }, delegate (object inResponse)
            {
                response = inResponse;
                Volatile.Write(ref thread, Environment.CurrentManagedThreadId);
            });
            return PumpUntilAnswered(ref response, ref thread);
        }

        [Fact]
        public void Request_TravelsUnderTheSession_AndItsReplyWaitsForThePump()
        {
            using (TestServer server = TestServer.Start())
            {
                int answeredBefore = server.Server.RequestsAnswered;
                object response = null;
                int thread = 0;
                bool sent = SpringCommManager.Singleton.DoGoogleIAPValidation(new IAP_GoogleCheck { PID = "gems" }, delegate (object inResponse)
                {
                    response = inResponse;
                    Volatile.Write(ref thread, Environment.CurrentManagedThreadId);
                });

                Assert.True(sent);
                TestServer.WaitUntil(() => server.Server.RequestsAnswered > answeredBefore);
                Thread.Sleep(300);
                Assert.Equal(0, Volatile.Read(ref thread));

                IAP_GoogleCheckResponse reply = Assert.IsType<IAP_GoogleCheckResponse>(PumpUntilAnswered(ref response, ref thread));
                // Billing here is unpaid: the stand-in finds no receipt valid.
                Assert.False(reply.SUCCED);
                Assert.Equal(Environment.CurrentManagedThreadId, thread);
            }
        }

        [Fact]
        public void ErrorReply_ReachesTheCallbackAsTheServersPacket()
        {
            using (TestServer server = TestServer.Start())
            {
                // No part sends GetPixID, so the stand-in does not know it.
                ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(TestServer.Request<GetPixIDResponse, GetPixID>(new GetPixID { ATokenID = "", PID = "" }));
                Assert.Equal("UNKNOWN REQUEST", error.MsgHeadStacks[0]);
                Assert.Equal("GetPixID", error.MsgBodyStacks[0]);
            }
        }

        [Fact]
        public void UnansweredRequest_FailsWithTimeout()
        {
            int timeout = TCPManager.RequestTimeoutMilliseconds;
            try
            {
                using (FaultyLink link = ConnectThroughNewLink())
                {
                    link.Mode = FaultyLink.Fault.Silent;
                    TCPManager.RequestTimeoutMilliseconds = 500;
                    ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(ValidateAndPump("sku.good"));
                    Assert.Equal(CommsError.TIMEOUT, error.MsgHeadStacks[0]);
                    // A late reply does not break the link.
                    Assert.True(SpringCommManager.Singleton.ConnectedToServer);
                }
            }
            finally
            {
                TCPManager.RequestTimeoutMilliseconds = timeout;
            }
        }

        [Fact]
        public void DroppedLink_FailsWithNoConnection_ThenTheClientConnectsAgain_AndWithoutServerRefuses()
        {
            using (FaultyLink link = ConnectThroughNewLink())
            {
                link.Mode = FaultyLink.Fault.Close;
                ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(ValidateAndPump("sku.good"));
                Assert.Equal(CommsError.NO_CONNECTION, error.MsgHeadStacks[0]);
                Assert.Equal("NOT CONNECTED TO INTERNET", error.MsgHeadStacks[0]);

                TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && link.Server.SessionsFinalized == 2);

                // With the server gone for good, requests are refused at once.
                link.Dispose();
                TestServer.WaitUntil(() => !SpringCommManager.Singleton.ConnectedToServer);
                Assert.False(SpringCommManager.Singleton.DoGoogleIAPValidation(new IAP_GoogleCheck(), delegate (object inResponse) { }));
            }
        }
    }
}
