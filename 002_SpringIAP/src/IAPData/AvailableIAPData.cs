/*
 * Holds static store data. Initialize stores a list of product identifiers, and the store callback
 * replaces the product table wholesale; GetPrice reads that table.
 */
using System.Collections.Generic;
using SpringIAP.Purchase;
namespace SpringIAP.IAPData
{
	class AvailableIAPData
	{
		internal static List<string> IAPIdentifiers;
		internal static Dictionary<string, IAPObject> IAPProducts;
		
		public static void Initialize(List<string> _IAPIdentifiers)
		{
			IAPIdentifiers = _IAPIdentifiers;
		}


		public static string GetPrice(string id)
		{
			// Returns "..." until the store table arrives, and also for any id missing from it.
			if ((IAPProducts != null) && (IAPProducts.ContainsKey(id)))
				return IAPProducts[id].Price;
			return "...";
		}

		public static void OnReceiveIAPDetailsFromStore (Dictionary<string, IAPObject> products) 
		{
			IAPProducts = products;
		}
			
	
	}
}
