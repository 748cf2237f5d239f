using System;
using System.Diagnostics;
using System.Threading;
using Spring.Comms;
using Spring.Comms.Errors;
using Spring.Comms.TCP;
using Spring.DataBinding.Data;
using Xunit;

namespace Tests.Comms
{
    /// <summary>
    /// The client as a game uses it: SpringCommManager.Singleton connects by itself to the address
    /// of the settings, so each test points SPRING_COMMS_PORT at its own peer.
    /// </summary>
    [Collection("SpringCommManager")]
    public class SpringCommManagerTests
    {
        static CommsTestPeer ConnectToNewPeer()
        {
            CommsTestPeer peer = new CommsTestPeer();
            Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", peer.Port.ToString());
            WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && peer.SessionsFinalized > 0);
            return peer;
        }

        static void WaitUntil(Func<bool> inCondition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!inCondition())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Thread.Sleep(20);
            }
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
            using (CommsTestPeer peer = ConnectToNewPeer())
            {
                object response = null;
                int thread = 0;
                bool sent = SpringCommManager.Singleton.DoGoogleIAPValidation(new IAP_GoogleCheck { PID = "sku.good" }, delegate (object inResponse)
                {
                    response = inResponse;
                    Volatile.Write(ref thread, Environment.CurrentManagedThreadId);
                });

                Assert.True(sent);
                Assert.True(peer.Answered.Wait(20000));
                Thread.Sleep(300);
                Assert.Equal(0, Volatile.Read(ref thread));

                IAP_GoogleCheckResponse reply = Assert.IsType<IAP_GoogleCheckResponse>(PumpUntilAnswered(ref response, ref thread));
                Assert.True(reply.SUCCED);
                Assert.Equal(Environment.CurrentManagedThreadId, thread);
            }
        }

        [Fact]
        public void ErrorReply_ReachesTheCallbackAsTheServersPacket()
        {
            using (CommsTestPeer peer = ConnectToNewPeer())
            {
                peer.Mode = CommsTestPeer.Answer.Error;
                ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(ValidateAndPump("sku.bad"));
                Assert.Equal("RECEIPT REJECTED", error.MsgHeadStacks[0]);
                Assert.Equal("sku.bad", error.MsgBodyStacks[0]);
            }
        }

        [Fact]
        public void UnansweredRequest_FailsWithTimeout()
        {
            int timeout = TCPManager.RequestTimeoutMilliseconds;
            try
            {
                using (CommsTestPeer peer = ConnectToNewPeer())
                {
                    peer.Mode = CommsTestPeer.Answer.Silent;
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
            using (CommsTestPeer peer = ConnectToNewPeer())
            {
                peer.Mode = CommsTestPeer.Answer.Close;
                ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(ValidateAndPump("sku.good"));
                Assert.Equal(CommsError.NO_CONNECTION, error.MsgHeadStacks[0]);
                Assert.Equal("NOT CONNECTED TO INTERNET", error.MsgHeadStacks[0]);

                WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && peer.SessionsFinalized == 2);

                // With the server gone for good, requests are refused at once.
                peer.Dispose();
                WaitUntil(() => !SpringCommManager.Singleton.ConnectedToServer);
                Assert.False(SpringCommManager.Singleton.DoGoogleIAPValidation(new IAP_GoogleCheck(), delegate (object inResponse) { }));
            }
        }
    }
}
