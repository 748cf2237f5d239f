// Stand-in for the Play Store's in-app billing service (AIDL v3, Com.Android.Vending.Billing): only its interface.
// No store is installed here (PackageManager finds no billing service), so it never binds: nothing can be bought or
// is owned. A binder that a test hands in itself may implement the interface.
using Android.OS;

namespace Com.Android.Vending.Billing
{
    public interface IInAppBillingService
    {
        int IsBillingSupported(int apiVersion, string packageName, string type);
        Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle);
        Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload);
        Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken);
        int ConsumePurchase(int apiVersion, string packageName, string purchaseToken);
    }

    public static class IInAppBillingServiceStub
    {
        public static IInAppBillingService AsInterface(IBinder obj)
        {
            return obj as IInAppBillingService;
        }
    }
}
