/*
 * Response codes take implicit values from 0 for OK through 8 for ITEM_NOT_OWNED.
 */
namespace SpringIAP.Purchase.Android
{
	public enum AndroidPurchaseResponseCode
	{
	    OK,
	    USER_CANCELED,
	    SERVICE_UNAVAILABLE,
	    BILLING_UNAVAILABLE,
	    ITEM_UNAVAILABLE,
	    DEVELOPER_ERROR,
	    ERROR,
	    
		ITEM_ALREADY_OWNED,
		ITEM_NOT_OWNED
		
	}
}
