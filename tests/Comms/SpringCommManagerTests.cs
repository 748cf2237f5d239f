using System;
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
        /// <summary>
        /// Points the settings' port at a new link, then waits until the singleton says it is
        /// connected and the link's server has finished at least one handshake, so requests have a
        /// session to travel under.
        /// </summary>
        static FaultyLink ConnectThroughNewLink()
        {
            FaultyLink link = new FaultyLink();
            Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", link.Port.ToString());
            TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && link.Server.SessionsFinalized > 0);
            return link;
        }

        [Fact]
        public void Request_TravelsUnderTheSession_AndItsReplyWaitsForThePump()
        {
            using (TestServer server = TestServer.Start())
            {
                // A baseline, so the wait below sees this request's answer rather than an earlier
                // count.
                int answeredBefore = server.Server.RequestsAnswered;
                object response = null;
                // Holds the ID of the thread the callback ran on; 0 means the callback has not run
                // yet.
                int thread = 0;
                bool sent = SpringCommManager.Singleton.DoGoogleIAPValidation(new IAP_GoogleCheck { PID = "gems" }, delegate (object inResponse)
                {
                    response = inResponse;
                    Volatile.Write(ref thread, Environment.CurrentManagedThreadId);
                });

                Assert.True(sent);
                TestServer.WaitUntil(() => server.Server.RequestsAnswered > answeredBefore);
                // The answer has arrived, yet after this pause the callback still has not run:
                // delivery waits for the pump.
                Thread.Sleep(300);
                Assert.Equal(0, Volatile.Read(ref thread));

                // Pumping on the test thread delivers the reply, so the callback runs on this
                // thread, as the last assertion checks.
                TestServer.PumpUntil(() => Volatile.Read(ref thread) != 0);
                IAP_GoogleCheckResponse reply = Assert.IsType<IAP_GoogleCheckResponse>(response);
                // Billing here is unpaid: the stand-in finds no receipt valid.
                Assert.False(reply.SUCCED);
                Assert.Equal(Environment.CurrentManagedThreadId, thread);
            }
        }

        [Fact]
        public void UnansweredRequest_FailsWithTimeout()
        {
            // The timeout is static, so it is restored in finally to keep the 500 ms limit out of
            // later tests.
            int timeout = TCPManager.RequestTimeoutMilliseconds;
            try
            {
                using (FaultyLink link = ConnectThroughNewLink())
                {
                    // With the link silent, no reply comes within the 500 ms limit, so the request
                    // fails with TIMEOUT.
                    link.Mode = FaultyLink.Fault.Silent;
                    TCPManager.RequestTimeoutMilliseconds = 500;
                    ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(TestServer.Request<IAP_GoogleCheckResponse, IAP_GoogleCheck>(new IAP_GoogleCheck { PID = "sku.good" }));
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
                // The link drops, so the pending request fails with NO_CONNECTION, whose text the
                // next assertion pins.
                link.Mode = FaultyLink.Fault.Close;
                ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(TestServer.Request<IAP_GoogleCheckResponse, IAP_GoogleCheck>(new IAP_GoogleCheck { PID = "sku.good" }));
                Assert.Equal(CommsError.NO_CONNECTION, error.MsgHeadStacks[0]);
                Assert.Equal("NOT CONNECTED TO INTERNET", error.MsgHeadStacks[0]);

                // A second finalized handshake on the same link shows the singleton connected
                // again under a new session.
                TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && link.Server.SessionsFinalized == 2);

                // With the server gone for good, requests are refused at once.
                link.Dispose();
                // Once the singleton reports no connection, DoGoogleIAPValidation returns false
                // instead of sending.
                TestServer.WaitUntil(() => !SpringCommManager.Singleton.ConnectedToServer);
                Assert.False(SpringCommManager.Singleton.DoGoogleIAPValidation(new IAP_GoogleCheck(), delegate (object inResponse) { }));
            }
        }
    }
}
