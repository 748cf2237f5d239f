/*
 * Declares the Android callback signatures: consumable consumption finished, unconsumed purchases
 * retrieved for an IAPUser, and store products received as a dictionary.
 */
using System.Collections.Generic;
using SpringIAP.IAP_User;
using SpringIAP.IAPData;
namespace SpringIAP.Purchase.Android
{
	public static class AndroidIAPDelegates
	{

		public delegate void OnConsumableConsumed(PurchaseEntry purchaseEntry, bool complete);
		
		public delegate void OnRetrieveUnConsumedConsumables(List<PurchaseEntry> receipts, IAPUser iapuser);
		public delegate void OnRetrieveProductsFromStore(Dictionary<string, IAPObject> dict);
	}
}
