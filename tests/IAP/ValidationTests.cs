using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Spring.Comms;
using SpringIAP;
using SpringIAP.IAP_User;
using SpringIAP.Purchase;
using SpringIAP.Purchase.Android;
using Xunit;

namespace Tests.IAP
{
    /// <summary>
    /// The receipt check goes through SpringCommManager.Singleton, so these share its collection.
    /// </summary>
    [Collection("SpringCommManager")]
    public class ValidationTests
    {
        static void WaitUntil(Func<bool> inCondition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!inCondition())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void WithoutAServerTheLocalCheckDecidesAndEachResultReachesItsOwnCallback()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            listener.Stop();
            WaitUntil(() => !SpringCommManager.Singleton.ConnectedToServer);

            AndroidPurchaser purchaser = SpringIAPManager.Instance.purchaser;
            IAPUser user = new IAPUser();
            PurchaseEntry entry = user.PlatformHolderReturnedToClient(new[] { "gems", "GPA.1", "tok" });
            var purchaseResults = new List<PurchaseState>();
            var retryResults = new List<PurchaseState>();
            SpringPurchaseManager.packageID = "com.studio.game";
            try
            {
                Android.App.Application.Context.PackageName = "com.studio.game";
                purchaser.ValidatePurchaseFromSpringServer(entry, (e, state, u) => { purchaseResults.Add(state); u.PurchaseCallBackCompleted(e, state); }, user);
                Assert.Equal(new[] { PurchaseState.NoServerConnection_UnvallidatedSuccess }, purchaseResults);
                Assert.True(user.AreTherePurchasesReadyToConsume());

                // A copy of the app under another package passes no local check.
                Android.App.Application.Context.PackageName = "com.copy.game";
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
    }
}
