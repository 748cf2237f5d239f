/*
 * Drives the shared SpringIAPManager.Instance against Android Activity and Intent objects, with
 * three products registered, one of each PurchaseType. Each test calls InitWithProducts first,
 * which also empties the static IAPUser.TransientUnconsumedPurchases, since both the manager and
 * that list outlive a single test. The tests check how products are classed, how picked-up
 * purchases are sorted, how a purchase ends when billing cannot buy, and how billing screen
 * results reach the purchase callback.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using SpringIAP;
using SpringIAP.IAP_User;
using SpringIAP.IAPData;
using SpringIAP.Purchase;
using Tests.Server;
using Xunit;

namespace Tests.IAP
{
    [Collection(TestServer.Collection)]
    public class PurchaseTests
    {
        /// <summary>
        /// Clearing first matters: entries left by another test would otherwise be sorted by
        /// CheckHasPurchasesToRetry in the next test.
        /// </summary>
        static SpringIAPManager InitWithProducts()
        {
            IAPUser.TransientUnconsumedPurchases.entries.Clear();
            SpringIAPManager.Instance.Init(new Activity(), new List<IAPIndentifier>
            {
                new IAPIndentifier("gems", PurchaseType.Consumable),
                new IAPIndentifier("noads", PurchaseType.NonConsumableOneTime),
                new IAPIndentifier("vip", PurchaseType.Subscription),
            });
            return SpringIAPManager.Instance;
        }

        [Fact]
        public void OneTimePurchasesAreToldApartByTheirRegisteredType()
        {
            SpringIAPManager manager = InitWithProducts();
            Assert.True(manager.IsOneTimePurchase("noads"));
            Assert.False(manager.IsOneTimePurchase("gems"));
            Assert.False(manager.IsOneTimePurchase("vip"));
            // An identifier that was never registered is expected to read as not one-time rather
            // than throw.
            Assert.False(manager.IsOneTimePurchase("unknown"));

            // Picked-up store purchases wait for validation, except one-time ones, which are restored instead.
            IAPUser user = new IAPUser();
            IAPUser.TransientUnconsumedPurchases.AddNewEntry(new[] { "gems", "order-1", "token-1" });
            IAPUser.TransientUnconsumedPurchases.AddNewEntry(new[] { "noads", "order-2", "token-2" });
            // With a limit of 10, only gems is expected to end up in FailedTransactions, and the
            // transient list to be left empty.
            Assert.True(user.CheckHasPurchasesToRetry(10));
            Assert.Equal(new[] { "gems" }, user.FailedTransactions.entries.ConvertAll(e => e.GetIdentifier()));
            Assert.Empty(IAPUser.TransientUnconsumedPurchases.entries);
        }

        [Fact]
        public void APurchaseOnTheUnpaidStoreEndsNotBoughtWithNothingOwned()
        {
            SpringIAPManager manager = InitWithProducts();
            IAPUser user = new IAPUser();
            var results = new List<PurchaseState>();
            // The callback checks it is handed the same user and no purchase data, so a failed
            // start carries nothing to record.
            SpringPurchaseManager.Del_PurchaseResultFromPlatformHolderCallBack callback = (state, u, data) =>
            {
                Assert.Same(user, u);
                Assert.Null(data);
                results.Add(state);
            };

            // With IAPCanBuy false, StartPurchase is expected to report PlayerCancellled through
            // the callback before it returns false, since results is read straight after.
            Assert.False(manager.purchaser.IAPCanBuy(PurchaseType.Consumable));
            Assert.False(manager.purchaser.StartPurchase("gems", PurchaseType.Consumable, callback, user));
            Assert.Equal(new[] { PurchaseState.PlayerCancellled }, results);

            Assert.Empty(manager.purchaser.GetUnconsumedPurchases(user));
            Assert.Empty(manager.GetPurchasedOneTimePurchases(user));
            // Called for its effect only: nothing should be added to the transient list.
            manager.purchaser.GetAllPurchasedConsumables(user);
            Assert.Empty(IAPUser.TransientUnconsumedPurchases.entries);
            Assert.False(user.AreTherePurchasesReadyToConsume());
            // With no price known, GetCost is expected to give the fixed text "...".
            Assert.Equal("...", manager.purchaser.GetCost("gems"));
        }

        [Fact]
        public void TheBillingScreensResultIsHandedOnToThePurchaseCallback()
        {
            SpringIAPManager manager = InitWithProducts();
            IAPUser user = new IAPUser();
            var results = new List<(PurchaseState, string[])>();
            // The start may already report a state, so the list is cleared and only answers from
            // OnActivityResult are counted.
            manager.purchaser.StartPurchase("gems", PurchaseType.Consumable, (state, u, data) => results.Add((state, data)), user);
            results.Clear();

            // The Play Store's screen answers through the game's activity (here the test plays the store).
            var bought = new Intent().PutExtra("RESPONSE_CODE", 0)
                .PutExtra("INAPP_PURCHASE_DATA", "{\"orderId\":\"GPA.1\",\"packageName\":\"com.game\",\"productId\":\"gems\",\"purchaseState\":0,\"purchaseToken\":\"tok\"}");
            // Request code 1234 is expected to be ignored; only 0x2000 is answered by the manager.
            manager.OnActivityResult(1234, Result.Ok, bought);
            Assert.Empty(results);
            // RESPONSE_CODE 0 with purchase data gives PurchaseSuccess and the data as identifier,
            // orderId, purchaseToken; code 7 gives AlreadyOwned; code 1 with Result.Canceled gives
            // PlayerCancellled.
            manager.OnActivityResult(0x2000, Result.Ok, bought);
            manager.OnActivityResult(0x2000, Result.Ok, new Intent().PutExtra("RESPONSE_CODE", 7));
            manager.OnActivityResult(0x2000, Result.Canceled, new Intent().PutExtra("RESPONSE_CODE", 1));

            Assert.Equal(PurchaseState.PurchaseSuccess, results[0].Item1);
            Assert.Equal(new[] { "gems", "GPA.1", "tok" }, results[0].Item2);
            Assert.Equal(PurchaseState.AlreadyOwned, results[1].Item1);
            Assert.Equal(PurchaseState.PlayerCancellled, results[2].Item1);

            // What the store reports bought still waits for the server's check before the game may give it.
            user.PlatformHolderReturnedToClient(results[0].Item2);
            // Recording a store-reported purchase leaves it pending validation, not ready to
            // consume.
            Assert.False(user.AreTherePurchasesReadyToConsume());
            Assert.True(user.HasPurchasesWaitingForValidation());
        }
    }
}
