/*
 * A lazily created singleton wraps an AndroidPurchaser and the game's product list. Init must run
 * first: until then the list is empty and every IsOneTimePurchase answers false. One-time checks
 * search that list by identifier. GetPurchasedOneTimePurchases filters the purchaser's unconsumed
 * purchases through it. OnActivityResult passes the billing screen's returned data and response
 * code on to the purchaser.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using SpringIAP.IAP_User;
using SpringIAP.IAPData;
using SpringIAP.Purchase;
using SpringIAP.Purchase.Android;

namespace SpringIAP
{
    public class SpringIAPManager
    {
        static SpringIAPManager instance;
        public static SpringIAPManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SpringIAPManager();
                }
                return instance;
            }
        }

        public AndroidPurchaser purchaser;
        List<IAPIndentifier> iapIdentifiers;

        SpringIAPManager()
        {
            purchaser = new AndroidPurchaser();
            iapIdentifiers = new List<IAPIndentifier>();
        }

        // The game hands in its activity and every product it sells, each with its PurchaseType.
        public void Init(Activity mainActivity, List<IAPIndentifier> identifiers)
        {
            // The list is replaced, not appended to, so a second Init drops the first call's
            // products.
            iapIdentifiers = identifiers;
            purchaser.Init(mainActivity);
        }

        public bool IsOneTimePurchase(PurchaseEntry entry)
        {
            return IsOneTimePurchase(entry.GetIdentifier());
        }

        public bool IsOneTimePurchase(string id)
        {
            // The first entry with a matching identifier decides; later duplicates are never read.
            for (int i = 0; i < iapIdentifiers.Count; i++)
            {
                if (iapIdentifiers[i].Identifier == id)
                {
                    return iapIdentifiers[i].ptype == PurchaseType.NonConsumableOneTime;
                }
            }
            // Unknown identifiers count as not one-time, so they are left out of
            // GetPurchasedOneTimePurchases.
            return false;
        }

        // The one-time products the store says the user owns.
        public List<PurchaseEntry> GetPurchasedOneTimePurchases(IAPUser iapuser)
        {
            List<PurchaseEntry> oneTimePurchases = new List<PurchaseEntry>();
            foreach (PurchaseEntry p in purchaser.GetUnconsumedPurchases(iapuser))
            {
                if (IsOneTimePurchase(p))
                {
                    oneTimePurchases.Add(p);
                }
            }
            return oneTimePurchases;
        }

        // The game's activity hands on its results: the billing screen's one ends the purchase.
        public void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Results for any other request code are ignored here.
            if (requestCode == AndroidIAPBillingService.GoogleBillingIntentReturnCode)
            {
                // A missing RESPONSE_CODE extra reads as 0 before the cast to
                // AndroidPurchaseResponseCode.
                purchaser.OnPurchaseSuccess(data.GetStringExtra("INAPP_PURCHASE_DATA"), (AndroidPurchaseResponseCode)data.GetIntExtra("RESPONSE_CODE", 0));
            }
        }
    }
}
