/*
 * Static package and application id strings, empty until set, sit beside the delegate shapes for
 * purchase results, retried purchases, results carrying platform data strings, and store product
 * details keyed by string.
 */
using System.Collections.Generic;
using SpringIAP.IAP_User;
using SpringIAP.IAPData;

namespace SpringIAP.Purchase
{
    public static class SpringPurchaseManager
    {
        // The game's Google Play package and application ids, for the receipt check.
        public static string packageID = "";
        public static string applicationID = "";

        public delegate void Del_PurchaseResultCallBack(PurchaseEntry purchaseEntry, PurchaseState result, IAPUser iapuser);
        /// <summary>
        /// The same values as Del_PurchaseResultCallBack, but with the result first and the entry
        /// last.
        /// </summary>
        public delegate void Del_RetryPurchaseResultCallBack(PurchaseState result, IAPUser iapuser, PurchaseEntry purchaseEntry);
        public delegate void Del_PurchaseResultFromPlatformHolderCallBack(PurchaseState result, IAPUser iapuser, string[] data);
        public delegate void Del_RetrieveProductDetailsFromStoreCallback(Dictionary<string, IAPObject> products);
    }
}
