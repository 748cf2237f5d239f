/*
 * Drives Google Play in-app billing through version 3 of the binder API for consumables and
 * subscriptions, and connects it to the Spring purchase flow. AndroidIAPBillingService binds to
 * the Play Store billing service, fetches product details, launches buy intents, pages through
 * owned purchases and consumes them. It hands results back through delegates that
 * AndroidPurchaser.Init wires up. AndroidPurchaser keeps the current user, the entry being handled
 * and the caller's callbacks in fields, so each new purchase, validation or consume overwrites
 * what the previous one stored. Server validation goes out through AndroidPurchaseValidator and
 * returns in OnValidationSuccess, and purchase results reach OnPurchaseSuccess; Init must run
 * before any method that touches billingService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using SpringIAP.IAP_User;
using SpringIAP.IAPData;

namespace SpringIAP.Purchase.Android
{
    /// <summary>
    /// Acts as the IServiceConnection for its own bind request. iBillingService is only usable
    /// between OnServiceConnected and OnServiceDisconnected.
    /// </summary>
    public class AndroidIAPBillingService : global::Android.App.Service, IServiceConnection
    {
        /// <summary>
        /// Request code for StartIntentSenderForResult, which lets the activity tell the billing
        /// result apart from its other activity results.
        /// </summary>
        public static readonly int GoogleBillingIntentReturnCode = 0x2000;  //8192

        private string packageName;
        private AndroidPurchaser handler;
        private Com.Android.Vending.Billing.IInAppBillingService iBillingService;

        /// <summary>
        /// Only IsBillingSupported sets these, and only to true. Until the service has connected
        /// they stay false, and AttemptPurchase returns SERVICE_UNAVAILABLE.
        /// </summary>
        public bool purchasesSupported = false;
        public bool subscriptionsSupported = false;

        private Activity refMainActivity;
        const int billingApiVersion = 3;
        /// <summary>
        /// Item type strings the billing API expects: "inapp" for consumables and "subs" for
        /// subscriptions.
        /// </summary>
        const string consumableIAPStringConst = "inapp";
        const string subscriptionIAPStringConst = "subs";

        public AndroidIAPDelegates.OnRetrieveProductsFromStore OnRetrieveAllProductsFromStore;
        public AndroidIAPDelegates.OnRetrieveUnConsumedConsumables onRetrieveUnconsumedConsumables;
        public AndroidIAPDelegates.OnConsumableConsumed onConsumableConsumed;
        /// <summary>
        /// Product IDs queried as soon as the service connects.
        /// AndroidPurchaser.GetAllProductsFromStore stores them here when the cache is refreshed.
        /// </summary>
        public List<string> allIdentifiers;

        private static readonly string TAG = "AndroidIAPBillingService";

        public bool IsBillingServiceActive()
        {
            return iBillingService != null;
        }

        public AndroidIAPBillingService(Activity _mainActivity, AndroidPurchaser _handler)
        {
            packageName = _mainActivity.ApplicationContext.PackageName;
            refMainActivity = _mainActivity;

            // Any exception from binding is swallowed, leaving iBillingService null; OnResume
            // calls ConnectService again later.
            try
            {
                ConnectService(_mainActivity);
            }
            catch (Exception e)
            {
            }

            handler = _handler;
        }

        /// <summary>
        /// Binds with an explicit intent aimed at the Play Store package, but only if that package
        /// resolves a matching service; otherwise nothing happens and the service stays unset.
        /// Binding is asynchronous, so iBillingService is only set later, in OnServiceConnected.
        /// </summary>
        internal void ConnectService(Activity _mainActivity)
        {
            Intent serviceIntent =
                new Intent("com.android.vending.billing.InAppBillingService.BIND");
            serviceIntent.SetPackage("com.android.vending");

            var resolveInfos = _mainActivity.PackageManager.QueryIntentServices(serviceIntent, global::Android.Content.PM.PackageInfoFlags.Services);

            if (resolveInfos.Count > 0)
            {
                if (!_mainActivity.BindService(serviceIntent, this, Bind.AutoCreate))
                {
                    GalvoVio.Logger.Log(TAG, "Bind billing service failed");
                }
            }
        }

        /// <summary>
        /// The blocking GetSkuDetails call runs on a background task, and the continuation parses
        /// the reply and passes the product dictionary to OnRetrieveAllProductsFromStore. If the
        /// query throws, skuDetails stays null, the continuation's GetInt throws and is caught, and
        /// no callback fires. A non-OK response code fires the callback with an empty dictionary.
        /// </summary>
        public void GetAllProductsFromStore(Bundle allSkus, PurchaseType purType)
        {
            Bundle skuDetails = null;
            Dictionary<string, IAPObject> iapDict = new Dictionary<string, IAPObject>();

            System.Threading.Tasks.Task queryStoreTask =
                   new System.Threading.Tasks.Task(() =>
                   {
                       try
                       {
                           if (purType == PurchaseType.Consumable)
                           {
                               skuDetails = iBillingService.GetSkuDetails(3, packageName,
                                                            consumableIAPStringConst, allSkus);
                           }
                           else
                           {
                               skuDetails = iBillingService.GetSkuDetails(3, packageName,
                                                           subscriptionIAPStringConst, allSkus);
                           }
                       }
                       catch (Exception e)
                       {
                           Console.WriteLine(e.Message);
                       }
                   }
                  );

            // Attached before Start, so it always runs after the query finishes, on a thread-pool
            // thread.
            queryStoreTask.ContinueWith((System.Threading.Tasks.Task continuationAction) =>
            {
                try
                {
                    int response1 = skuDetails.GetInt("RESPONSE_CODE");
                    if (response1 == (int)AndroidPurchaseResponseCode.OK)
                    {
                        var responseList = skuDetails.GetStringArrayList("DETAILS_LIST");

                        foreach (string thisResponse in responseList)
                        {
                            var obj = new Org.Json.JSONObject(thisResponse);
                            // Each DETAILS_LIST entry is a JSON object. A productId that appears
                            // twice makes Add throw; the catch below swallows it and the callback
                            // is skipped.
                            iapDict.Add(obj.GetString("productId"), new IAPObject(obj.GetString("productId"),
                                                                                    obj.GetString("price"),
                                                                                       obj.GetString("title"),
                                                                                         obj.GetString("price_currency_code")));
                        }
                    }
                    OnRetrieveAllProductsFromStore(iapDict);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            });
            queryStoreTask.Start();
        }

        /// <summary>
        /// Checks in order: whether the type is supported, then whether the service is bound, then
        /// asks for a buy intent with an empty developer payload. OK means the Play purchase screen
        /// was launched, and the result arrives as an activity result carrying
        /// GoogleBillingIntentReturnCode; any other code is returned as is. A type that is neither
        /// consumable nor subscription skips the support check, gets no bundle and returns ERROR.
        /// </summary>
        public AndroidPurchaseResponseCode AttemptPurchase(string id, PurchaseType type)
        {
            PendingIntent pendingIntent = null;
            Bundle buyIntentBundle = null;

            if (type == PurchaseType.Consumable)
            {
                if (!purchasesSupported)
                {
                    return AndroidPurchaseResponseCode.SERVICE_UNAVAILABLE;
                }
            }
            else if (type == PurchaseType.Subscription)
            {
                if (!subscriptionsSupported)
                {
                    return AndroidPurchaseResponseCode.SERVICE_UNAVAILABLE;
                }
            }

            if (iBillingService == null)
            {
                return AndroidPurchaseResponseCode.BILLING_UNAVAILABLE;
            }

            if (type == PurchaseType.Consumable)
            {
                buyIntentBundle = iBillingService.GetBuyIntent(billingApiVersion, packageName,
                    id, consumableIAPStringConst, "");
            }
            else if (type == PurchaseType.Subscription)
            {
                buyIntentBundle = iBillingService.GetBuyIntent(billingApiVersion, packageName,
                    id, subscriptionIAPStringConst, "");
            }

            if (buyIntentBundle == null)
            {
                return AndroidPurchaseResponseCode.ERROR;
            }

            // RESPONSE_CODE is cast straight to AndroidPurchaseResponseCode, so the enum values
            // must match the billing API's codes.
            int response = buyIntentBundle.GetInt("RESPONSE_CODE");
            if ((int)response == (int)AndroidPurchaseResponseCode.OK)
            {
                pendingIntent = (PendingIntent)buyIntentBundle.GetParcelable("BUY_INTENT");
                refMainActivity.StartIntentSenderForResult(pendingIntent.IntentSender, GoogleBillingIntentReturnCode, new Intent(),
                    0, 0, 0);
            }
            return (AndroidPurchaseResponseCode)response;
        }

        /// <summary>
        /// The billing API answers 0 for supported. Any exception, including one from a null
        /// service, leaves both flags unchanged.
        /// </summary>
        public void IsBillingSupported()
        {
            try
            {
                if (iBillingService.IsBillingSupported(billingApiVersion, packageName, consumableIAPStringConst) == 0)
                {
                    purchasesSupported = true;
                }
                if (iBillingService.IsBillingSupported(billingApiVersion, packageName, subscriptionIAPStringConst) == 0)
                {
                    subscriptionsSupported = true;
                }
            }
            catch (Exception e)
            {
            }
        }

        public bool IsConsumablePurchaseSupported()
        {
            return purchasesSupported;
        }

        public bool IsSubscriptionPurchaseSupported()
        {
            return subscriptionsSupported;
        }

        /// <summary>
        /// Returns null, so binding to this service yields no binder; only its IServiceConnection
        /// side does work here.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            iBillingService = Com.Android.Vending.Billing.IInAppBillingServiceStub.AsInterface(service);

            //Once the billing service is bound, fetch the consumable product details and check which purchase types are supported
            var skuDetails = new Bundle();
            // Only consumable details are fetched here, using the IDs held in allIdentifiers.
            skuDetails.PutStringArrayList("ITEM_ID_LIST", allIdentifiers);
            GetAllProductsFromStore(skuDetails, PurchaseType.Consumable);

            IsBillingSupported();
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            // IsBillingServiceActive reports false until a later ConnectService succeeds.
            iBillingService = null;
        }

        /// <summary>
        /// Reads INAPP_PURCHASE_DATA_LIST into PurchaseEntry objects holding {productId, orderId,
        /// purchaseToken}. This is the same order OnPurchaseSuccess uses, and ConsumePurchase
        /// relies on index 2 being the token. Entries with purchaseState 0 are returned; any other
        /// state is handed to ConsumePurchase and left out of the list.
        /// </summary>
        List<PurchaseEntry> ParsePurchasesBundle(Bundle bundle)
        {
            List<PurchaseEntry> receipts = new List<PurchaseEntry>();

            var prodDataList = bundle.GetStringArrayList("INAPP_PURCHASE_DATA_LIST");

            for (int i = 0; i < prodDataList.Count; i++)
            {
                var data = new Org.Json.JSONObject(prodDataList[i]);
                string orderID;
                try
                {
                    // GetString throws when orderId is absent, so a missing key becomes an empty
                    // order ID instead of aborting the loop.
                    orderID = data.GetString("orderId");
                }
                catch
                {
                    orderID = string.Empty;
                }
                string packageName = data.GetString("packageName");
                string purchaseToken = data.GetString("purchaseToken");
                string sku = data.GetString("productId");
                int purchaseStateID = data.GetInt("purchaseState");

                PurchaseEntry recp = new PurchaseEntry(new string[] { sku, orderID, purchaseToken });

                if (purchaseStateID != 0)
                {
                    GalvoVio.Logger.Log(TAG, "Preparing to consume product");
                    ConsumePurchase(recp);
                }
                else
                    receipts.Add(recp);
            }
            return receipts;
        }

        /// <summary>
        /// Runs the query synchronously, then hands the list to onRetrieveUnconsumedConsumables,
        /// which AndroidPurchaser uses to clear its in-progress flag.
        /// </summary>
        public void GetAllPurchasedConsumables(IAPUser iapuser)
        {
            List<PurchaseEntry> tempUnConsumed = GetUnconsumedPurchases(iapuser);
            onRetrieveUnconsumedConsumables(tempUnConsumed, iapuser);
        }

        /// <summary>
        /// Pages through owned consumables synchronously on the calling thread, appending each page
        /// until a reply carries no INAPP_CONTINUATION_TOKEN, which Bundle.GetString returns as
        /// null. On the first page, a thrown call or a non-OK code leaves the token null and yields
        /// an empty list.
        /// </summary>
        public List<PurchaseEntry> GetUnconsumedPurchases(IAPUser iapuser)
        {
            string continuationToken = null;
            Bundle ownedItems = null;
            List<PurchaseEntry> tempEntryList = new List<PurchaseEntry>();

            do
            {
                try
                {
                    ownedItems = iBillingService.GetPurchases(billingApiVersion, packageName, consumableIAPStringConst, continuationToken);
                }
                catch (Exception e)
                {
                }

                try
                {
                    int response1 = ownedItems.GetInt("RESPONSE_CODE");
                    if (response1 == (int)AndroidPurchaseResponseCode.OK)
                    {
                        var receipts = ParsePurchasesBundle(ownedItems);
                        tempEntryList.AddRange(receipts);
                        try
                        {
                            continuationToken = ownedItems.GetString("INAPP_CONTINUATION_TOKEN");
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
                catch (Exception e) { }
            }
            while (continuationToken != null);

            return tempEntryList;
        }

        /// <summary>
        /// Consumes the purchase token on a background task and reports the outcome through
        /// onConsumableConsumed. Binding is asynchronous, so a reconnect started here may not
        /// finish before the task runs; the call then throws, the catch swallows it and no report
        /// is made. Exceptions thrown by the callback itself are swallowed the same way.
        /// </summary>
        public void ConsumePurchase(PurchaseEntry entry)
        {
            int response = -101;

            if (iBillingService == null)
            {
                ConnectService(refMainActivity);
            }

            System.Threading.Tasks.Task consumeItemTask =
                  new System.Threading.Tasks.Task(() =>
                   {
                       try
                       {
                           // Index 2 of PurchaseData is the purchase token.
                           response = iBillingService.ConsumePurchase(billingApiVersion, packageName, entry.PurchaseData[2]);
                           bool notint;
                           // OK and ITEM_NOT_OWNED count as consumed; every other code,
                           // SERVICE_UNAVAILABLE included, reports false.
                           if ((AndroidPurchaseResponseCode)response == AndroidPurchaseResponseCode.OK)
                                notint = true;
                           else if ((AndroidPurchaseResponseCode)response == AndroidPurchaseResponseCode.ITEM_NOT_OWNED) //Already consumed - fine
                               notint = true;
                           else if ((AndroidPurchaseResponseCode)response == AndroidPurchaseResponseCode.SERVICE_UNAVAILABLE)
                           {
                               notint = false;
                           }
                           else
                           {
                               notint = false;
                           }
                           if (onConsumableConsumed != null)
                               onConsumableConsumed(entry,notint);
                       }
                       catch (Exception e) { }
                   }
                             );
            consumeItemTask.Start();
        }
    }

    /// <summary>
    /// Holds per-operation state for the Spring purchase flow. The callbacks and user passed in by
    /// the latest call are kept in fields and read when the asynchronous billing or validation
    /// result arrives.
    /// </summary>
    public class AndroidPurchaser
    {
        private static readonly string TAG = "AndroidPurchaser";

        private Activity mainActivity;
        private AndroidIAPBillingService billingService;

        private IAPUser iapUser;

        private Dictionary<string, IAPObject> allProducts;
        private PurchaseEntry lastPurchaseEntry;

        public SpringPurchaseManager.Del_PurchaseResultCallBack _purchaseResultCallback;
        public SpringPurchaseManager.Del_RetryPurchaseResultCallBack _retryPurchaseResultCallback;
        public SpringPurchaseManager.Del_PurchaseResultFromPlatformHolderCallBack _purchaseResultFromPlatformHolderCallback;
        public SpringPurchaseManager.Del_RetrieveProductDetailsFromStoreCallback _retrieveProductDetailsFromStoreCallback;

        private bool isGettingConsumables;
        private int restoreID;
        private List<PurchaseEntry> purchasesToRestore = new List<PurchaseEntry>();

        public AndroidPurchaser()
        {
            allProducts = new Dictionary<string, IAPObject>();
            // Makes this instance the target of every validation result, so only one purchaser can
            // receive them at a time.
            AndroidPurchaseValidator._purchaseHandler = this;
            isGettingConsumables = false;
        }

        public void Init(Activity _mainActivity)
        {
            mainActivity = _mainActivity;
            // The delegates are assigned after construction. The first product fetch happens in
            // OnServiceConnected, which Android delivers later, so they are set by then.
            billingService = new AndroidIAPBillingService(mainActivity, this);
            billingService.OnRetrieveAllProductsFromStore = OnRetrieveProductDetailsFromStore;
            billingService.onRetrieveUnconsumedConsumables = OnRetrieveUnconsumedConsumables;
            billingService.onConsumableConsumed = OnConsumableConsumed;
        }

        /// <summary>
        /// False until the service is bound and IsBillingSupported has set the matching flag; any
        /// type other than the two checked gives false.
        /// </summary>
        public bool IAPCanBuy(PurchaseType type)
        {
            bool billingProductSupported = false;

            if (type == PurchaseType.Consumable)
            {
                billingProductSupported = billingService.IsConsumablePurchaseSupported();
            }
            else if (type == PurchaseType.Subscription)
            {
                billingProductSupported = billingService.IsSubscriptionPurchaseSupported();
            }

            return billingService.IsBillingServiceActive() && billingProductSupported;
        }

        /// <summary>
        /// Returns true when the Play purchase screen was launched. Any other code is reported at
        /// once through OnPurchaseSuccess with no data: ITEM_ALREADY_OWNED becomes AlreadyOwned,
        /// and anything else, for example BILLING_UNAVAILABLE, becomes PlayerCancellled.
        /// </summary>
        public bool StartPurchase(string iapIdentifier, PurchaseType purType, SpringPurchaseManager.Del_PurchaseResultFromPlatformHolderCallBack purchaseResultFromPlatformHolderCallback, IAPUser iapuser)
        {
            _purchaseResultFromPlatformHolderCallback = purchaseResultFromPlatformHolderCallback;
            iapUser = iapuser;

            AndroidPurchaseResponseCode code = billingService.AttemptPurchase(iapIdentifier, purType);
            if (code != AndroidPurchaseResponseCode.OK)
            {
                OnPurchaseSuccess(null, code);
                return false;
            }
            return true;
        }

        public void RetryPurchase(PurchaseEntry previousUnvalidatedPurchase, SpringPurchaseManager.Del_RetryPurchaseResultCallBack retryPurchaseCallback, IAPUser iapuser)
        {
            // Try to validate the purchase again, ignoring receipt checks (already done in object creation)
            iapUser = iapuser;
            // The result reaches this callback only while _purchaseResultCallback is null, which
            // holds once an earlier validation has been answered or when none was started.
            _retryPurchaseResultCallback = retryPurchaseCallback;
            lastPurchaseEntry = previousUnvalidatedPurchase;
            // PurchaseData is {sku, orderId, token}, so the arguments are token, product ID and
            // receipt ID, in the order CheckForValidation takes them.
            AndroidPurchaseValidator.CheckForValidation(previousUnvalidatedPurchase.PurchaseData[2], previousUnvalidatedPurchase.PurchaseData[0],
                                                        previousUnvalidatedPurchase.PurchaseData[1]);
        }

        /// <summary>
        /// Consumes every unconsumed purchase that SpringIAPManager does not class as one-time.
        /// Each consume runs on its own task and reports through OnConsumableConsumed.
        /// </summary>
        public void ForceConsumeAllConsumables(IAPUser iapuser)
        {
            var purchases = GetUnconsumedPurchases(iapuser);
            foreach (var p in purchases)
            {
                if (!SpringIAPManager.Instance.IsOneTimePurchase(p))
                    billingService.ConsumePurchase(p);
            }
        }

        public List<PurchaseEntry> GetUnconsumedPurchases(IAPUser iapuser)
        {
            return billingService.GetUnconsumedPurchases(iapuser);
        }

        /// <summary>
        /// Fills purchasesToRestore with the unconsumed one-time purchases for
        /// TryRestoreNextPurchase to walk.
        /// </summary>
        public void GetUnconsumedOneTimePurchases(IAPUser iapuser)
        {
            purchasesToRestore.Clear();
            var purchases = GetUnconsumedPurchases(iapuser);
            foreach (var p in purchases)
            {
                if (SpringIAPManager.Instance.IsOneTimePurchase(p))
                {
                    purchasesToRestore.Add(p);
                }
            }
        }

        /// <summary>
        /// Restores at most one entry per call and returns false when it did. Once every entry has
        /// been passed, it clears the list and index and returns true. Example: for [A, B, C] with
        /// A already completed, call one skips A and restores B (index 2), call two restores C
        /// (index 3), and call three finds the list finished and returns true.
        /// </summary>
        public bool TryRestoreNextPurchase(IAPUser iapuser, SpringPurchaseManager.Del_PurchaseResultFromPlatformHolderCallBack callback)
        {
            bool bRestore = false;
            while (restoreID < purchasesToRestore.Count)
            {
                // restoreID advances before the check, so neither a skipped nor a restored entry
                // is visited again.
                PurchaseEntry p = purchasesToRestore[restoreID++];
                string iap = p.PurchaseData[0];

                if (!iapuser.CompletedTransactions.HasThisPurchase(iap) &&
                    !iapuser.CompletedTransactions_WaitingForConsumptionFromPlatformHolder.HasThisPurchase(iap))
                {
                    RestorePurchase(iapuser, p, callback);
                    bRestore = true;
                }

                if (bRestore) return false;
            }
            purchasesToRestore.Clear();
            restoreID = 0;
            return true;
        }

        public void RestorePurchase(IAPUser iapuser, PurchaseEntry entry, SpringPurchaseManager.Del_PurchaseResultFromPlatformHolderCallBack callback)
        {
            //REMOTLY VALIDATING IS NOT REQUIRED
            callback(PurchaseState.Restored, iapuser, entry.PurchaseData);
        }

        /// <summary>
        /// Stores the entry, callback and user, then sends the token for server validation. The
        /// answer comes back through AndroidPurchaseValidator into OnValidationSuccess.
        /// </summary>
        public void ValidatePurchaseFromSpringServer(PurchaseEntry purchaseEntryFromPlatformHolderCallback, SpringPurchaseManager.Del_PurchaseResultCallBack callback, IAPUser iapuser)
        {
            this.iapUser = iapuser;
            lastPurchaseEntry = purchaseEntryFromPlatformHolderCallback;
            _purchaseResultCallback = callback;

            AndroidPurchaseValidator.CheckForValidation(purchaseEntryFromPlatformHolderCallback.PurchaseData[2], purchaseEntryFromPlatformHolderCallback.PurchaseData[0],
                                                        purchaseEntryFromPlatformHolderCallback.PurchaseData[1]);
        }

        /// <summary>
        /// Fetches only when the cache is empty or forceRefresh is set. The cache is reset to empty
        /// at once, so GetCost shows "..." until details arrive. If the service is not bound yet,
        /// the IDs are kept and consumable details are fetched on connection.
        /// </summary>
        public void GetAllProductsFromStore(List<string> iapIdentifiers, PurchaseType purType, bool forceRefresh = false)
        {
            Bundle skuDetails = new Bundle();
            skuDetails.PutStringArrayList("ITEM_ID_LIST", iapIdentifiers);

            if (((allProducts == null) || (allProducts.Count == 0)) || forceRefresh)
            {
                billingService.allIdentifiers = iapIdentifiers;
                allProducts = new Dictionary<string, IAPObject>();

                if (billingService.IsBillingServiceActive())
                {
                    billingService.GetAllProductsFromStore(skuDetails, purType);
                }
            }
        }

        public void GetAllPurchasedConsumables(IAPUser iapuser)
        {
            // Guards against overlapping queries; OnRetrieveUnconsumedConsumables clears the flag
            // when the results arrive.
            if (isGettingConsumables) return;
            isGettingConsumables = true;

            billingService.GetAllPurchasedConsumables(iapuser);
        }


        /// <summary>
        /// Passes the level on to the billing service's Service.OnTrimMemory.
        /// </summary>
        public void OnTrimMemory(global::Android.Content.TrimMemory level)
        {
            if (billingService != null)
            {
                billingService.OnTrimMemory(level);
            }
        }

        /// <summary>
        /// Binds again on each resume, so a service dropped while paused is picked up again.
        /// </summary>
        public void OnResume(Activity mainActivity)
        {
            if (billingService != null)
            {
                billingService.ConnectService(mainActivity);
            }
        }

        /// <summary>
        /// Turns the purchase JSON into {sku, orderId, token}, the same order ParsePurchasesBundle
        /// uses. With a holder callback the entry goes to it as PurchaseSuccess; without one it is
        /// added to IAPUser.TransientUnconsumedPurchases. Failures map ITEM_ALREADY_OWNED to
        /// AlreadyOwned and every other case, including OK with empty data, to PlayerCancellled.
        /// Failures are dropped when no holder callback is set.
        /// </summary>
        public void OnPurchaseSuccess(string purchaseData, AndroidPurchaseResponseCode responseCode)
        {
            if ((responseCode == AndroidPurchaseResponseCode.OK) && !String.IsNullOrEmpty(purchaseData))
            {
                string orderID = "";
                string sku = "";
                string purchaseToken = "";

                var data = new Org.Json.JSONObject(purchaseData);

                try
                {
                    orderID = data.GetString("orderId");
                }
                catch
                {
                    orderID = string.Empty;
                }

                sku = data.GetString("productId");
                purchaseToken = data.GetString("purchaseToken");
               
                int purchaseStateID = data.GetInt("purchaseState");

                if (_purchaseResultFromPlatformHolderCallback != null)
                {
                    _purchaseResultFromPlatformHolderCallback(PurchaseState.PurchaseSuccess, iapUser,
                                                              new string[] { sku, orderID, purchaseToken });
                }
                else //Then it all came from the bootstrap or otherwise restoration, call in the Transient
                {
                    IAPUser.TransientUnconsumedPurchases.AddNewEntry(new string[] { sku, orderID, purchaseToken });
                }                
            }
            else
            {
                if (responseCode == AndroidPurchaseResponseCode.ITEM_ALREADY_OWNED)
                {//Somehow, was not properly consumed.
                    if (_purchaseResultFromPlatformHolderCallback != null)
                    {
                        _purchaseResultFromPlatformHolderCallback(PurchaseState.AlreadyOwned, iapUser, null);
                    }
                }
                else
                {
                    if (_purchaseResultFromPlatformHolderCallback != null)
                    {
                        _purchaseResultFromPlatformHolderCallback(PurchaseState.PlayerCancellled, iapUser, null);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the user because OnConsumableConsumed reads the iapUser field when the consume
        /// task reports.
        /// </summary>
        public void ConsumePurchase(PurchaseEntry entry, IAPUser iapuser)
        {
            this.iapUser = iapuser;
            billingService.ConsumePurchase(entry);
        }

        /// <summary>
        /// Clears isGettingConsumables so that GetAllPurchasedConsumables can run again.
        /// </summary>
        public void OnRetrieveUnconsumedConsumables(List<PurchaseEntry> receipts, IAPUser iapuser)
        {
            if (receipts.Count > 0)
            {
                for (int i = 0; i < receipts.Count; i++)
                {
                    IAPUser.TransientUnconsumedPurchases.AddNewEntry(receipts[i]);
                }
            }
            isGettingConsumables = false;
        }

        public void OnRetrieveProductDetailsFromStore(Dictionary<string, IAPObject> dict)
        {
            allProducts = dict;
        }

        /// <summary>
        /// Maps (success, noInternet) to a state: (true, true) gives
        /// NoServerConnection_UnvallidatedSuccess and (false, true) gives TimeOut. (true, false)
        /// gives PurchaseSuccess and (false, false) gives RejectedBySpringServer. The first-time
        /// callback takes priority, and the retry callback is kept, so later retries keep reaching
        /// it.
        /// </summary>
        public void OnValidationSuccess(bool success, bool noInternet)
        {
            // return the result to the purchase manager now.
            PurchaseState prs = PurchaseState.None;
            if (noInternet)
            {
                if (success)// If we are successful, regardless send the success code on
                {
                    prs = PurchaseState.NoServerConnection_UnvallidatedSuccess;
                }
                else { prs = PurchaseState.TimeOut; }
            }
            else if (success)
            {
                prs = PurchaseState.PurchaseSuccess;
            }
            else { prs = PurchaseState.RejectedBySpringServer; }
            
            if (_purchaseResultCallback != null)
            {                
                SpringPurchaseManager.Del_PurchaseResultCallBack callback = _purchaseResultCallback;
                _purchaseResultCallback = null; // answered: a later retry's result goes to the retry callback
                callback(lastPurchaseEntry, prs, iapUser);
            }
            else if (_retryPurchaseResultCallback != null)
            {
                _retryPurchaseResultCallback(prs, iapUser, lastPurchaseEntry);
            }
        }
        
        /// <summary>
        /// Runs on the consume task's thread. A complete consume is passed to the user's
        /// ConsumePurchaseOnPlatfromHolderResponse; otherwise the entry is handed back to
        /// CompletedTransactions through ReturnThisEntry.
        /// </summary>
        void OnConsumableConsumed(PurchaseEntry purchaseEntry, bool complete)
        {
            if (complete)
            {
                iapUser.ConsumePurchaseOnPlatfromHolderResponse(purchaseEntry);

            }
            else
            {
                iapUser.CompletedTransactions.ReturnThisEntry(purchaseEntry.GetIdentifier(), purchaseEntry.GetReceipt(), true);                
            }
        }

        /// <summary>
        /// Prices come from the cache that OnRetrieveProductDetailsFromStore replaces wholesale.
        /// </summary>
        public string GetCost(string id)
        {
            if (allProducts.ContainsKey(id))
            {
                string cost = allProducts[id].Price;
                return cost;
            }
            return "...";//shows its still waiting for the server response, better than blank!
        }

        /// <summary>
        /// Returns an empty string when the product details have not arrived or the ID is unknown.
        /// </summary>
        public string GetCurrencyCode(string id)
        {
            if (allProducts.ContainsKey(id))
            {
                string code = allProducts[id].CurrencyCode;
                return code;
            }
            return "";
        }        
    }
}
