/*
 * Checks AndroidPurchaser's receipt validation in two cases: with no server listening, where a
 * local package check decides, and with the test server running, where a retried old purchase is
 * sent to the server and rejected. Both use the shared SpringIAPManager.Instance and
 * SpringCommManager.Singleton. Purchase results go to the callback given to
 * ValidatePurchaseFromSpringServer and retry results to the one given to RetryPurchase, and each
 * test asserts that neither reaches the other.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Spring.Comms;
using SpringIAP;
using SpringIAP.IAP_User;
using SpringIAP.Purchase;
using SpringIAP.Purchase.Android;
using Tests.Server;
using Xunit;

namespace Tests.IAP
{
    /// <summary>
    /// The receipt check goes through SpringCommManager.Singleton, so these share its collection.
    /// </summary>
    [Collection(TestServer.Collection)]
    public class ValidationTests
    {
        [Fact]
        public void WithoutAServerTheLocalCheckDecidesAndEachResultReachesItsOwnCallback()
        {
            // Port 0 lets the OS pick a free loopback port; stopping the listener at once leaves
            // SPRING_COMMS_PORT naming a port nothing listens on.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            listener.Stop();
            // Waits until the comm manager has dropped its connection, so the validation below
            // finds no server.
            TestServer.WaitUntil(() => !SpringCommManager.Singleton.ConnectedToServer);

            AndroidPurchaser purchaser = SpringIAPManager.Instance.purchaser;
            IAPUser user = new IAPUser();
            PurchaseEntry entry = user.PlatformHolderReturnedToClient(new[] { "gems", "GPA.1", "tok" });
            var purchaseResults = new List<PurchaseState>();
            var retryResults = new List<PurchaseState>();
            // packageID and the context's PackageName agree, which the test expects to let the
            // local check pass; both are static, so the finally block resets them for later tests.
            SpringPurchaseManager.packageID = "com.studio.game";
            try
            {
                Android.App.Application.Context.PackageName = "com.studio.game";
                purchaser.ValidatePurchaseFromSpringServer(entry, (e, state, u) => { purchaseResults.Add(state); u.PurchaseCallBackCompleted(e, state); }, user);
                // No server plus a matching package gives NoServerConnection_UnvallidatedSuccess,
                // which PurchaseCallBackCompleted records as ready to consume.
                Assert.Equal(new[] { PurchaseState.NoServerConnection_UnvallidatedSuccess }, purchaseResults);
                Assert.True(user.AreTherePurchasesReadyToConsume());

                // A copy of the app under another package passes no local check.
                Android.App.Application.Context.PackageName = "com.copy.game";
                // Under the other package the retry is expected to give TimeOut, reach only the
                // retry callback, and leave the entry's AttemptsToVallidate at 1.
                purchaser.RetryPurchase(entry, (state, u, e) => { retryResults.Add(state); u.ValidateOldPurchaseResult(e, state); }, user);
                Assert.Equal(new[] { PurchaseState.TimeOut }, retryResults);
                Assert.Single(purchaseResults);
                Assert.Equal(1, entry.AttemptsToVallidate);
            }
            finally
            {
                SpringPurchaseManager.packageID = "";
                Android.App.Application.Context.PackageName = "";
            }
        }

        [Fact]
        public void ARetriedValidationOfAnOldPurchaseReachesTheGameServerAndComesBackToTheRetryCallback()
        {
            using (TestServer server = TestServer.Start())
            {
                AndroidPurchaser purchaser = SpringIAPManager.Instance.purchaser;
                IAPUser user = new IAPUser();
                // This entry is recorded but never validated, so it is what the retry later picks.
                user.PlatformHolderReturnedToClient(new[] { "gems", "GPA.old", "tok-old" });
                var purchaseResults = new List<PurchaseState>();
                var retryResults = new List<PurchaseState>();

                PurchaseEntry bought = user.PlatformHolderReturnedToClient(new[] { "gems", "GPA.new", "tok-new" });
                purchaser.ValidatePurchaseFromSpringServer(bought, (e, state, u) => { purchaseResults.Add(state); u.PurchaseCallBackCompleted(e, state); }, user);
                // Pumps until the new purchase's result has arrived, so the retry below starts
                // only after it.
                TestServer.PumpUntil(() => purchaseResults.Count == 1);

                // The game retries what is still unvalidated; billing here is unpaid, so the server rejects the receipt.
                int retried = 0;
                Assert.True(user.CheckHasPurchasesToRetry(10));
                // With the new purchase already answered, the next entry to retry is expected to
                // be the old one, whose receipt is its order ID.
                PurchaseEntry old = user.GetNextPurchasesToRetry(ref retried, 10);
                Assert.Equal("GPA.old", old.GetReceipt());
                purchaser.RetryPurchase(old, (state, u, e) => { retryResults.Add(state); u.ValidateOldPurchaseResult(e, state); }, user);
                TestServer.PumpUntil(() => retryResults.Count == 1);

                Assert.Equal(new[] { PurchaseState.RejectedBySpringServer }, retryResults);
                Assert.Single(purchaseResults);
                // Both tokens end up in FraudulentTransactions, the new purchase's first, as their
                // results came back in that order.
                Assert.Equal(new[] { "tok-new", "tok-old" }, user.FraudulentTransactions.entries.ConvertAll(e => e.PurchaseData[2]));
                Assert.False(user.CanGiveBenefitOfDoubt());
            }
        }
    }
}
