/*
 * Validates Android purchases against the Spring server and reports the outcome to the registered
 * AndroidPurchaser. CheckForValidation builds a DoGoogleIAPValidation with the package and
 * application IDs from SpringPurchaseManager. It then sends the token, SKU and receipt ID through
 * the comm manager singleton. A reply, a failed send or a run of empty replies each end in one
 * call of OnValidatedPurchaseFinish, which maps the outcome onto OnValidationSuccess(success,
 * noInternet). When the server cannot be reached, a local package and SKU check decides whether to
 * report an unvalidated success.
 */
using System;
using Spring.DataBinding.Data;
using Spring.Comms;

namespace SpringIAP.Purchase.Android
{
    static class AndroidPurchaseValidator
    {
        /// <summary>
        /// Set by the AndroidPurchaser constructor, so every validation result goes to the instance
        /// constructed last.
        /// </summary>
        public static AndroidPurchaser _purchaseHandler;

        /// <summary>
        /// Maps the reachable cases: a validated success gives (true, false) and a server rejection
        /// gives (false, false). No connection with a passing local check gives (true, true), and
        /// no connection with a failing check gives (false, true). A success flagged as no internet
        /// without unvalidatedSuccess reports nothing, a combination the callers shown here never
        /// produce.
        /// </summary>
        public static void OnValidatedPurchaseFinish(string inSKU, string inPurchaseToken, string inReceiptID, bool success, bool inNoInternet = false, bool unvalidatedSuccess = false)
        {
            if (success)
            {
                if (inNoInternet)
                {
                    if (unvalidatedSuccess)
                    {
                        _purchaseHandler.OnValidationSuccess(true, true);
                    }
                }
                else
                {
                    _purchaseHandler.OnValidationSuccess(true, false);
                }
            }
            else if (inNoInternet)
            {
                _purchaseHandler.OnValidationSuccess(false, true);
            }           
            else
            {
                _purchaseHandler.OnValidationSuccess(false, false);
            }
        }

        internal static void CheckForValidation(string purchaseToken, string productId, string receiptId)
        {
            // A fresh validator per call keeps its own retry count and request.
            DoGoogleIAPValidation googleValid = new DoGoogleIAPValidation(OnValidatedPurchaseFinish,SpringPurchaseManager.packageID, SpringPurchaseManager.applicationID);
            googleValid.DoRequest(SpringPurchaseManager.packageID, purchaseToken, productId, receiptId);
        }
    }

    class DoGoogleIAPValidation
    {
        public delegate void PurchaseFinish(string inSKU, string inPurchaseToken, string inReceipt, bool success, bool inNoInternet = false, bool unvalidatedSuccess = false);
        private PurchaseFinish delegateCallback;

        /// <summary>
        /// Decremented on each empty reply. The first empty reply leaves 1 and retries; the second
        /// reaches 0 and falls back to the local check, so at most two requests are sent.
        /// </summary>
        public int successiveRetry = 2;

        private IAP_GoogleCheck requestCall;

        public string GooglePlayPackageID; public string GooglePlayApplicationID;

        public DoGoogleIAPValidation(PurchaseFinish inDelegateCallback, string inPackageID, string inApplicationID)
        {
            delegateCallback = inDelegateCallback;
            GooglePlayPackageID = inPackageID;
            GooglePlayApplicationID = inApplicationID;
        }

        public void DoRequest(string inPackageName, string inPurchaseToken, string inSKU, string inReceiptID)
        {
            requestCall = new IAP_GoogleCheck();
            requestCall.PToken = inPurchaseToken;
            requestCall.PID = inSKU; requestCall.PName = inPackageName; requestCall.UID = inReceiptID;
            // A false return means the request was not sent, so the local check decides the result
            // at once, with no retry.
            if (!SpringCommManager.Singleton.DoGoogleIAPValidation(requestCall, CallToDelegate))
            {
                if (LocalCheckInstead())
                {
                    delegateCallback(requestCall.PID, requestCall.PToken, requestCall.UID, true, true, true);
                }
                else
                {
                    delegateCallback(requestCall.PID, requestCall.PToken, requestCall.UID, false, true);
                }
            }
        }

        private void RetryRequest()
        {
            if (!SpringCommManager.Singleton.DoGoogleIAPValidation(requestCall, CallToDelegate))
            {
                Console.WriteLine("DoGoogleIAPValidation:: IAP Retry Failed: No connection");
                if (LocalCheckInstead())
                {
                    delegateCallback(requestCall.PID, requestCall.PToken, requestCall.UID, true, true, true);
                }
                else
                {
                    delegateCallback(requestCall.PID, requestCall.PToken, requestCall.UID, false, true, false);
                }
            }
        }

        private bool LocalCheckInstead()
        {
            // Both conditions must hold for the offline fallback: the running app's package name
            // contains the configured package ID, and the SKU contains the application ID.
            if (!(global::Android.App.Application.Context.PackageName.Contains(GooglePlayPackageID)))
                return false;
            if (!(requestCall.PID.Contains(GooglePlayApplicationID)))
                return false;
            return true;
        }

        private void CallToDelegate(object inResponse)
        {
            // A reply that is not an IAP_GoogleCheckResponse, including null, counts as a failed
            // attempt.
            IAP_GoogleCheckResponse check = inResponse as IAP_GoogleCheckResponse;
            if (check == null)
            {
                successiveRetry--;
                if (successiveRetry <= 0)
                {
                    if (LocalCheckInstead())
                    {
                        delegateCallback(requestCall.PID, requestCall.PToken, requestCall.UID, true, true, true);
                    }
                    else
                    {
                        delegateCallback(requestCall.PID, requestCall.PToken, requestCall.UID, false, true);
                    }
                    return;
                }
                

                RetryRequest();
                return;
            }
            // The server answered, so its verdict is passed on with noInternet left false.
            delegateCallback(requestCall.PID, requestCall.PToken, requestCall.UID, check.SUCCED);
        }
    }
}
